/*
 * Sends the player from car selection toward track selection: a touch or click on the button
 * records the chosen car's prefab name and loads the loading scene with SelectScene queued.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class RaceBT : MonoBehaviour
{
	public Manager manager;
	public bool clicked;

	public virtual void Start () => manager = (Manager)GameObject.Find("Podium").GetComponent(typeof(Manager));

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
			// Only a touch that begins on the button counts, and clicked keeps later touches from
			// loading again.
			if ((((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)) && !clicked))
			{
				clicked = true;
				ChargeScene();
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
			ChargeScene();
		}
	}
	
	public virtual void ChargeScene ()
	{
		// VoitureActuel counts from 1, so with car 2 shown the prefab name comes from index 1.
		GameManager.SelectedCar = GameManager.CarPrefabName[manager.VoitureActuel - 1];
		GameManager.levelToLoad = "SelectScene";
		Application.LoadLevel("loading");
	}
}
