/*
 * Slides each element in from x = -94 back to its scene position over dureeVoiture seconds.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class introAnim : MonoBehaviour
{
	public Transform[] elements;
	public float baseDelay = 0.25f;
	public float dureeVoiture = 3;

	public virtual void Start ()
	{
		for (int i = 0; i < elements.Length; i++)
		{
			elements[i].gameObject.SetActive(false);
			tweenSomeBody(elements[i], elements[i].position, i);
			// The destination was captured before this move, so the tween brings the element back.
			var pos = elements[i].position;
			pos.x = -94;
			elements[i].position = pos;
		}
	}

	public virtual void tweenSomeBody (Transform ob, Vector3 dest, int num)
	{
		// Each call quarters baseDelay, so from 0.25 the delays are 2.0625, then 2.015625.
		this.baseDelay *= 0.25f;
		ob.gameObject.SetActive(true);
		var parms = new TweenParms();
		parms.Prop("position", dest);
		parms.Ease(Holoville.HOTween.EaseType.EaseOutSine);
		parms.Delay(baseDelay + 2);
		HOTween.To(ob.transform, dureeVoiture, parms);
	}
}
