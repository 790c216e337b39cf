/*
 * Fades in the logo's material, plays a jingle, then asks the object named Fade to go home. Start
 * sets the alpha to zero and, from delay seconds on, fadeLogo raises it in repeated steps. Once
 * the logo is opaque, the repeating stops and loadHome waits another delay before sending the
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FadeToLogo : MonoBehaviour
{
    public float delay;
    public Material shaderLogo;
    public AudioClip djingle;
    private MeshRenderer LogoRenderer;
    public FadeToLogo() => this.delay = 3;
    public virtual IEnumerator Start()
    {
        this.LogoRenderer = this.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        Color startColor = this.LogoRenderer.material.color;
        startColor.a = 0f;
        this.LogoRenderer.material.color = startColor;
        // Each call adds 0.01 to the alpha, so the logo needs 100 calls to become opaque.
        this.InvokeRepeating("fadeLogo", this.delay, 0.01f);
        yield return new WaitForSeconds(this.delay);
        // The jingle plays at the world origin, at the same time as the first fade call.
        AudioSource.PlayClipAtPoint(this.djingle, new Vector3(0f, 0f, 0f));
    }
    public virtual void fadeLogo()
    {
        if (this.LogoRenderer.material.color.a < 1)
        {
            float a = this.LogoRenderer.material.color.a + 0.01f;
            Color renderColor = this.LogoRenderer.material.color;
            renderColor.a = a;
            this.LogoRenderer.material.color = renderColor;
        }
        else
        {
            this.CancelInvoke("fadeLogo");
            this.StartCoroutine_Auto(this.loadHome());
        }
    }
    public virtual IEnumerator loadHome()
    {
        yield return new WaitForSeconds(this.delay);
        Debug.Log("Load Home Page");
        GameObject.Find("Fade").SendMessage("FadeToHome");
    }
    public virtual void Main()
    {
    }
}
