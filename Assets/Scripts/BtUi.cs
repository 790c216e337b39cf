using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Screen button that fires a message named by action on the object named ManagerName, from a
/// touch, a mouse release, a key or a horizontal axis.
/// </summary>
[Serializable]
public class BtUi : MonoBehaviour
{
	public string action;
	
	public bool MainCam;
	
	public string ManagerName;
	
	public bool shouldSetTime;
	
	public bool boutonenabled;
	
	public KeyCode buttonname;
	
	public int Btscale = 115;

	public bool ControlByAxis;

	public float AxisVal;

	public string param_opt = string.Empty;
	
	private GameObject Manager;
	
	private AudioSource snd;
	
	private bool hasClicked;
	
	private float scaledDown;
	
	private float baseSale;
	
	private Camera cam;
	
	private TPSpriteTexture Sp;
	
	public bool DontReact;

	public virtual void Start()
	{
		// Key hints are off on Android, so the key label is never built there.
		if (Application.platform == RuntimePlatform.Android)
		{
			boutonenabled = false;
		}
		this.Sp = (TPSpriteTexture)GetComponent(typeof(TPSpriteTexture));
		this.Manager = (GameObject)GameObject.Find(this.ManagerName);
		if (this.MainCam)
		{
			this.cam = (Camera)((Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera)));
		}
		else
		{
			this.cam = (Camera)((Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera)));
		}
		this.snd = (AudioSource)((AudioSource)GameObject.Find("SonClick").GetComponent(typeof(AudioSource)));
		// baseSale is the resting scale; every press shrinks by a tenth of it and later snaps back
		// to it.
		this.baseSale = (float)((Component)this).transform.localScale.x;
		this.scaledDown = (float)((Component)this).transform.localScale.x / 10f;
		if (Application.platform == RuntimePlatform.Android)
		{
			boutonenabled = false;
		}
		if (boutonenabled)
		{
			string text = buttonname.ToString();
			// The label prefab is picked by the last character of the key name, so a KeyCode named
			// A loads "Bt_A".
			string text2 = text.Substring(text.Length - 1);
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("Bt_", text2), typeof(GameObject)));
			gameObject.transform.parent = ((Component)this).transform;
			gameObject.transform.position = ((Component)this).transform.position;
			// Moves the label down to near the bottom edge of the sprite, 5 units inside it; with
			// height 40 it sits 15 below the centre.
			float num = gameObject.transform.localPosition.y - (this.Sp.height / 2f - 5f);
			Vector3 localPosition = gameObject.transform.localPosition;
			localPosition.y = num;
			gameObject.transform.localPosition = localPosition;
			// The label is scaled by Btscale on all three axes, independent of the parent scale.
			gameObject.transform.localScale = new Vector3((float)Btscale, (float)Btscale, (float)Btscale);
		}
	}

	public virtual void Update()
	{
		// Touches
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				// Only the first touch and only its Began phase are tested, so a second finger
				// never presses a button.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hitInfo = default(RaycastHit);
					float x = Input.GetTouch(0).position.x;
					Touch touch = Input.GetTouch(0);
					float y = touch.position.y;
					float z = (float)0;
					Vector3 vector = new Vector3(x, y, z);
					Ray ray = this.cam.ScreenPointToRay(vector);
					if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity))
					{
						// The hit is matched by object name, so two buttons with the same name
						// both fire on one tap.
						if (((UnityEngine.Object)((Component)hitInfo.collider).gameObject).name == ((UnityEngine.Object)this).name)
						{
							this.Click();
						}
					}
				}
			}
		}
		else
		{
			//Mouse
			if (Input.GetMouseButtonUp(0))
			{
				RaycastHit hitInfo2 = default(RaycastHit);
				Ray ray2 = this.cam.ScreenPointToRay(Input.mousePosition);
				// The mouse ray stops at 400 units while the touch ray is unbounded; buttons
				// farther than that ignore the mouse.
				if (Physics.Raycast(ray2, out hitInfo2, 400f))
				{
					if (((UnityEngine.Object)((Component)hitInfo2.collider).gameObject).name == ((UnityEngine.Object)this).name)
					{
						this.Click();
					}
				}
			}
		}
		
		//Bouton (affiche la touche sur le bouton)
		if (boutonenabled)
		{
			if (Input.GetKeyUp(buttonname))
			{
				Click();
			}
		}
		
		// Fires every frame while the axis is past AxisVal; hasClicked then limits it to one click
		// per cycle.
		if (ControlByAxis)
		{
			if (AxisVal > 0){
				if (Input.GetAxis("Horizontal") > AxisVal){
					Click();
				}
			}else{
				if (Input.GetAxis("Horizontal") < AxisVal){
					Click();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Reopens the button half a second after it is called, which blocks repeat clicks.
	/// </summary>
	public virtual IEnumerator canClickAgain()
	{
		yield return new WaitForSeconds(0.5f);
		hasClicked = false;
	}

	public virtual IEnumerator pop()
	{
		// Shrinks x and y by scaledDown, waits a quarter second, then restores the resting scale.
		float _temp0 = (float)((Component)this).transform.localScale.x - this.scaledDown;
		Vector3 localScale = ((Component)this).transform.localScale;
		float _temp1 = (localScale.x = _temp0);
		Vector3 vector = (((Component)this).transform.localScale = localScale);
		float _temp2 = (float)((Component)this).transform.localScale.y - this.scaledDown;
		Vector3 localScale2 = ((Component)this).transform.localScale;
		float _temp3 = (localScale2.y = _temp2);
		Vector3 vector2 = (((Component)this).transform.localScale = localScale2);
		yield return new WaitForSeconds(0.25f);
		float _temp4 = (float)this.baseSale;
		Vector3 localScale3 = ((Component)this).transform.localScale;
		float _temp5 = (localScale3.x = _temp4);
		Vector3 vector3 = (((Component)this).transform.localScale = localScale3);
		float _temp6 = (float)this.baseSale;
		Vector3 localScale4 = ((Component)this).transform.localScale;
		float _temp7 = (localScale4.y = _temp6);
		Vector3 vector4 = (((Component)this).transform.localScale = localScale4);
	}

	public virtual IEnumerator rescale()
	{
		// When shouldSetTime is set the lock clears at once, and canClickAgain clears it again
		// later.
		if (shouldSetTime)
		{
			hasClicked = false;
		}
		// WaitForSeconds counts scaled time, so with timeScale at zero this wait would never end;
		// Click sets timeScale to 1 first when shouldSetTime is on.
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(canClickAgain());
		if (!DontReact)
		{
			float _temp8 = (float)this.baseSale;
			Vector3 localScale = ((Component)this).transform.localScale;
			float _temp9 = (localScale.x = _temp8);
			Vector3 vector = (((Component)this).transform.localScale = localScale);
			float _temp10 = (float)this.baseSale;
			Vector3 localScale2 = ((Component)this).transform.localScale;
			float _temp11 = (localScale2.y = _temp10);
			Vector3 vector2 = (((Component)this).transform.localScale = localScale2);
		}

		// flipcar receives true and showLeaderBoardMulti receives param_opt; every other action is
		// sent with no argument.
		if(action == "flipcar")
		{
			Manager.SendMessage(action, true);
		}else if(action == "showLeaderBoardMulti"){
			Manager.SendMessage(action, param_opt);
		}else{
			Manager.SendMessage(action);
		}
	}

	public virtual void Click()
	{
		// Presses are ignored while hasClicked is set, which keeps one press from firing the
		// action twice.
		if (!hasClicked)
		{
			snd.Play();
			if (shouldSetTime)
			{
				// Restores normal time so that the rescale coroutine's wait can complete.
				Time.timeScale = (float)1;
			}
			if (!DontReact)
			{
				float _temp12 = (float)((Component)this).transform.localScale.x - this.scaledDown;
				Vector3 localScale = ((Component)this).transform.localScale;
				float _temp13 = (localScale.x = _temp12);
				Vector3 vector = (((Component)this).transform.localScale = localScale);
				float _temp14 = (float)((Component)this).transform.localScale.y - this.scaledDown;
				Vector3 localScale2 = ((Component)this).transform.localScale;
				float _temp15 = (localScale2.y = _temp14);
				Vector3 vector2 = (((Component)this).transform.localScale = localScale2);
			}
			hasClicked = true;
			StartCoroutine(rescale());
		}
	}

	public virtual void Main()
	{
	}
}
