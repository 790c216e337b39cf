/*
 * Pauses and resumes play: pausing mutes audio, swaps the GUI for the pause screen, flags
 * LevelManager and sets time scale to 0, and UnPauseTheGame undoes each step.
 */
using UnityEngine;

[System.Serializable]
public class PauseManager : MonoBehaviour
{
	public GameObject pauseScreen;
	public Camera audioCam;
	public GameObject Gui;
	public LevelManager levelmanager;

	public virtual void Start () => levelmanager = (LevelManager)GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
	
	public virtual void pauseTheGame ()
	{
		AudioListener.volume = 0f;
		Gui.gameObject.SetActive(false);
		pauseScreen.gameObject.SetActive(true);
		levelmanager.gamePaused = true;
		// A time scale of 0 stops physics and all scaled time.
		Time.timeScale = 0f;
	}

	public virtual void UnPauseTheGame ()
	{
		AudioListener.volume = 1f;
		Gui.gameObject.SetActive(true);
		pauseScreen.gameObject.SetActive(false);
		levelmanager.gamePaused = false;
		Time.timeScale = 1f;
	}
}
