/*
 * Home screen handlers: goToGarage waits half a second, then sets selectCar as the scene to load
 * and opens the loading scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HomeMenu : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void goToGarage()
	{
		StartCoroutine(ChargeScene("selectCar"));
	}

	public virtual IEnumerator ChargeScene(string levelToLoad)
	{
		// WaitForSeconds counts scaled time, so with timeScale at 0 this never gets past the wait.
		yield return new WaitForSeconds(0.5f);
		GameManager.levelToLoad = levelToLoad;
		Application.LoadLevel("loading");
	}

	public virtual void goToUrl()
	{
		// Only logs a message; no page is opened.
		Debug.Log("Ouverture page sponsor");
	}

	public virtual void Main()
	{
	}
}
