using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Pause-menu button that leaves the race for the home scene.
/// </summary>
[Serializable]
public class HomeBt : MonoBehaviour
{
	public PauseManager pManager;

	public LevelManager levelmanager;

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
					float a = (float)0.2f;
					Color tint = ((Component)this).guiTexture.color;
					float num2 = (tint.a = a);
					Color color = (((Component)this).guiTexture.color = tint);
					this.unPauseAndRestart();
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
				this.unPauseAndRestart();
			}
		}
	}

	public virtual void unPauseAndRestart()
	{
		// Marks the race as stopped and unpauses before loading, so the next scene starts with
		// time running.
		this.levelmanager.gameStarted = false;
		this.pManager.UnPauseTheGame();
		// The target scene is passed through GameManager, and the loading scene loads it.
		GameManager.levelToLoad = "Home";
		Application.LoadLevel("loading");
	}

	public virtual void Main()
	{
	}
}
