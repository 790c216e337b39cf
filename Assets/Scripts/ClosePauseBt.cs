using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Pause-menu button that resumes the game through PauseManager.
/// </summary>
[Serializable]
public class ClosePauseBt : MonoBehaviour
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
					// A touch dims the button to 0.25 and a mouse click to 0.2. Nothing in this
					// class restores full alpha.
					float a = (float)0.25f;
					Color tint = ((Component)this).guiTexture.color;
					float num2 = (tint.a = a);
					Color color = (((Component)this).guiTexture.color = tint);
					// Several touches on the button in the same frame each call unPauseGame.
					this.unPauseGame();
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
				this.unPauseGame();
			}
		}
	}

	public virtual void unPauseGame()
	{
		this.pManager.UnPauseTheGame();
	}

	public virtual void Main()
	{
	}
}
