using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Button that rights the car and resumes play.
/// </summary>
[Serializable]
public class FlipcarBt : MonoBehaviour
{
	public PauseManager pManager;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		int i = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; i < length; i++)
		{
			Touch touch = touches[i];
			if (guiTexture.HitTest(touch.position))
			{
				if (touch.phase == TouchPhase.Began)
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
		Color tint = guiTexture.color;
		tint.a = 1f;
		// Full alpha is restored here, which undoes the dim set by the press.
		guiTexture.color = tint;
		GameObject car = GameObject.Find("Car");
		// Lifts the car by 2 units before resetting its rotation, so it does not reset inside the
		// ground.
		car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y + 2, car.transform.position.z);
		car.transform.rotation = Quaternion.identity;
		// Resumes play after the reset, so the car is righted while the game is still paused.
		this.pManager.UnPauseTheGame();
	}

	public virtual void Main()
	{
	}
}
