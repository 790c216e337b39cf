/*
 * Starts a scene load when its texture is clicked or touched: the press dims the button, plays a
 * click, waits half a second, stores the target in GameManager and loads the loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

[System.Serializable]
public class LoadSceneBT : MonoBehaviour
{
	public string SceneToLoad;
	public AudioSource ClickSound;
	public bool clicked;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		// Fade Effect Doesn't hit alpha 0 :()
		var col = base.guiTexture.color;
		// Alpha is reset to full every frame, so the dim tint set on a press lasts only until the
		// next Update.
		col.a = 1f;
		base.guiTexture.color = col;
		
		if (((Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition))) && !clicked)
		{
			clicked = true;
			var newCol = base.guiTexture.color;
			newCol.a = 0.1f;
			base.guiTexture.color = newCol;
			StartCoroutine(ChargeScene(SceneToLoad));
		}
		
		#region iOS part
		var i = 0;
		 var touches = Input.touches;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			// The clicked flag lets a touch or click start the load only once, even if more touches
			// land in later frames.
			if ((((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)) && !clicked))
			{
				clicked = true;
				var tint = base.guiTexture.color;
				tint.a = 0.1f;
				base.guiTexture.color = tint;
				StartCoroutine(ChargeScene(SceneToLoad));
			}
		}
		#endregion
	}

	/// <summary>
	/// The half-second wait lets the click sound be heard before the level changes.
	/// </summary>
	public virtual IEnumerator ChargeScene (string levelToLoad)
	{
		ClickSound.Play();
		yield return new WaitForSeconds(0.50f);
		GameManager.levelToLoad = SceneToLoad;
		Application.LoadLevel("loading");
	}
}
