/*
 * A track button: a touch or click passes the object's own name to ChargeScene, which, only if
 * TrackLockAndBuy marked the track unlocked, stores it as the selected race and loads the loading
 * scene with SelectPowerUp next.
 */
using UnityEngine;

[System.Serializable]
public class SelectLevel : MonoBehaviour
{
	public Manager manager;
	public int track;
	public bool isUnlocked;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		// Fade Effect
		var col = base.guiTexture.color;
		col.a = 1f;
		base.guiTexture.color = col;
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				ChargeScene(this.name);
				var tint = base.guiTexture.color;
				tint.a = 0.2f;
				base.guiTexture.color = tint;
			}
		}
		#endregion
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var tint = base.guiTexture.color;
			tint.a = 0.2f;
			base.guiTexture.color = tint;
			ChargeScene(this.name);
		}
	}

	public virtual void ChargeScene (string Level)
	{
		// A locked track leaves the press with only the dim tint.
		if (isUnlocked)
		{
			GameManager.SelectedRace = Level;
			GameManager.levelToLoad = "SelectPowerUp";
			Application.LoadLevel("loading");
		}
	}
}
