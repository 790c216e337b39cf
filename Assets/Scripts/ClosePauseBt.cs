/*
 * Resume button for the pause screen: a touch beginning on its GUITexture, or a mouse press over
 * it, dims it and has the linked PauseManager unpause the game.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class ClosePauseBt : MonoBehaviour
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
					this.unPauseGame();
				}
			}
		}
		// This mouse path has no Android guard, so it runs after the touch loop on every platform.
		if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
				Color tint = guiTexture.color;
				tint.a = 0.2f;
				guiTexture.color = tint;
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
