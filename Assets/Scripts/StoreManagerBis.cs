/*
 * Car-only shop screen. Start finds the named scene objects and opens on
 * GameManager.lastPurchasedCar. The arrow buttons step CurrentCar with wrap-around and glide the
 * camera to that car. The labels, buttons, buying and PlayGame all use the same index into
 * GameManager's car arrays.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[System.Serializable]
public class StoreManagerBis : MonoBehaviour
{
	TextMesh playerCashTXT;
	int playerCash;
	TextMesh CarPrice, CarName;
	int CurrentCar;
	GameObject BtLeft, BtRight;
	Transform CameraTransform;
	GameObject BtContainer, BtShop;
	TextMesh BtText;
	GameObject BtPlay;
	GameObject Lock;
	public StoreManagerBis() { CurrentCar = 1; }	
	
	
	public void GoLeft()
	{
		CurrentCar --;
		UpdateBT();
	}
	public void GoRight()
	{
		CurrentCar ++;
		UpdateBT();
	}
	
	public void UpdateBT()
	{
		// Wraps at both ends: with 5 cars, -1 becomes 4 and 5 becomes 0.
		if( CurrentCar < 0 )
			CurrentCar = GameManager.CarNames.Length - 1;
		else if( CurrentCar == GameManager.CarNames.Length )
			CurrentCar = 0;
		Debug.Log("Updating camera " + CurrentCar);
		StartCoroutine(UpdateCamera());
	}
	
	public void BuyCar()
	{
		if(GameManager.CarLock[CurrentCar] == "1")
		{
			Debug.Log("La voiture est bloquée on achète");
			// Purchases only when the car is locked and its cost does not exceed the player's
			// cash, then refreshes labels and buttons.
			if(GameManager.CarCost[CurrentCar] <= GameManager.PlayersCASH)
			{
				Debug.Log("Le joueur à assez de thune");
				GameManager.buyCar(CurrentCar);
				updateInfos();
			}
			else 
				Debug.Log("Le joueur n'a pas assez de thune");
		}
		else
			Debug.Log("La voiture n'est pas bloqué on vas essayer de jouer avec");
	}
	
	public IEnumerator UpdateCamera()
	{
		// Cars sit 20 units apart along x, so car 3 puts the camera at (60, 9, -12). The
		// one-second wait outlasts the 0.75 s tween.
		TweenParms parms = new TweenParms().Prop("position", new Vector3(CurrentCar * 20,9,-12)).Ease(EaseType.EaseInOutCubic);
		HOTween.To(CameraTransform.transform, .75f, parms);
		yield return new WaitForSeconds(1);
		updateInfos();

	}
	
	public void updateInfos()
	{
		// A locked car shows the lock and shop buttons and hides play; an unlocked one does the
		// reverse.
		if(GameManager.CarLock[CurrentCar] == "1") 
		{
			Lock.gameObject.SetActive(true);
			BtShop.gameObject.SetActive(true);
			BtPlay.gameObject.SetActive(false);
		}
		else
		{
			BtShop.gameObject.SetActive(false);
			BtPlay.gameObject.SetActive(true);
			Lock.gameObject.SetActive(false);
		}
			
		CarName.text 			 = "" + GameManager.CarNames[CurrentCar];
		CarPrice.text 			 = "" + GameManager.CarCostHuman[CurrentCar];
		playerCashTXT.text 		 = GameManager.PlayersCASH + " $";
	}

	public void PlayGame()
	{
		GameManager.SelectedCar = GameManager.CarPrefabName[CurrentCar];
		GameManager.levelToLoad = "SelectScene";
		
		// Goes through the Loading scene, which reads levelToLoad for the real destination.
		Application.LoadLevel("Loading");
	}
	
	
	
	void Start()
	{
		// lastPurchasedCar must be a valid index into the car arrays, because updateInfos below
		// indexes them at once.
		CurrentCar               = GameManager.lastPurchasedCar;
		CarPrice 			 = GameObject.Find("CarPrice").GetComponent(typeof(TextMesh)) as TextMesh;
		CarName 			 = GameObject.Find("CarName").GetComponent(typeof(TextMesh)) as TextMesh;
		Lock 				 = GameObject.Find("Lock");
		
		BtContainer			 = GameObject.Find("BtCont");
		BtShop 				 = GameObject.Find("BtShop");
		BtPlay  			 = GameObject.Find("BtBuy");

		CameraTransform  	 = GameObject.Find("Main Camera").transform;
		
		playerCashTXT    	 = GameObject.Find("PlayerCash").GetComponent(typeof(TextMesh)) as TextMesh;
		BtText           	 = GameObject.Find("PlayTXT").GetComponent (typeof(TextMesh)) as TextMesh;
		BtLeft           	 = GameObject.Find("T_0016_BT_back");
		BtRight 		 	 = GameObject.Find("T_0016_BT_Play");
				
		updateInfos();
	}
	
	void Update()
	{
	}
	
	public void Main () {}}
