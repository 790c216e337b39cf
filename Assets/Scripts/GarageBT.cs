/*
 * Garage button: a touch beginning on its GUITexture, or a mouse press over it, dims it, stores
 * selectCar as the scene to load and opens the loading scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GarageBT : MonoBehaviour
{
	public virtual void Update()
	{
		// Alpha is reset to full each frame, undoing the dim from the last press.
		Color tint = guiTexture.color;
		tint.a = 1f;
		guiTexture.color = tint;
		int i = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; i < length; i++)
		{
			if (guiTexture.HitTest(touches[i].position))
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					Color tint2 = guiTexture.color;
					tint2.a = 0.2f;
					guiTexture.color = tint2;
					GameManager.levelToLoad = "selectCar";
					Application.LoadLevel("loading");
				}
			}
		}
		// Mouse presses are checked on every platform, not only off Android.
		if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
				Color tint2 = guiTexture.color;
				tint2.a = 0.2f;
				guiTexture.color = tint2;
				GameManager.levelToLoad = "selectCar";
				Application.LoadLevel("loading");
			}
		}
	}

	public virtual void Main()
	{
	}
}
