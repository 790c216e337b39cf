using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Button that opens the car select scene through the loading scene.
/// </summary>
[Serializable]
public class GarageBT : MonoBehaviour
{
	public virtual void Update()
	{
		float num = 1f;
		Color tint = ((Component)this).guiTexture.color;
		float num2 = (tint.a = num);
		Color color = (((Component)this).guiTexture.color = tint);
		int num3 = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; num3 < length; num3++)
		{
			if (((GUIElement)((Component)this).guiTexture).HitTest((Vector3)touches[num3].position))
			{
				if (touches[num3].phase == TouchPhase.Began)
				{
					float a = (float)0.2f;
					Color tint2 = ((Component)this).guiTexture.color;
					float num4 = (tint2.a = a);
					Color color2 = (((Component)this).guiTexture.color = tint2);
					// levelToLoad must be set before the loading scene starts, because that scene
					// is what reads it.
					GameManager.levelToLoad = "selectCar";
					// This loads "loading" in lower case; GameManager.GoToCar loads "Loading".
					Application.LoadLevel("loading");
				}
			}
		}
		// The mouse path is not skipped on Android, so an emulated click may follow a tap.
		if (Input.GetMouseButtonDown(0))
		{
			if (((GUIElement)((Component)this).guiTexture).HitTest(Input.mousePosition))
			{
				float a2 = (float)0.2f;
				Color tint3 = ((Component)this).guiTexture.color;
				float num5 = (tint3.a = a2);
				Color color3 = (((Component)this).guiTexture.color = tint3);
				GameManager.levelToLoad = "selectCar";
				Application.LoadLevel("loading");
			}
		}
	}

	public virtual void Main()
	{
	}
}
