using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class RaceBT : MonoBehaviour
{
	public Manager manager;
	public bool clicked;

	/// <summary>
	/// Requires an object named "Podium" that carries the Manager.
	/// </summary>
	public virtual void Start () => manager = (Manager)GameObject.Find("Podium").GetComponent(typeof(Manager));

	public virtual void Update ()
	{
		// Fade Effect
		var col = base.guiTexture.color;
		col.a = (float)(1);
		base.guiTexture.color = col;
		#region iOS part
		var i = 0;
		var touches = Input.touches;
		for (int _nbItems31 = touches.Length; i < _nbItems31; i++)
		{
			if ((((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)) && !clicked))
			{
				// Once set, clicked blocks repeat touches in later frames.
				clicked = true;
				ChargeScene();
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
			ChargeScene();
		}
	}
	
	public virtual void ChargeScene ()
	{
		// Converts the 1-based VoitureActuel to an index into CarPrefabName and stores the chosen
		// car before the menu is left.
		GameManager.SelectedCar = GameManager.CarPrefabName[manager.VoitureActuel - 1];
		GameManager.levelToLoad = "SelectScene";
		Application.LoadLevel("loading");
	}
}
