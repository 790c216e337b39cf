/*
 * Buy button for one track: its cost is read once from the shared TrackCost table. A touch or
 * mouse press dims the button and buys the track when cash allows, then the linked TrackLockAndBuy
 * redraws its locks.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class BuyLevelBT : MonoBehaviour
{
	public int levelToBuy;
	
	public int levelCost;
	
	public TrackLockAndBuy trackToBuy;
	
	public bool clicked;

	public virtual void Start()
	{
		// levelToBuy is a 0-based index into TrackCost, so 1 costs 10000.
		this.levelCost = GameManager.TrackCost[this.levelToBuy];
	}

	public virtual void Update()
	{
		Color tint = guiTexture.color;
		tint.a = 1f;
		guiTexture.color = tint;
		int i = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; i < length; i++)
		{
			Touch touch = touches[i];
			if (guiTexture.HitTest(touch.position))
			{
				// While clicked is true, a hit returns from Update before the mouse check, so no
				// purchase starts from either input.
				if (this.clicked)
				{
					return;
				}
				if (touch.phase == TouchPhase.Began)
				{
					this.TryToBuy();
					tint = guiTexture.color;
					tint.a = 0.2f;
					guiTexture.color = tint;
				}
			}
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
				if (this.clicked)
				{
					return;
				}
				tint = guiTexture.color;
				tint.a = 0.2f;
				guiTexture.color = tint;
				this.TryToBuy();
				Debug.Log("Buy Clicked");
			}
		}
	}

	public virtual void TryToBuy()
	{
		// buyLevel makes no check of its own, so this strict comparison is what stands between the
		// press and the cash being taken.
		if (this.levelCost < GameManager.PlayersCASH)
		{
			Debug.Log("Le joueur peut acheter le circuit");
			GameManager.buyLevel(this.levelToBuy);
			this.trackToBuy.showLocks();
		}
		else
		{
			Debug.Log("Le joueur ne peut acheter la voiture");
		}
	}

	public virtual void Main()
	{
	}
}
