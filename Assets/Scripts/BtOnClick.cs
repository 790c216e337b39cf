/*
 * Shrinks the object by a tenth of its starting scale for a quarter second on each click, then
 * restores it.
 */
using UnityEngine;
using System.Collections;

public class BtOnClick : MonoBehaviour {

	Vector3 scaleDown ;

	// Use this for initialization
	void Start () {
		scaleDown = transform.localScale / 10;
	}

	
	IEnumerator ReScale()
	{
		transform.localScale -= scaleDown;
		yield return new WaitForSeconds(0.25f);
		transform.localScale += scaleDown;
		
	}	
	
	public void Click (){
		StartCoroutine("ReScale");
	}
}
