/*
 * Restarts the selected race when this GUITexture is pressed: a touch that began on it, or a left
 * mouse press over it, dims it to alpha 0.2, sets GameManager.levelToLoad to
 * GameManager.SelectedRace and loads the loading scene.
 */
using UnityEngine;

[System.Serializable]
public class RestartRaceBT : MonoBehaviour
{
	public virtual void Update ()
	{
		// Fade Effect
		var col = base.guiTexture.color;
		// This reset runs before the input checks, so any dimming left from an earlier press is
		// undone every frame.
		col.a = 1f;
		base.guiTexture.color = col;
		
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var tint = this.guiTexture.color;
				tint.a = 0.2f;
				base.guiTexture.color = tint;
				// A touch reloads GameManager.SelectedRace.
				GameManager.levelToLoad = GameManager.SelectedRace;
				Application.LoadLevel("loading");
			}
		}
		#endregion
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var tint = base.guiTexture.color;
			tint.a = 0.2f;
			base.guiTexture.color = tint;
			// A mouse click reloads GameManager.SelectedRace.
			GameManager.levelToLoad = GameManager.SelectedRace;
			Application.LoadLevel("loading");
		}
	}
}
