/*
 * Drives a store carousel that browses cars when GameManager.CurrentScene is 0 and tracks when it
 * is 1. Start sets the scene to 0 if an object named "car" exists and to 1 otherwise. GoLeft and
 * GoRight step currentChoice, UpdateBT wraps it, and UpdateCamera tweens the camera to the chosen
 * item before UpdateInfos refreshes the name, price, lock and play or shop buttons. Buy purchases
 * a locked item through GameManager when the cash is enough. PlayGame stores the choice, saves and
 * loads the next scene through "Loading", and BuyMore and CancelBuy slide a panel with HOTween.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using Boo.Lang.Runtime;
using System.Collections.Generic;
using UnityScript.Lang;


[System.Serializable]
public class StoreManager : MonoBehaviour
{
 private TextMesh btText;
 private TextMesh playerCashTXT;
 private TextMesh tPrice;
 private TextMesh tName;
 private int playerCash;
 /// <summary>
 /// An index into the car or track arrays for the current scene; Start resets it to 0.
 /// </summary>
 private int currentChoice = 1;
 private GameObject btLeft;
 private GameObject btRight;
 private GameObject btContainer;
 private GameObject btShop;
 private GameObject btPlay;
 private GameObject btLock;
 
 private GameObject btMoreDolls; 
 private Transform cameraTransform;
 private Transform uiCameraTransform; 
 private Transform buyMoreTransform; 
 
 /// <summary>
 /// Looked up by name and possibly null, so BuyMore checks it before sending it a message.
 /// </summary>
 private GameObject gsl; 

 public virtual void Awake()
 {
 }

 public virtual void Start()
 {
	gsl = GameObject.Find("GameServicesLib") ; 
	
	// Unity converts the result of Find to false when no object is found, which selects the track
	// store.
	GameObject car = GameObject.Find("car");
	if (car)
	   GameManager.CurrentScene = 0;
	else
	   GameManager.CurrentScene = 1; //Race

	
	currentChoice = 0; 
	tPrice = ((TextMesh) GameObject.Find("tPrice").GetComponent(typeof(TextMesh))) ; 
	tName = ((TextMesh) GameObject.Find("tName").GetComponent(typeof(TextMesh))) ; 
	playerCashTXT = ((TextMesh) GameObject.Find("PlayerCash").GetComponent(typeof(TextMesh))); 
	btText = ((TextMesh) GameObject.Find("PlayTXT").GetComponent(typeof(TextMesh))) ; 
	btLock = GameObject.Find("Lock") ; 
	btContainer = GameObject.Find("BtCont"); 
	btShop = GameObject.Find("BtShop") ; 
	btPlay = GameObject.Find("BtBuy") ; 
	btMoreDolls = GameObject.Find("btmoredolls") ; 
	
	btLeft = GameObject.Find("T_0016_BT_back") ;
	btRight = GameObject.Find("T_0016_BT_Play") ;
	
	cameraTransform = GameObject.Find("Main Camera").transform;	
    uiCameraTransform = GameObject.Find("UiCamera").transform;
	buyMoreTransform = GameObject.Find("MoreDolls").transform;
	
	// Shows item 0 right away, without moving the camera.
	UpdateInfos() ; 
 
 }

 public virtual void Update()
 {
	// Refreshed every frame so that cash changes made by Buy show up at once.
	playerCashTXT.text = GameManager.PlayersCASH + " T$" ; 
 
 }
 
 public virtual void GoLeft()
 {
	currentChoice  -= 1; 
	UpdateBT() ; 
 }

 public virtual void GoRight()
 {
	currentChoice  += 1; 
	UpdateBT() ; 
 }

 public virtual void UpdateBT()
 {
	int max;
	max = 0;
	if (GameManager.CurrentScene == 0)
		max = GameManager.CarNames.Length; else
	if (GameManager.CurrentScene == 1)
		max = GameManager.TrackNames.Length;
	
	// Handles only a single step past either end. With 4 cars, going left from 0 gives -1, which
	// becomes 3; going right from 3 gives 4, which becomes 0.
	if (currentChoice < 0)
		currentChoice = max - 1 ; else
	if (currentChoice == max)
		currentChoice = 0;
	Debug.Log("Updating camera " + currentChoice) ; 
	StartCoroutine(UpdateCamera()) ; 
 }
 
 public virtual IEnumerator UpdateCamera()
 {
	TweenParms parms = new Holoville.HOTween.TweenParms();
	// Items must sit 20 units apart along x: choice 2 puts the camera at (40, 9, -12).
	parms.Prop("position", new Vector3((currentChoice * 20),9,(-12)));
	parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic); 
	Holoville.HOTween.HOTween.To(cameraTransform.transform, 0.75f, parms );
	// The labels are updated after 0.25 s, while the 0.75 s camera move is still running.
	yield return new WaitForSeconds(0.25f) ;
	UpdateInfos() ; 
 }

 public virtual void UpdateInfos()
 {
	if (GameManager.CurrentScene == 0)
	{
		// The name, human-readable price and lock arrays are read at the same index, so each must
		// be at least as long as CarNames.
		tName.text = string.Empty + GameManager.CarNames[currentChoice] ; 
		tPrice.text = string.Empty + GameManager.CarCostHuman[currentChoice] ; 
		// The lock is stored as the string "1"; any other value counts as unlocked and shows the
		// play button.
		if (GameManager.CarLock[currentChoice] == "1")
		{
			btLock.gameObject.SetActive(true) ; 
			btShop.gameObject.SetActive(true) ; 
			btPlay.gameObject.SetActive(false) ; 
		}
		else
		{
			btShop.gameObject.SetActive(false) ; 
			btPlay.gameObject.SetActive(true) ; 
			btLock.gameObject.SetActive(false) ; 
		}
	}
	else
	if (GameManager.CurrentScene == 1)
	{
		tName.text = string.Empty + GameManager.TrackNames[currentChoice] ; 
		tPrice.text = string.Empty + GameManager.TrackCostHuman[currentChoice] ; 
		if (GameManager.TrackLock[currentChoice] == "1")
		{
			btLock.gameObject.SetActive(true) ; 
			btShop.gameObject.SetActive(true) ; 
			btPlay.gameObject.SetActive(false) ; 
		}
		else
		{
			btShop.gameObject.SetActive(false) ; 
			btPlay.gameObject.SetActive(true) ; 
			btLock.gameObject.SetActive(false) ; 
		}
	}
	playerCashTXT.text = GameManager.PlayersCASH + " T$" ; 
 }
 
 public virtual void PlayGame()
 {
	if (GameManager.CurrentScene == 0)
	{
		GameManager.SelectedCar = GameManager.CarPrefabName[currentChoice] ; 
		GameManager.levelToLoad = "SelectScene" ; 
	}
	else
	if (GameManager.CurrentScene == 1)
	{
		GameManager.SelectedRace = GameManager.TrackPrefabName[currentChoice] ; 
		GameManager.levelToLoad = "SelectPowerUp" ; 
	}
	
	GameManager.saveProgress() ;
	Application.LoadLevel("Loading") ;
	// Advances from car selection (0) to track selection (1); Start recomputes the value from the
	// "car" object whenever a store scene opens.
	GameManager.CurrentScene++ ;
	currentChoice = 0 ; 
 }
 
 public virtual void Buy()
 {
	// Each else binds to the nearest if: the first to the lock test and the second to the scene
	// test, so the track branch runs only when CurrentScene is not 0. For unlocked items Buy only
	// logs.
	if (GameManager.CurrentScene == 0)
	   if (GameManager.CarLock[currentChoice] == "1")
	  {
		Debug.Log("La voiture est bloquée on achète") ; 
		// A cost equal to the cash still buys; for example, a cost of 1000 goes through with 1000
		// cash but not with 999. UpdateInfos then redraws the lock state after the purchase.
		if (GameManager.CarCost[currentChoice] <= GameManager.PlayersCASH)
		{
		   Debug.Log("Le joueur à assez de thune") ; 
		   GameManager.buyCar(currentChoice) ; 
		   UpdateInfos() ; 
		}
		else
		{
			Debug.Log("Le joueur n'a pas assez de thune") ; 
		}
	  }
	  else
	  {
		Debug.Log("La voiture n'est pas bloqué on vas essayer de jouer avec") ; 
	  }else
	if (GameManager.CurrentScene == 1)
	   if (GameManager.TrackLock[currentChoice] == "1")
	  {
		Debug.Log("Le niveau est bloqué, achat") ; 
		if (GameManager.TrackCost[currentChoice] <= GameManager.PlayersCASH)
		{
		   Debug.Log("Le joueur à assez de thune") ; 
		   GameManager.buyLevel(currentChoice) ;
		   UpdateInfos() ; 
		}
		else
		{
			Debug.Log("Le joueur n'a pas assez de thune") ; 
		}
	  
	  }
	  else
	  {
		Debug.Log("Le niveau n'est pas bloqué, jouer avec tentative") ; 
	  }

 }
 
 public virtual IEnumerator BuyMore()
 {
	// Sends the string "BuyMoreClick" to a LogPage method on that object, skipped when the object
	// was not found.
	if (gsl != null)
	   gsl.SendMessage("LogPage", "BuyMoreClick") ; 
	
	Debug.Log("Open the BuyMore panel");
	TweenParms parms = new Holoville.HOTween.TweenParms();
	// The panel moves 7 units up from its current position over 0.75 s, and the button is hidden
	// at 0.5 s.
	parms.Prop("position", (buyMoreTransform.position + new Vector3(0, 7, 0)));
	parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic); 
	Holoville.HOTween.HOTween.To(buyMoreTransform, 0.75f, parms );
	yield return new WaitForSeconds(0.5f) ;
	this.btMoreDolls.SetActive(false);
	parms.AutoKill(true);
 }
 
 public virtual IEnumerator CancelBuy()
 {
	Debug.Log("Close the BuyMore panel");
	TweenParms parms = new Holoville.HOTween.TweenParms();
	parms.Prop("position", (buyMoreTransform.position - new Vector3(0, 7, 0)));
	parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic); 
	Holoville.HOTween.HOTween.To(buyMoreTransform, 0.5f, parms );
	yield return new WaitForSeconds(0.25f) ;
	
	// The button reappears 0.25 s into the 0.5 s slide down.
	this.btMoreDolls.SetActive(true);
	parms.AutoKill(true);
 } 
 
 public virtual void GoHome()
 {
	Debug.Log("GoHome") ;
	// Returns to car selection before leaving for the home scene.
	GameManager.CurrentScene = 0 ; 
	GameManager.levelToLoad = "Home" ; 
	Application.LoadLevel("Loading") ; 
 }


 public virtual void Main()
 {
	return ; 
 }

}
