/*
 * Plays the logo sound, waits five seconds, then loads the Home scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class WaitAndLoad : MonoBehaviour
{
	public AudioSource logoAudio;

	public virtual IEnumerator Start ()
	{
		logoAudio.Play(200u);
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Home");
	}
}
