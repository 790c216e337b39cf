/*
 * Sets each listed GUIText's font size from screen width: _fontSize times Screen.width divided by
 * _oldWidth, truncated to an int.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class FontSize : MonoBehaviour
{
	public float _oldWidth;

	public float _fontSize = 16f;

	public float Ratio = 20f;

	public GUIText[] theText;

	private float ScaledSize;

	public virtual void Start()
	{
		for (int i = 0; i < this.theText.Length; i++)
		{
			// Example: _oldWidth 480 on a 960-wide screen gives Ratio 2 and font size 32; whatever
			// Ratio held before is replaced.
			this.Ratio = (float)Screen.width / this._oldWidth;
			this.ScaledSize = this._fontSize * this.Ratio;
			this.theText[i].fontSize = (int)this.ScaledSize;
		}
	}

	public virtual void Main()
	{
	}
}
