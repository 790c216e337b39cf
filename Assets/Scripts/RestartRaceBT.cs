using UnityEngine;

[System.Serializable]
public class RestartRaceBT : MonoBehaviour
{
	public virtual void Update ()
	{
		// Fade Effect
		var col = base.guiTexture.color;
		col.a = (float)(1);
		base.guiTexture.color = col;
		
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		for (int _nbItems32 = touches.Length; i < _nbItems32; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var val = 0.2f;
				var x = this.guiTexture.color;
				x.a = val;
				base.guiTexture.color = x;
				// A touch reloads GameManager.SelectedRace.
				GameManager.levelToLoad = GameManager.SelectedRace;
				Application.LoadLevel("loading");
			}
		}
		#endregion
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var val2 = 0.2f;
			var x2 = base.guiTexture.color;
			x2.a = val2;
			base.guiTexture.color = x2;
			// A mouse click reloads GameManager.SelectedRace.
			GameManager.levelToLoad = GameManager.SelectedRace;
			Application.LoadLevel("loading");
		}
	}
}
