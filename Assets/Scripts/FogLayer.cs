using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Sets fog on or off around this camera's render.
/// </summary>
[Serializable]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Rendering/Fog Layer")]
public class FogLayer : MonoBehaviour
{
	public bool fogOrNot;

	private bool previousFog;

	public virtual void OnPreRender()
	{
		// The fog state before this camera's render is put back afterwards, so other cameras keep
		// their own.
		previousFog = RenderSettings.fog;
		RenderSettings.fog = fogOrNot;
	}

	public virtual void OnPostRender()
	{
		RenderSettings.fog = previousFog;
	}

	public virtual void Main()
	{
	}
}
