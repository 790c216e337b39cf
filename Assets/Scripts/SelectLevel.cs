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
		col.a = (float)(1);
		base.guiTexture.color = col;
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		for (int _nbItems33 = touches.Length; i < _nbItems33; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				// The object's own name is passed as the race scene, so button names must match
				// scene names.
				ChargeScene(this.name);
				var val = 0.2f;
				var x = base.guiTexture.color;
				x.a = val;
				base.guiTexture.color = x;
			}
		}
		#endregion
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var val2 = 0.2f;
			var x2 = base.guiTexture.color;
			x2.a = val2;
			base.guiTexture.color = x2;
			ChargeScene(this.name);
		}
	}

	public virtual void ChargeScene (string Level)
	{
		// Presses on locked tracks are ignored. isUnlocked is set by TrackLockAndBuy.showLocks.
		if (isUnlocked)
		{
			GameManager.SelectedRace = Level;
			GameManager.levelToLoad = "SelectPowerUp";
			Application.LoadLevel("loading");
		}
	}
}
