/*
 * Fits a GUITexture laid out for a 480x320 screen to the current screen once, in Start. An object
 * named "Background" is stretched to the full screen and centred on its origin; any other object
 * is scaled from its original inset.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ResizeGUI : MonoBehaviour
{
 /**
 * Image size define in the pixel inset. We initialized with this
 * value, then we'll update this variable.
 */
 public int imageWidth; 
 public int imageHeight; 
 public int imageX; 
 public int imageY; 
 
 public virtual void Start()
 {
	// A zero scale makes the GUITexture's size come from its pixel inset alone.
	transform.localScale = new Vector4(0,0,0,0) ;
	imageWidth = (int)guiTexture.pixelInset.width; 
	imageHeight = (int)guiTexture.pixelInset.height; 
	imageX = (int)guiTexture.pixelInset.x; 
	imageY = (int)guiTexture.pixelInset.y; 

	if ((this.name == "Background"))
	{
		Rect inset = this.guiTexture.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.x = -Screen.width / 2;
		inset.y = -Screen.height / 2;
		this.guiTexture.pixelInset = inset;
	}
	else
	{
		Rect inset = this.guiTexture.pixelInset;
		// The width scales with screen width and the height keeps the image's aspect. For example,
		// a 96x48 inset on a 960-wide screen becomes 192 wide and 96 tall.
		inset.width = Screen.width * imageWidth / 480;
		inset.height = inset.width * imageHeight / imageWidth;
		// X scales by the width ratio and y by the height ratio, so on 960x640 an inset at (40,20)
		// moves to (80,40).
		inset.x = Screen.width * imageX / 480;
		inset.y = Screen.height * imageY / 320;
		this.guiTexture.pixelInset = inset;
	}
 }

 public virtual void Main()
 {
	return ; 
 }
 
}
