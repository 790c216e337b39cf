/*
 * Makes a world-space object act as a button. A ray from the chosen camera, cast under a touch
 * start or a mouse release, must hit a collider whose object has this object's name. Click shrinks
 * the button and starts rescale, which after 0.25 seconds restores the size, sends action to the
 * object named ManagerName (with Param if one is set) and can hide the button. hasClicked ignores
 * further clicks until it is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BtGUi : MonoBehaviour
{
    public string action;
    public bool MainCam;
    public string CameraName;
    public string ManagerName;
    public string Param;
    public bool shouldSetTime;
    public bool hideAfter;
    private GameObject managerObject;
    private AudioSource snd;
    private bool hasClicked;
    private float scaledDown;
    private float baseScale;
    private Camera cam;
    public bool NoAnimated;
    public BtGUi() => this.CameraName = string.Empty;
    public virtual void Start()
    {
        this.managerObject = GameObject.Find(this.ManagerName);
        // The camera is chosen in this order: Main Camera if MainCam is set, else CameraName if it
        // is given, else UiCamera.
        if (this.MainCam)
            this.cam = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera;
        else
            if (this.CameraName != string.Empty)
                this.cam = GameObject.Find(this.CameraName).GetComponent(typeof(Camera)) as Camera;
            else
                this.cam = GameObject.Find("UiCamera").GetComponent(typeof(Camera)) as Camera;
        // Both x and y are later restored to this x value, so a button whose x and y scales differ
        // ends up with equal x and y.
        this.baseScale = this.transform.localScale.x;
        // Example: a base x of 2 gives a step of 0.2, so a click takes x to 1.8 and lowers y by
        // 0.2.
        this.scaledDown = this.transform.localScale.x / 10;
    }
    public virtual void Update()
    {
        RaycastHit hit;
        Vector3 screenPoint;
        Ray newRay;
        RaycastHit hit2;
        Ray newRay2;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read, and only in the frame it begins.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    screenPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                    newRay = this.cam.ScreenPointToRay(screenPoint);
                    // Because the match is by name, a collider on any other object with the same
                    // name also counts.
                    if (Physics.Raycast(newRay, out hit, float.PositiveInfinity) && hit.collider.gameObject.name == this.name)
                        this.Click();
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                newRay2 = this.cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(newRay2, out hit2, float.PositiveInfinity) && hit2.collider.gameObject.name == this.gameObject.name)
                    this.Click();
            }
        }
    }
    public virtual IEnumerator canClickAgain()
    {
        yield return new WaitForSeconds(0.5f);
        this.hasClicked = false;
    }
    /// <summary>
    /// Does the same shrink and restore as a click, but sends no message and leaves hasClicked
    /// alone.
    /// </summary>
    public virtual IEnumerator pop()
    {
        this.transform.localScale = new Vector3(this.transform.localScale.x - this.scaledDown, this.transform.localScale.y, this.transform.localScale.z);
        this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y - this.scaledDown, this.transform.localScale.z);
        yield return new WaitForSeconds(0.25f);
        this.transform.localScale = new Vector3(this.baseScale, this.transform.localScale.y, this.transform.localScale.z);
        this.transform.localScale = new Vector3(this.transform.localScale.x, this.baseScale, this.transform.localScale.z);
    }
    public virtual IEnumerator rescale()
    {
        // With shouldSetTime the lock is lifted at once; otherwise it is lifted 0.5 seconds after
        // the message, which is 0.75 seconds after the click.
        if (this.shouldSetTime)
            this.hasClicked = false;
        yield return new WaitForSeconds(0.25f);
        this.StartCoroutine_Auto(this.canClickAgain());
        if (!this.NoAnimated)
        {
            this.transform.localScale = new Vector3(this.baseScale, this.transform.localScale.y, this.transform.localScale.z);
            this.transform.localScale = new Vector3(this.transform.localScale.x, this.baseScale, this.transform.localScale.z);
        }
        if (this.Param == string.Empty)
            this.managerObject.SendMessage(this.action);
        else
            this.managerObject.SendMessage(this.action, this.Param);
        if (this.hideAfter)
        {
            // With hideAfter, the object is disabled 0.5 seconds after the message is sent, which
            // also stops its Update checks.
            yield return new WaitForSeconds(0.5f);
            this.gameObject.SetActive(false);
        }
    }
    public virtual void Click()
    {
        Debug.Log("Click");
        if (!this.hasClicked)
        {
            // WaitForSeconds runs on scaled time, so setting the scale to 1 first lets rescale
            // finish even if the game was paused at scale 0.
            if (this.shouldSetTime)
                Time.timeScale = 1;
            if (!this.NoAnimated)
            {
                this.transform.localScale = new Vector3(this.transform.localScale.x - this.scaledDown, this.transform.localScale.y, this.transform.localScale.z);
                this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y - this.scaledDown, this.transform.localScale.z);
            }
            this.hasClicked = true;
            this.StartCoroutine_Auto(this.rescale());
        }
    }
    public virtual void Main()
    {
    }
}
