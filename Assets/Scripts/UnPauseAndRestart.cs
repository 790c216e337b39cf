using UnityEngine;

[System.Serializable]
public class UnPauseAndRestart : MonoBehaviour
{
	public PauseManager pManager;
	public LevelManager levelmanager;

	public virtual void Start () => levelmanager = (LevelManager)GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));

	public virtual void Update ()
	{
		var i = 0;
		var touches = Input.touches;
		for (int _nbItems35 = touches.Length; i < _nbItems35; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var val = 0.2f;
				var x = base.guiTexture.color;
				x.a = val;
				base.guiTexture.color = x;
				unPauseAndRestart();
			}
		}
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var val2 = 0.2f;
			var x2 = base.guiTexture.color;
			x2.a = val2;
			base.guiTexture.color = x2;
			unPauseAndRestart();
		}
	}

	public virtual void unPauseAndRestart ()
	{
		// Time scale and audio volume are global and outlive the scene, so they are restored
		// before the reload.
		levelmanager.gameStarted = false;
		pManager.UnPauseTheGame();
		GameManager.levelToLoad = GameManager.SelectedRace;
		Application.LoadLevel("loading");
	}
}
