/*
 * Turns a sprite into a button that shrinks briefly, plays a shared click sound and sends the
 * string in action as a message to a manager object found by name. A press can come from a touch
 * or mouse release whose raycast hits a collider with this object's name, from an assigned key, or
 * from the horizontal axis passing AxisVal. Click and the rescale and canClickAgain coroutines
 * share hasClicked, which blocks new presses until the message is sent and another half second has
 * passed. Start must run first, as it finds the camera, sound and manager by name.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class BtUi : MonoBehaviour
{
	public string action;
	
	public bool MainCam;
	
	public string ManagerName;
	
	public bool shouldSetTime;
	
	public bool boutonenabled;
	
	public KeyCode buttonname;
	
	/// <summary>
	/// Uniform scale given to the key label made in Start.
	/// </summary>
	public int Btscale = 115;

	public bool ControlByAxis;

	public float AxisVal;

	/// <summary>
	/// Passed as the message argument only when action is showLeaderBoardMulti.
	/// </summary>
	public string param_opt = string.Empty;
	
	private GameObject managerObject;
	
	private AudioSource clickSound;
	
	/// <summary>
	/// Set by Click and cleared by canClickAgain; while true, presses from every source are
	/// ignored.
	/// </summary>
	private bool hasClicked;
	
	private float scaledDown;
	
	private float baseScale;
	
	private Camera cam;
	
	private TPSpriteTexture sprite;
	
	public bool DontReact;

	public virtual void Start()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			boutonenabled = false;
		}
		this.sprite = (TPSpriteTexture)GetComponent(typeof(TPSpriteTexture));
		this.managerObject = GameObject.Find(this.ManagerName);
		if (this.MainCam)
		{
			this.cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		}
		else
		{
			this.cam = (Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
		}
		this.clickSound = (AudioSource)GameObject.Find("SonClick").GetComponent(typeof(AudioSource));
		// baseScale is the resting scale; every press shrinks by a tenth of it and later snaps back
		// to it.
		this.baseScale = transform.localScale.x;
		// For a base scale of 10 this is 1, so a press shows the button at 9 by 9 for a quarter
		// second.
		this.scaledDown = transform.localScale.x / 10f;
		if (Application.platform == RuntimePlatform.Android)
		{
			boutonenabled = false;
		}
		// Key labels are skipped on Android, where boutonenabled is forced off.
		if (boutonenabled)
		{
			string keyName = buttonname.ToString();
			// The label prefab is picked by the last character of the key's name: KeyCode.A gives
			// Bt_A and KeyCode.Alpha1 gives Bt_1.
			string keyLetter = keyName.Substring(keyName.Length - 1);
			GameObject keyLabel = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bt_" + keyLetter, typeof(GameObject)));
			keyLabel.transform.parent = transform;
			keyLabel.transform.position = transform.position;
			// Moves the label down by half the sprite height less 5, so for a height of 40 it sits
			// 15 local units below its start.
			float labelY = keyLabel.transform.localPosition.y - (this.sprite.height / 2f - 5f);
			Vector3 localPosition = keyLabel.transform.localPosition;
			localPosition.y = labelY;
			keyLabel.transform.localPosition = localPosition;
			keyLabel.transform.localScale = new Vector3((float)Btscale, (float)Btscale, (float)Btscale);
		}
	}

	public virtual void Update()
	{
		// Touches
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hitInfo;
					Vector3 screenPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f);
					Ray ray = this.cam.ScreenPointToRay(screenPoint);
					// The touch ray has no length limit, while the mouse ray below stops at 400
					// units.
					if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity))
					{
						// Matching is by name, so any object sharing this object's name also
						// triggers this button.
						if (hitInfo.collider.gameObject.name == this.name)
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
				RaycastHit hitInfo;
				Ray ray = this.cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hitInfo, 400f))
				{
					if (hitInfo.collider.gameObject.name == this.name)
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
		
		if (ControlByAxis)
		{
			// The sign of AxisVal picks the direction: 0.5 fires while the axis is above 0.5, -0.5
			// fires below -0.5, and 0 falls into the else branch and fires on any leftward input.
			// Holding the axis calls Click every frame, but hasClicked limits this to one press
			// per lockout.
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
	/// Ends the click lock half a second after rescale has sent the message.
	/// </summary>
	public virtual IEnumerator canClickAgain()
	{
		yield return new WaitForSeconds(0.5f);
		hasClicked = false;
	}

	/// <summary>
	/// Shrinks the button as Click does and restores the base scale after a quarter second, with no
	/// sound, lock or message.
	/// </summary>
	public virtual IEnumerator pop()
	{
		Vector3 localScale = transform.localScale;
		localScale.x -= this.scaledDown;
		transform.localScale = localScale;
		localScale = transform.localScale;
		localScale.y -= this.scaledDown;
		transform.localScale = localScale;
		yield return new WaitForSeconds(0.25f);
		localScale = transform.localScale;
		localScale.x = this.baseScale;
		transform.localScale = localScale;
		localScale = transform.localScale;
		localScale.y = this.baseScale;
		transform.localScale = localScale;
	}

	public virtual IEnumerator rescale()
	{
		// StartCoroutine runs this body up to its first yield at once, so with shouldSetTime the
		// lock that Click has just taken is released right away.
		if (shouldSetTime)
		{
			hasClicked = false;
		}
		// The quarter-second pause lets the shrunk button show; it counts scaled time, which is
		// why Click can set timeScale first.
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(canClickAgain());
		if (!DontReact)
		{
			Vector3 localScale = transform.localScale;
			localScale.x = this.baseScale;
			transform.localScale = localScale;
			localScale = transform.localScale;
			localScale.y = this.baseScale;
			transform.localScale = localScale;
		}

		// flipcar gets true as its argument, showLeaderBoardMulti gets param_opt, and any other
		// action is sent with no argument.
		if(action == "flipcar")
		{
			managerObject.SendMessage(action, true);
		}else if(action == "showLeaderBoardMulti"){
			managerObject.SendMessage(action, param_opt);
		}else{
			managerObject.SendMessage(action);
		}
	}

	public virtual void Click()
	{
		if (!hasClicked)
		{
			clickSound.Play();
			if (shouldSetTime)
			{
				// WaitForSeconds in rescale counts scaled time, so with timeScale at 0 the message
				// would never be sent; setting it to 1 lets the message go out.
				Time.timeScale = 1f;
			}
			if (!DontReact)
			{
				Vector3 localScale = transform.localScale;
				localScale.x -= this.scaledDown;
				transform.localScale = localScale;
				localScale = transform.localScale;
				localScale.y -= this.scaledDown;
				transform.localScale = localScale;
			}
			hasClicked = true;
			StartCoroutine(rescale());
		}
	}

	public virtual void Main()
	{
	}
}
