/*
 * Runs one shop screen for both cars and tracks, choosing the list by GameManager.CurrentScene (0
 * for cars, 1 for tracks). Start must find every named scene object before any button handler
 * runs. Arrow buttons change currentChoice, and the camera glides to that item. The labels and
 * lock/shop/play buttons then refresh from GameManager's arrays, and PlayGame or Buy act on the
 * same index.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[System.Serializable]
public class StoreManager1 : MonoBehaviour
{
	TextMesh btText;
	TextMesh playerCashTXT;
	TextMesh tPrice, tName;
	int playerCash;
	int currentChoice;
	GameObject btLeft, btRight, btContainer, btShop, btPlay, btLock, btMoreDolls;
	Transform cameraTransform, uiCameraTransform, buyMoreTransform;
	public StoreManager1() { currentChoice = 1; }

	void Start()
	{
		// Replaces the 1 set by the constructor, so the screen always opens on the first entry.
		currentChoice    = 0;
		tPrice           = GameObject.Find("tPrice").GetComponent(typeof(TextMesh)) as TextMesh;
		tName            = GameObject.Find("tName").GetComponent(typeof(TextMesh)) as TextMesh;
		
		playerCashTXT    = GameObject.Find("PlayerCash").GetComponent(typeof(TextMesh)) as TextMesh;
		btText           = GameObject.Find("PlayTXT").GetComponent (typeof(TextMesh)) as TextMesh;
		btLock 	         = GameObject.Find("Lock");
		btContainer      = GameObject.Find("BtCont");
		btShop           = GameObject.Find("BtShop");
		btPlay           = GameObject.Find("BtBuy");
		btMoreDolls		 = GameObject.Find("btmoredolls");
		btLeft           = GameObject.Find("T_0016_BT_back");
		btRight 		 = GameObject.Find("T_0016_BT_Play");
		cameraTransform  = GameObject.Find("Main Camera").transform;
		uiCameraTransform= GameObject.Find("UiCamera").transform;
		buyMoreTransform = GameObject.Find("MoreDolls").transform;
		
		UpdateInfos();
	}
	void Update() { }
	public void GoLeft()
	{
		currentChoice--;
		UpdateBT();
	}
	public void GoRight()
	{
		currentChoice++;
		UpdateBT();
	}
	
	public void UpdateBT()
	{
		int max = 0;
		// Any CurrentScene other than 0 or 1 leaves max at 0.
		if(GameManager.CurrentScene == 0)
			max = GameManager.CarNames.Length;
		else if(GameManager.CurrentScene == 1)
			max = GameManager.TrackNames.Length;

		// Wraps the index at both ends: with 4 entries, GoRight from 3 gives 4, which becomes 0,
		// and GoLeft from 0 gives -1, which becomes 3.
		if(currentChoice < 0)
			currentChoice = max - 1;
		else if( currentChoice == max )
			currentChoice = 0;

		Debug.Log("Updating camera " + currentChoice);
		StartCoroutine(UpdateCamera());
	}
	
	public IEnumerator UpdateCamera()
	{
		// Items are laid out 20 units apart along x, so choice 2 moves the camera to (40, 9, -12).
		TweenParms parms = new TweenParms().Prop("position", new Vector3(currentChoice * 20, 9, -12)).Ease(EaseType.EaseInOutCubic);
		HOTween.To(cameraTransform.transform, .75f, parms);
		// Waits past the 0.75 s tween, so the labels change only after the camera arrives.
		yield return new WaitForSeconds(1);
		UpdateInfos();

	}
	
	/// <summary>
	/// A lock value of "1" means locked. Name, price and the cash label are written for every entry.
	/// </summary>
	public void UpdateInfos()
	{
		if(GameManager.CurrentScene == 0)
		{
			tName.text 			 = "" + GameManager.CarNames[currentChoice];
			tPrice.text 		 = "" + GameManager.CarCostHuman[currentChoice];
			// A locked entry shows the lock and shop buttons and hides play; an unlocked one does
			// the reverse.
			if(GameManager.CarLock[currentChoice] == "1") 
			{
				btLock.gameObject.SetActive(true);
				btShop.gameObject.SetActive(true);
				btPlay.gameObject.SetActive(false);
			}
			else
			{
				btShop.gameObject.SetActive(false);
				btPlay.gameObject.SetActive(true);
				btLock.gameObject.SetActive(false);
			}
		}
		else if(GameManager.CurrentScene == 1)
		{
			tName.text 			 = "" + GameManager.TrackNames[currentChoice];
			tPrice.text 		 = "" + GameManager.TrackCostHuman[currentChoice];
			if(GameManager.TrackLock[currentChoice] == "1") 
			{
				btLock.gameObject.SetActive(true);
				btShop.gameObject.SetActive(true);
				btPlay.gameObject.SetActive(false);
			}
			else
			{
				btShop.gameObject.SetActive(false);
				btPlay.gameObject.SetActive(true);
				btLock.gameObject.SetActive(false);
			}
		}

		// The cash label is refreshed on every call, so it reflects a purchase made just before.
		playerCashTXT.text 	= GameManager.PlayersCASH + " $";
	}

	public void PlayGame()
	{
		if(GameManager.CurrentScene == 0)
		{
			GameManager.SelectedCar = GameManager.CarPrefabName[currentChoice];
			GameManager.levelToLoad = "SelectScene";
		}
		else if(GameManager.CurrentScene == 1)
		{
			GameManager.SelectedRace = GameManager.TrackPrefabName[currentChoice];
			GameManager.levelToLoad = "SelectPowerUp";
		}
		
		// Every path goes through the Loading scene, with levelToLoad naming the real destination.
		// The lines after still run, advancing CurrentScene so the next shop screen lists tracks
		// instead of cars.
		Application.LoadLevel("Loading");
		GameManager.CurrentScene++;
		currentChoice = 0;
	}
	
	public void Buy()
	{
		if(GameManager.CurrentScene == 0)
		{
			if(GameManager.CarLock[currentChoice] == "1")
			{
				Debug.Log("La voiture est bloquée on achète");
				// Buys only a locked entry whose cost is within the player's cash. UpdateInfos
				// then shows the new lock state and the reduced cash, and an unlocked or
				// unaffordable entry changes nothing.
				if(GameManager.CarCost[currentChoice] <= GameManager.PlayersCASH)
				{
					Debug.Log("Le joueur à assez de thune");
					GameManager.buyCar(currentChoice);
					UpdateInfos();
				}
				else 
					Debug.Log("Le joueur n'a pas assez de thune");
			}
			else
				Debug.Log("La voiture n'est pas bloqué on vas essayer de jouer avec");
		}
		else if(GameManager.CurrentScene == 1)
		{
			if(GameManager.TrackLock[currentChoice] == "1")
			{
				Debug.Log("Le niveau est bloqué, achat");
				if(GameManager.TrackCost[currentChoice] <= GameManager.PlayersCASH)
				{
					Debug.Log("Le joueur à assez de thune");
					GameManager.buyLevel(currentChoice);
					UpdateInfos();
				}
				else 
					Debug.Log("Le joueur n'a pas assez de thune");
			}
			else
				Debug.Log("Le niveau n'est pas bloqué, jouer avec tentative");
		}
	}

	
	/// <summary>
	/// As an iterator this does nothing unless started with StartCoroutine. It slides the panel 7
	/// units up from where it is now and hides the more button halfway through the slide.
	/// </summary>
	public IEnumerator BuyMore()
	{
		Debug.Log("Open the BuyMore panel");
		TweenParms parms = new TweenParms().Prop("position", buyMoreTransform.position + new Vector3(0,7,0))
								.Ease(EaseType.EaseInOutCubic);
		
		HOTween.To(buyMoreTransform.transform, .75f, parms);
		yield return new WaitForSeconds(.5f);
		btMoreDolls.SetActive(false);
		parms.AutoKill(true);
		
	}

	/// <summary>
	/// Mirrors BuyMore by moving 7 units down from the current position, so one BuyMore followed by
	/// one CancelBuy returns the panel to its start.
	/// </summary>
	public IEnumerator CancelBuy()
	{
		Debug.Log("Close the BuyMore panel");
		TweenParms parms = new TweenParms().Prop("position", buyMoreTransform.position - new Vector3(0,7,0))
								.Ease(EaseType.EaseInOutCubic);
		
		HOTween.To(buyMoreTransform.transform, .5f, parms);
		yield return new WaitForSeconds(.25f);
		btMoreDolls.SetActive(true);
		parms.AutoKill(true);
	}

	public void GoHome()
	{
		Debug.Log("GoHome");
		// Resets CurrentScene so the next shop screen opens on cars.
		GameManager.CurrentScene = 0;
		GameManager.levelToLoad = "Home";
		Application.LoadLevel("Loading");
	}

	public void Main () {}}
