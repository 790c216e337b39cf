/*
 * Buy button for the car shown on the podium: a touch or mouse press on its GUITexture dims it and
 * tries to buy that car with the shared cash. The Manager on the Podium object gives the current
 * car and refreshes the display after a purchase.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class BuyBt : MonoBehaviour
{
	public Manager manager;

	public int carCost;

	public virtual void Start()
	{
		this.manager = (Manager)GameObject.Find("Podium").GetComponent(typeof(Manager));
	}

	public virtual void Update()
	{
		// Alpha goes back to full each frame, so the dimmed tint from a press lasts one frame.
		Color tint = guiTexture.color;
		tint.a = 1f;
		guiTexture.color = tint;
		int i = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		for (; i < length; i++)
		{
			if (guiTexture.HitTest(touches[i].position))
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					this.TryToBuy();
					tint = guiTexture.color;
					tint.a = 0.2f;
					guiTexture.color = tint;
				}
			}
		}
		// On Android the mouse check is skipped, so only touches buy there.
		if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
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
		// VoitureActuel counts from 1: car 1 reads CarCost[0], which is 6000.
		this.carCost = GameManager.CarCost[this.manager.VoitureActuel - 1];
		Debug.Log("La voiture coute " + this.carCost);
		// The test is strict, so cash equal to the cost is refused: 6000 cash cannot buy the 6000
		// car.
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
