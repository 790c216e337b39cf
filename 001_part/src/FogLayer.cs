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

	public virtual void OnPreRender()
	{
		// The same value is written before and after rendering, so the global fog keeps fogOrNot
		// afterwards.
		RenderSettings.fog = fogOrNot;
	}

	public virtual void OnPostRender()
	{
		RenderSettings.fog = fogOrNot;
	}

	public virtual void Main()
	{
	}
}
