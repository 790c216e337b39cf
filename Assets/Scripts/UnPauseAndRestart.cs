/*
 * A pause-menu button that, on a new touch or a mouse press over its GUI texture, dims itself,
 * resumes the game through PauseManager and reloads the current race via the loading scene. Start
 * needs an object named "LevelManager".
 */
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
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			if (((guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var tint = base.guiTexture.color;
				tint.a = 0.2f;
				base.guiTexture.color = tint;
				unPauseAndRestart();
			}
		}
		if ((Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var tint = base.guiTexture.color;
			tint.a = 0.2f;
			base.guiTexture.color = tint;
			unPauseAndRestart();
		}
	}

	public virtual void unPauseAndRestart ()
	{
		// Time scale and audio volume are global and outlive the scene, so they are restored
		// before the reload.
		levelmanager.gameStarted = false;
		pManager.UnPauseTheGame();
		// SelectedRace holds the race scene name that SelectLevel stored, so the same track
		// restarts.
		GameManager.levelToLoad = GameManager.SelectedRace;
		Application.LoadLevel("loading");
	}
}
