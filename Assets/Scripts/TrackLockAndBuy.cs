/*
 * Shows the player's cash and, per track, either hides the lock, buy and cost widgets and unlocks
 * its SelectLevel button, or fills in the cost and keeps it locked.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TrackLockAndBuy : MonoBehaviour
{
	public GameObject[] raceBT;
	public GUITexture[] raceLock;
	public GUITexture[] raceBuy;
	public GUIText[] raceCost;
	public GUIText PlayerCASHGUIText;

	public virtual void Start () => showLocks();

	public virtual void showLocks ()
	{
		PlayerCASHGUIText.text = (("Your cash :" + GameManager.PlayersCASH) + " $");
		SelectLevel bt = null;
		// The loop runs over GameManager.TrackLock, so each array here needs at least that many
		// entries.
		for (int i = 0; i < GameManager.TrackLock.Length; i++)
		{
			bt = raceBT[i].GetComponent("SelectLevel") as SelectLevel;
			if ((GameManager.TrackLock[i] == "0"))
			{
				raceLock[i].gameObject.SetActive(false);
				raceBuy[i].gameObject.SetActive(false);
				raceCost[i].gameObject.SetActive(false);
				bt.isUnlocked = true;
			}
			else
			{
				raceCost[i].text = GameManager.TrackCostHuman[i].ToString();
				bt.isUnlocked = false;
			}
		}
	}

	public virtual void Update ()
	{
	}
}
