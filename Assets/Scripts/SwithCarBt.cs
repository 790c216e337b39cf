using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

[System.Serializable]
public class SwithCarBt : MonoBehaviour
{
	public Transform podium;
	public float goPos;
	public bool canSwitch = true;
	public GameObject Menu;
	public float cpos = 1;
	public GUITexture leftBT;
	public GUITexture rightBT;
	public Manager theManager;
	private int distanceBetween = 20;

	public virtual void Start () => affichageselectifbt();

	public virtual void affichageselectifbt ()
	{
		// Hides the arrow at either end of the list, so the index cannot be stepped below 1 or
		// above MaxVoiture from the buttons.
		if ((theManager.VoitureActuel == 1))
		{
			leftBT.gameObject.SetActive(false);
		}
		else
		{
			leftBT.gameObject.SetActive(true);
		}
		if ((theManager.VoitureActuel == theManager.MaxVoiture))
		{
			rightBT.gameObject.SetActive(false);
		}
		else
		{
			rightBT.gameObject.SetActive(true);
		}
	}

	public virtual void switchToSelectable ()
	{
		canSwitch = true;
		affichageselectifbt();
		Menu.gameObject.SetActive(true);
		theManager.showcurrentcarsfiche();
	}

	public virtual void rotateTo (float offset)
	{
		// canSwitch stays false until OnComplete calls switchToSelectable. Presses during the 0.25
		// s delay and the 0.75 s tween are ignored, and Update leaves the index as it is.
		if (((canSwitch)))
		{
			theManager.hidecurrentcarsfiche();
			Menu.gameObject.SetActive(false);
			canSwitch = false;
			// The destination is relative to the current x. Left moves the podium +20 and Right
			// moves it -20.
			goPos = podium.transform.position.x + offset;
			var parms = new TweenParms();
			parms.OnComplete(new TweenDelegate.TweenCallback(switchToSelectable));
			parms.Prop("position", new Vector3(goPos, 0f, 0f));
			parms.Ease(Holoville.HOTween.EaseType.EaseInOutCubic);
			parms.Delay(0.25f);
			HOTween.To(podium.transform, 0.75f, parms);
		}
	}

	public virtual void Update ()
	{
		// Fade Effect Doesn't hit alpha 0 :()
		var col = this.guiTexture.color;
		col.a = 1f;
		guiTexture.color = col;
		var i = 0;
		var touches = Input.touches;
		for (int touchCount = touches.Length; i < touchCount; i++)
		{
			// Only a touch that begins steps the car, so a held touch is not seen again.
			if (this.guiTexture.HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)
			{
				var tint = guiTexture.color;
				tint.a = 0.35f;
				guiTexture.color = tint;
				var buttonName = this.name;
				// The index moves only when rotateTo takes the press, so it stays with the podium.
				if ((buttonName == "Left") && canSwitch)
				{
					theManager.VoitureActuel = theManager.VoitureActuel - 1;
					rotateTo((float)(distanceBetween));
				}
				else
				{
					if ((buttonName == "Right") && canSwitch)
					{
						theManager.VoitureActuel = theManager.VoitureActuel + 1;
						rotateTo((float)(-distanceBetween));
					}
				}
			}
		}
		// With the mouse, the action fires on button release.
		if ((Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition)))
		{
			var tint = base.guiTexture.color;
			tint.a = 0.35f;
			base.guiTexture.color = tint;
			var buttonName = this.name;
			if ((buttonName == "Left") && canSwitch)
			{
				theManager.VoitureActuel = theManager.VoitureActuel - 1;
				rotateTo((float)(distanceBetween));
			}
			else
			{
				if ((buttonName == "Right") && canSwitch)
				{
					theManager.VoitureActuel = theManager.VoitureActuel + 1;
					rotateTo((float)(-distanceBetween));
				}
			}
		}
	}
}
