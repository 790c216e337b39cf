using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Scales each GUIText font by the screen width compared with _oldWidth.
/// </summary>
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
		for (int num = 0; num < UnityScript.Lang.Extensions.get_length(this.theText); num++)
		{
			float num2 = (float)Screen.width;
			float num3 = this._oldWidth;
			// Ratio is overwritten here, so the inspector value is ignored. With width 1280,
			// _oldWidth 640 and _fontSize 16, the font becomes 32.
			float num4 = (this.Ratio = num2 / num3);
			float num5 = this._fontSize * this.Ratio;
			// A zero _oldWidth gives an infinite ratio before the int cast.
			this.ScaledSize = (float)num5;
			((GUIText)this.theText[num]).fontSize = (int)this.ScaledSize;
		}
	}

	public virtual void Main()
	{
	}
}
