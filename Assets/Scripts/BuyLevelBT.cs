using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Button that buys track levelToBuy, which indexes from 0 into TrackCost and TrackLock.
/// </summary>
[Serializable]
public class BuyLevelBT : MonoBehaviour
{
	public int levelToBuy;
	
	public int levelCost;
	
	public TrackLockAndBuy trackToBuy;
	
	public bool clicked;

	public virtual void Start()
	{
		// The cost is read once in Start, so changes to TrackCost afterwards are not seen.
		this.levelCost = (int)GameManager.TrackCost[this.levelToBuy];
	}

	public virtual void Update()
	{
		float a = 1f;
		Color tint = ((Component)this).guiTexture.color;
		float num = (tint.a = a);
		Color color = (((Component)this).guiTexture.color = tint);
		int num2 = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; num2 < length; num2++)
		{
			Touch touch2 = touches[num2];
			if (((GUIElement)((Component)this).guiTexture).HitTest((Vector3)touch2.position))
			{
				// Once clicked is set, a touch or click on the button leaves Update right away.
				if (this.clicked)
				{
					return;
				}
				if (touch2.phase == TouchPhase.Began)
				{
					this.TryToBuy();
					float a2 = (float)0.2f;
					Color tint2 = ((Component)this).guiTexture.color;
					float num3 = (tint2.a = a2);
					Color color2 = (((Component)this).guiTexture.color = tint2);
				}
			}
		}
		// On Android the mouse path is skipped, so a tap cannot buy twice through emulated mouse
		// input.
		if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			if (((GUIElement)((Component)this).guiTexture).HitTest(Input.mousePosition))
			{
				if (this.clicked)
				{
					return;
				}
				float a3 = (float)0.2f;
				Color tint3 = ((Component)this).guiTexture.color;
				float num4 = (tint3.a = a3);
				Color color3 = (((Component)this).guiTexture.color = tint3);
				this.TryToBuy();
				Debug.Log("Buy Clicked");
			}
		}
	}

	public virtual void TryToBuy()
	{
		// Cash must be strictly greater than the cost.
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
