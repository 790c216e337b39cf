/*
 * Forwards a pause request to the PauseManager assigned in pManager.
 */
using UnityEngine;

[System.Serializable]
public class PauseBt : MonoBehaviour
{
	public PauseManager pManager;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}
	
	public virtual void pauseGame () => pManager.pauseTheGame();
}
