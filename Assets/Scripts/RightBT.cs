/*
 * Dims its GUITexture to alpha 0.2 and sets right to 0 every frame, then raises alpha to 0.75 and
 * sets right to 1 if any current touch hits the texture. As a result, right only ever reflects the
 * present frame.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class RightBT : MonoBehaviour
{
 public int right;

 public virtual void Update()
 {
	right = 0;
	float reduceAlpha = 0.2f;
	Color tc = guiTexture.color;
	tc.a = reduceAlpha;
	guiTexture.color = tc;
	foreach(UnityEngine.Touch touch in Input.touches)
	{	
		if(guiTexture.HitTest(touch.position))
		{
		
			float increase = 0.75f;
			Color c = guiTexture.color;
			c.a = increase;
			guiTexture.color = c;
			right = 1;
		}
	}
	
 }

 public virtual void Main()
 {
	return ; 
 }

}
