/*
 * Track shop screen that mirrors the car screen. Start finds the named scene objects and opens on
 * GameManager.lastPurchasedTrack. The arrow buttons step CurrentTrack with wrap-around and glide
 * the camera to that track. updateInfos then refreshes the labels and lock/shop/play buttons from
 * GameManager's track arrays, and BuyLevel and PlayGame use the same index.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[System.Serializable]
public class TrackManager : MonoBehaviour
{
	TextMesh playerCashTXT;
	int playerCash;
	TextMesh TrackPrice, TrackName;
	int CurrentTrack;
	GameObject BtLeft, BtRight;
	Transform CameraTransform, UiCameraTransform, BuyMoreTransform;
	GameObject BtContainer, BtShop, btmoredolls;
	TextMesh BtText;
	GameObject BtPlay;
	GameObject Lock;

	public TrackManager ()
	{
		// Overwritten in Start by lastPurchasedTrack.
		CurrentTrack = 1;
	}

	
	void Start ()
	{
		// Must be a valid index into the track arrays, because updateInfos at the end of Start
		// indexes them at once.
		CurrentTrack = GameManager.lastPurchasedTrack;
		TrackPrice = GameObject.Find ("TrackPrice").GetComponent (typeof(TextMesh))
				as TextMesh;
		TrackName = GameObject.Find ("TrackName").GetComponent (typeof(TextMesh))
				as TextMesh;
		Lock = GameObject.Find ("Lock");
		
		BtContainer = GameObject.Find ("BtCont");
		BtShop = GameObject.Find ("BtShop");
		BtPlay = GameObject.Find ("BtBuy");
		
		CameraTransform = GameObject.Find ("Main Camera").transform;
		UiCameraTransform = GameObject.Find ("UiCamera").transform;
		BuyMoreTransform = GameObject.Find ("MoreDolls").transform;
		btmoredolls = GameObject.Find ("btmoredolls");
		
		playerCashTXT = GameObject.Find ("PlayerCash").GetComponent (typeof(TextMesh))
				as TextMesh;
		BtText = GameObject.Find ("PlayTXT").GetComponent (typeof(TextMesh))
				as TextMesh;
		BtLeft = GameObject.Find ("T_0016_BT_back");
		BtRight = GameObject.Find ("T_0016_BT_Play");
				
		updateInfos ();
	}
	
	void Update ()
	{
	}
	
	public void GoLeft ()
	{
		CurrentTrack--;
		UpdateBT ();
	}
	
	public void GoRight ()
	{
		CurrentTrack++;
		UpdateBT ();
	}
	
	public void UpdateBT ()
	{
		// Wraps at both ends: with 3 tracks, -1 becomes 2 and 3 becomes 0.
		if (CurrentTrack < 0)
			CurrentTrack = GameManager.TrackNames.Length - 1;
		else if (CurrentTrack == GameManager.TrackNames.Length)
			CurrentTrack = 0;
		
		StartCoroutine (UpdateCamera ());
	}
	
	public void PlayGame ()
	{
		// Records the chosen track's prefab name and sets the next destination before loading the
		// transition scene.
		GameManager.SelectedRace = GameManager.TrackPrefabName[CurrentTrack];
		GameManager.levelToLoad = "SelectPowerUp";
		
		Application.LoadLevel ("loading");
	}
	
	public IEnumerator UpdateCamera ()
	{
		// Tracks are spaced 20 units along x, so track 1 sends the camera to (20, 9, -12). The
		// one-second wait outlasts the 0.75 s tween, so the labels update after the camera stops.
		TweenParms parms = new TweenParms ().Prop ("position",
				new Vector3 (CurrentTrack * 20, 9, -12)).Ease (EaseType.EaseInOutCubic);
		
		HOTween.To (CameraTransform.transform, .75f, parms);
		yield return new WaitForSeconds (1);
		updateInfos ();
	}
	
	public void updateInfos ()
	{
		// A locked track shows the lock and shop buttons and hides play; an unlocked one does the
		// reverse.
		if (GameManager.TrackLock[CurrentTrack] == "1") {
			Lock.gameObject.SetActive (true);
			BtShop.gameObject.SetActive (true);
			BtPlay.gameObject.SetActive (false);
		} else {
			BtShop.gameObject.SetActive (false);
			BtPlay.gameObject.SetActive (true);
			Lock.gameObject.SetActive (false);
		}
		TrackName.text = "" + GameManager.TrackNames[CurrentTrack];
		TrackPrice.text = "" + GameManager.TrackCostHuman[CurrentTrack];
		// The cash label is refreshed on each call, so it shows the balance left after BuyLevel.
		playerCashTXT.text = GameManager.PlayersCASH + " $";
	}
	
	public void BuyLevel ()
	{
		if (GameManager.TrackLock[CurrentTrack] == "1") {
			Debug.Log ("Le niveau est bloqué, achat");
			// Buys only a locked track whose cost is within the player's cash, then refreshes
			// labels and buttons to show it unlocked.
			if (GameManager.TrackCost[CurrentTrack] <= GameManager.PlayersCASH) {
				Debug.Log ("Le joueur à assez de thune");
				GameManager.buyLevel (CurrentTrack);
				updateInfos ();
			} else
				Debug.Log ("Le joueur n'a pas assez de thune");
		} else
			Debug.Log ("Le niveau n'est pas bloqué, jouer avec tentative");
	}
	
	
	public void BuyMore ()
	{
	}
	
	public void CancelBuy ()
	{
	}
	
	public void Main ()
	{
	}
}
