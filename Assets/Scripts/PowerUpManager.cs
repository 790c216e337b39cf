/*
 * Runs a power-up selection screen where three bonuses can be toggled on or off against the
 * player's cash in GameManager. Start finds the scene objects, clears all three bonus flags and
 * hides their check marks, and Update rewrites the cash label every frame. Each buyItem method
 * charges or refunds its price, saves progress and shows or hides its check mark, but only while
 * the buy-more panel is closed. BuyMore and CancelBuy are coroutines that slide that panel 7 units
 * up or down with HOTween and set isBuyMoreOpened, the flag the buy methods read. PlayGame and
 * GoHome set GameManager.levelToLoad and then load an intermediate loading scene.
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
public class PowerUpManager : MonoBehaviour
{
 /// <summary>
 /// Looked up by the name "PlayerCash" in Start, which Unity runs before the first Update, so
 /// updatePlayerCash can use it from then on as long as the scene holds that object.
 /// </summary>
 private TextMesh PlayerCashTEXT; 
 /// <summary>
 /// Check-mark objects set in the inspector, each shown only while its matching bonus flag is true.
 /// </summary>
 public Transform itemAOk;
 public Transform itemBOk;
 public Transform itemCOk; 
 
 private GameObject btMoreDolls; 
 private Transform cameraTransform;
 private Transform uiCameraTransform; 
 private Transform buyMoreTransform;
 /// <summary>
 /// Set by BuyMore and cleared by CancelBuy; while it is true the buyItem methods ignore clicks.
 /// </summary>
 private bool isBuyMoreOpened;

 public PowerUpManager()
 {
    
 }

 public virtual void Awake()
 {
 }

 public virtual void Start()
 {
	PlayerCashTEXT = ((TextMesh) GameObject.Find("PlayerCash").GetComponent(typeof(TextMesh))) ; 
	updatePlayerCash() ; 
	
	itemAOk.gameObject.SetActive(false) ; 
    itemBOk.gameObject.SetActive(false) ; 
    itemCOk.gameObject.SetActive(false) ; 
   
	// The bonus flags are cleared here without changing PlayersCASH, so every visit to this screen
	// starts with no bonus selected.
	GameManager.BonusA = false ; 
	GameManager.BonusB = false ; 
	GameManager.BonusC = false ; 
	btMoreDolls = GameObject.Find("btmoredolls");
    cameraTransform = GameObject.Find("Main Camera").transform;	
    uiCameraTransform = GameObject.Find("UiCamera").transform;
	buyMoreTransform = GameObject.Find("MoreDolls").transform;
	 
 }

 public virtual void Update()
 {
	updatePlayerCash() ; 
 }
 
 public virtual void MoreCoins()
 {
	
 }
 
 public virtual void GoHome()
 {
	Debug.Log("GoHome") ;
	GameManager.CurrentScene = 0 ; 
	GameManager.levelToLoad = "Home" ; 
	Application.LoadLevel("Loading") ; 
 }

 public virtual void buyItemA()
 {
	// With no braces, the else-if binds to the inner if, so both branches are skipped while the
	// panel is open. For example, with 600 cash and BonusA off, a click charges 500 and leaves
	// 100; a second click refunds it back to 600. With 400 cash and BonusA off, neither branch
	// runs.
	if(!isBuyMoreOpened)
	  if (GameManager.BonusA == false && GameManager.PlayersCASH >= 500)
		{
			GameManager.PlayersCASH -= 500 ; 
			GameManager.saveProgress() ;
			GameManager.BonusA = true ; 
			updatePlayerCash() ; 
			itemAOk.gameObject.SetActive(true) ; 
		}
		else if (GameManager.BonusA == true)
		{
			GameManager.PlayersCASH += 500 ; 
			GameManager.saveProgress() ;
			GameManager.BonusA = false ; 
			updatePlayerCash() ; 
			itemAOk.gameObject.SetActive(false) ; 
		}
 }
 
 public virtual void buyItemB()
 {
	// Same toggle as buyItemA, but with a price of 800 and the B flag and check mark.
	if(!isBuyMoreOpened)
		if (GameManager.BonusB == false && GameManager.PlayersCASH >= 800)
		{
			GameManager.PlayersCASH -= 800 ; 
			GameManager.saveProgress() ;
            GameManager.BonusB = true ; 
			updatePlayerCash() ; 
			itemBOk.gameObject.SetActive(true) ; 
		}
		else if (GameManager.BonusB == true)
		{
			GameManager.PlayersCASH += 800 ; 
			GameManager.saveProgress() ;
			GameManager.BonusB = false ; 
			updatePlayerCash() ; 
			itemBOk.gameObject.SetActive(false) ; 
		}
 }

 public virtual void buyItemC()
 {
	// Same toggle as buyItemB, at a price of 800, using the C flag and check mark.
	if(!isBuyMoreOpened)
		if (GameManager.BonusC == false && GameManager.PlayersCASH >= 800)
		{
			GameManager.PlayersCASH -= 800 ; 
			GameManager.saveProgress() ;
			GameManager.BonusC = true ; 
			updatePlayerCash() ; 
			itemCOk.gameObject.SetActive(true) ; 
		}
		else if (GameManager.BonusC == true)
		{
			GameManager.PlayersCASH += 800 ; 
			GameManager.saveProgress() ;
			GameManager.BonusC = false ; 
			updatePlayerCash() ; 
			itemCOk.gameObject.SetActive(false) ; 
		}
 }
 
 public virtual void PlayGame()
 {
	// Sends the player into the track stored as SelectedRace by the store screen.
	GameManager.levelToLoad = GameManager.SelectedRace ; 
	Application.LoadLevel("loading") ; 
 }

 public virtual void updatePlayerCash()
 {
	// For example, 1300 cash is shown as "Your cash:1300 $".
	PlayerCashTEXT.text = "Your cash:" + GameManager.PlayersCASH + " $" ; 
 }

 public virtual IEnumerator BuyMore()
 {
	isBuyMoreOpened = true;
	Debug.Log("Open the BuyMore panel");
	TweenParms parms = new Holoville.HOTween.TweenParms();
	// The target is taken from the panel's position at call time, so the panel ends 7 units above
	// wherever it stood, reached over 0.75 s with cubic easing.
	parms.Prop("position", (buyMoreTransform.position + new Vector3(0, 7, 0)));
	parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic); 
	Holoville.HOTween.HOTween.To(buyMoreTransform, 0.75f, parms );
	// The button is hidden after 0.5 s, while the 0.75 s tween is still running.
	yield return new WaitForSeconds(0.5f) ;
	this.btMoreDolls.SetActive(false);
	parms.AutoKill(true);
 }
 
 public virtual IEnumerator CancelBuy()
 {
	// The flag is cleared at once, so buy clicks work again while the panel is still sliding down.
	isBuyMoreOpened = false;
	Debug.Log("Close the BuyMore panel");
	TweenParms parms = new Holoville.HOTween.TweenParms();
	parms.Prop("position", (buyMoreTransform.position - new Vector3(0, 7, 0)));
	parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic); 
	Holoville.HOTween.HOTween.To(buyMoreTransform, 0.5f, parms );
	yield return new WaitForSeconds(0.25f) ;
	this.btMoreDolls.SetActive(true);
	parms.AutoKill(true);
 }

 public virtual void Main()
 {
	return ; 
 }
 
}
