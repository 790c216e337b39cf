/*
 * Button that rights the car: a touch or mouse press on its GUITexture lifts the object named Car,
 * resets its rotation and unpauses through the linked PauseManager.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class FlipcarBt : MonoBehaviour
{
	public PauseManager pManager;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; num < length; num++)
		{
			Touch touch2 = touches[num];
			if (guiTexture.HitTest(touch2.position))
			{
				if (touch2.phase == TouchPhase.Began)
				{
					Color tint = guiTexture.color;
					tint.a = 0.25f;
					guiTexture.color = tint;
					this.flipcar();
				}
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
				Color tint = guiTexture.color;
				tint.a = 0.2f;
				guiTexture.color = tint;
				this.flipcar();
			}
		}
	}

	public virtual void flipcar()
	{
		// Alpha returns to full here, in the same call that the press dimmed it in.
		Color tint = guiTexture.color;
		tint.a = 1f;
		guiTexture.color = tint;
		GameObject gameObject = GameObject.Find("Car");
		// The car is raised 2 units, then given the identity rotation, which also zeroes its
		// heading, so it faces world forward afterwards.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2, gameObject.transform.position.z);
		gameObject.transform.rotation = Quaternion.identity;
		this.pManager.UnPauseTheGame();
	}

	public virtual void Main()
	{
	}
}
