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
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; num < length; num++)
		{
			Touch touch2 = touches[num];
			if (((GUIElement)((Component)this).guiTexture).HitTest((Vector3)touch2.position))
			{
				if (touch2.phase == TouchPhase.Began)
				{
					float a = (float)0.25f;
					Color tint = ((Component)this).guiTexture.color;
					float num2 = (tint.a = a);
					Color color = (((Component)this).guiTexture.color = tint);
					this.flipcar();
				}
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			if (((GUIElement)((Component)this).guiTexture).HitTest(Input.mousePosition))
			{
				float a2 = (float)0.2f;
				Color tint2 = ((Component)this).guiTexture.color;
				float num3 = (tint2.a = a2);
				Color color2 = (((Component)this).guiTexture.color = tint2);
				this.flipcar();
			}
		}
	}

	public virtual void flipcar()
	{
		GameObject gameObject = default(GameObject);
		float num = 1f;
		Color tint = ((Component)this).guiTexture.color;
		float num2 = (tint.a = num);
		// Full alpha is restored here, which undoes the dim set by the press.
		Color color = (((Component)this).guiTexture.color = tint);
		gameObject = (GameObject)GameObject.Find("Car");
		// Lifts the car by 2 units before resetting its rotation, so it does not reset inside the
		// ground.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2, gameObject.transform.position.z);
		gameObject.transform.rotation = Quaternion.identity;
		// Resumes play after the reset, so the car is righted while the game is still paused.
		this.pManager.UnPauseTheGame();
	}

	public virtual void Main()
	{
	}
}
