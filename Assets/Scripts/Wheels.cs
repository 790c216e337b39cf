/*
 * Serializable per-wheel data: the wheel's collider and model transform, its drive, steer and rear
 * roles, and runtime flags.
 */
using UnityEngine;
	
[System.Serializable]
public class Wheels 
{
	public WheelCollider collider;
	public Transform wheelPref;
	public bool driveWheel=false;
	public bool steerWheel=false;	
	public bool rearWheel=false;
	public int lastSkidmark=-1;
	public bool isSkiding=false;
	public float rotationValue=0.0f;
	public bool isGrounded = false;
}
