/*
 * Acts as a touch button: each frame left drops to 0 and the texture dims, then any touch on it
 * brightens it and sets left to 1.
 */
using UnityEngine;

[System.Serializable]
public class LeftBT : MonoBehaviour
{
	public int left = 0;

	public virtual void Update ()
	{
		left = 0;
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		var col = base.guiTexture.color;
		col.a = 0.20f;
		base.guiTexture.color = col;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			if ((guiTexture.HitTest(touches[i].position)))
			{
				var tint = guiTexture.color;
				tint.a = 0.75f;
				guiTexture.color = tint;
				left = 1;
			}
		}
		#endregion
	}
}
