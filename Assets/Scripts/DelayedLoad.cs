/*
 * Holds a scene name in levelToLoad; its Awake and Start are empty, so on its own it loads
 * nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DelayedLoad : MonoBehaviour
{
	public string levelToLoad;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
