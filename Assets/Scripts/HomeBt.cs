/*
 * Home button during a race: a touch or mouse press on its GUITexture dims it, marks the race as
 * not started, unpauses and loads Home by way of the loading scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HomeBt : MonoBehaviour
{
	public PauseManager pManager;

	public LevelManager levelmanager;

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
					tint.a = 0.2f;
					guiTexture.color = tint;
					this.unPauseAndRestart();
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
				this.unPauseAndRestart();
			}
		}
	}

	public virtual void unPauseAndRestart()
	{
		// The race is marked stopped and the game unpaused before the scene change is requested.
		this.levelmanager.gameStarted = false;
		this.pManager.UnPauseTheGame();
		GameManager.levelToLoad = "Home";
		Application.LoadLevel("loading");
	}

	public virtual void Main()
	{
	}
}
