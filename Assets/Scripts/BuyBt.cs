using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Button that buys the car currently shown on the podium.
/// </summary>
[Serializable]
public class BuyBt : MonoBehaviour
{
	public Manager manager;

	public int carCost;

	public virtual void Start()
	{
		this.manager = (Manager)((Manager)GameObject.Find("Podium").GetComponent(typeof(Manager)));
	}

	public virtual void Update()
	{
		float num = 1f;
		// Alpha goes back to full every frame, so the dimmed look set on a press lasts only that
		// frame.
		Color tint = ((Component)this).guiTexture.color;
		float num2 = (tint.a = num);
		Color color = (((Component)this).guiTexture.color = tint);
		int num3 = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; num3 < length; num3++)
		{
			if (((GUIElement)((Component)this).guiTexture).HitTest((Vector3)touches[num3].position))
			{
				if (touches[num3].phase == TouchPhase.Began)
				{
					this.TryToBuy();
					float a = (float)0.2f;
					Color tint2 = ((Component)this).guiTexture.color;
					float num4 = (tint2.a = a);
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
				float a2 = (float)0.2f;
				Color tint3 = ((Component)this).guiTexture.color;
				float num5 = (tint3.a = a2);
				Color color3 = (((Component)this).guiTexture.color = tint3);
				this.TryToBuy();
				Debug.Log("Buy Clicked");
			}
		}
	}

	public virtual void TryToBuy()
	{
		// VoitureActuel counts from 1, while the cost and lock arrays count from 0.
		this.carCost = (int)GameManager.CarCost[this.manager.VoitureActuel - 1];
		Debug.Log(RuntimeServices.op_Addition("La voiture coute ", this.carCost));
		// The comparison is strict, so cash equal to the price is not enough.
		if (this.carCost < GameManager.PlayersCASH)
		{
			Debug.Log("Le joueur peut acheter la voiture");
			GameManager.buyCar(this.manager.VoitureActuel - 1);
			this.manager.updateAffichage();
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
