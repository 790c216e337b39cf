/*
 * Keeps its object at the position of the object named Car each frame and copies one component of
 * the car's rotation.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CarFollower : MonoBehaviour
{
	public GameObject target;

	public virtual void Start()
	{
		// The Car object must exist when Start runs, since it is looked up only this once.
		this.target = GameObject.Find("Car");
	}

	public virtual void Update()
	{
		transform.position = this.target.transform.position;
		// This is the raw x component of the rotation quaternion, not an angle in degrees; the y,
		// z and w of this object's rotation stay as they were.
		float targetRotationX = this.target.transform.rotation.x;
		Quaternion rotation = transform.rotation;
		rotation.x = targetRotationX;
		transform.rotation = rotation;
	}

	public virtual void Main()
	{
	}
}
