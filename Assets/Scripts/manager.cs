/*
 * Drives the car-selection screen: VoitureActuel, counted from 1, picks a car whose name, price
 * and lock state come from GameManager arrays. showcurrentcarsfiche slides the specs panel in and
 * shows either the race or buy button, hidecurrentcarsfiche slides it out and clears the lock
 * picture, and BuyMore raises the more-cash panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

[System.Serializable]
public class Manager : MonoBehaviour
{
	/// <summary>
	/// Stays between 1 and MaxVoiture, since the car buttons hide at each end.
	/// </summary>
	public int VoitureActuel = 1;
	public int MaxVoiture = 3;
	public GameObject carSpecsContainer;
	public string[] CarString;
	public string CarName;
	public TextMesh CarNameGUIText;
	public TextMesh CarPrixGUIText;
	public GUIText PlayerCASHGUIText;
	public GUITexture LockedPIC;
	
	public GUITexture BuyBT;
	public GUITexture RaceBT;
	
	public GameObject btmoredolls;
	public Transform BuyMoreTransform;

	public virtual void Start ()
	{
		showcurrentcarsfiche();
		MaxVoiture = GameManager.CarNames.Length;
		PlayerCASHGUIText.text = (("Your cash :" + GameManager.PlayersCASH) + " S");
	}

	public virtual void updateAffichage ()
	{
		Debug.Log("YOLO");
		PlayerCASHGUIText.text = (("Your cash :" + GameManager.PlayersCASH) + " S");
		showcurrentcarsfiche();
	}
	
	public virtual void hidecurrentcarsfiche ()
	{
		var parms = new TweenParms();
		// Moving to x = -2 takes the panel aside while the podium turns.
		parms.Prop("position", new Vector3(-2, 0f, 0f));
		parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic);
		HOTween.To(carSpecsContainer.transform, 0.75f, parms);
		var col = this.LockedPIC.color;
		col.a = 0;
		LockedPIC.color = col;
	}

	public virtual void showcurrentcarsfiche ()
	{
		var parms = new TweenParms();
		parms.Prop("position", new Vector3(0f, 0f, 0f));
		parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic);
		HOTween.To(carSpecsContainer.transform, 0.75f, parms);
		CarName = GameManager.CarNames[VoitureActuel - 1];
		CarNameGUIText.text = CarName;
		CarPrixGUIText.text = GameManager.CarCostHuman[VoitureActuel - 1];
		// A CarLock entry of "0" means the car is owned, so Race shows and the lock picture goes
		// clear; any other value shows Buy and a 0.75 alpha lock.
		if ((GameManager.CarLock[VoitureActuel - 1] == "0"))
		{
			var col = LockedPIC.color;
			col.a = 0;
			LockedPIC.color = col;
			this.RaceBT.gameObject.SetActive(true);
			BuyBT.gameObject.SetActive(false);
		}
		else
		{
			this.RaceBT.gameObject.SetActive(false);
			BuyBT.gameObject.SetActive(true);
			var col = LockedPIC.color;
			col.a = 0.75f;
			LockedPIC.color = col;
		}
	}

	public virtual void Update ()
	{
	}

	public virtual IEnumerator BuyMore (int disp)
	{
		BuyMoreTransform = GameObject.Find("MoreDolls").transform;
		btmoredolls = GameObject.Find("btmoredolls");
		// A disp of 0 only looks up the panel and button.
		if (disp != 0)
		{
			Debug.Log("Open the BuyMore panel");
			var parms = new TweenParms();
			parms.Prop("position", BuyMoreTransform.position + new Vector3(0f, 6.5f, 0f));
			parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic);
			HOTween.To(BuyMoreTransform, 0.75f, parms);
			// The button hides half a second into the 0.75 s rise of 6.5 units.
			yield return new WaitForSeconds(0.50f);
			btmoredolls.SetActive(false);
			parms.AutoKill(true);
		}
	}
}
