/*
 * A touch-only GUI button that dims to 0.2 alpha when a new touch lands on it and opens an
 * external web page; the mouse is not read.
 */
using UnityEngine;

[System.Serializable]
public class opendorrara : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		// Fade Effect
		var col = GetComponent<GUITexture>().color;
		// Alpha is reset to full every frame, so the dimmed look lasts one frame.
		col.a = 1f;
		base.GetComponent<GUITexture>().color = col;
		var i = 0;
		var touches = Input.touches;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			if (((GetComponent<GUITexture>().HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var tint = GetComponent<GUITexture>().color;
				tint.a = 0.2f;
				base.GetComponent<GUITexture>().color = tint;
				// Only TouchPhase.Began opens the link, so a held finger opens it once.
				Application.OpenURL("http://www.gamestudio.example/?g=puredrift");
			}
		}
	}
}
