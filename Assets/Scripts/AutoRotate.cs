/*
 * Spins its object about its local up axis at speed degrees per second, at the same rate whatever
 * the frame rate.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AutoRotate : MonoBehaviour
{
	public float speed = 6f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * (Time.deltaTime * this.speed));
	}

	public virtual void Main()
	{
	}
}
