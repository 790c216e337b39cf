using System;   
using UnityEngine;

[Serializable]
public class cam : MonoBehaviour
{
	//Small camera utility. Add to camera to
	//keep a target in view

	//The target to watch
	public Transform target;

	//How high above the target to watch
	public float targetHeight;

	//how far in units we should maintain relative to target
	public float distance;
	public float maxDistance;
	public float minDistance;

	//How fast to track
	public float yawSpeed;
	public float pitchSpeed;
	public float pitchMinLimit;
	public float pitchMaxLimit;
	public float zoomRate;

	private float yaw;
	private float pitch;
	private Transform _transform;

	private Quaternion rotation;
	private Vector3 position;
	
	
	public cam()
	{
		targetHeight = 12f;
		distance = 5f;
		maxDistance = 20f;
		minDistance = 2.5f;
		yawSpeed = 250f;
		pitchSpeed = 120f;
		pitchMinLimit = -20f;
		pitchMaxLimit = 80f;
		zoomRate = 20f;
	}

	public virtual void Start()
	{
		// Caps the frame rate at 200 for the whole application.
		Application.targetFrameRate = 200;
		
		Vector3 eulerAngles = transform.eulerAngles;
		yaw = eulerAngles.y;
		pitch = eulerAngles.x;
		_transform = transform;

		// Always starts at minDistance, overriding any inspector distance.
		distance = minDistance;
	}

	public virtual void LateUpdate()
	{
		// Uses the same Horizontal and Vertical axes as car input. The change is per frame and not
		// scaled by deltaTime.
		yaw += Input.GetAxis("Horizontal") * yawSpeed;
		pitch -= Input.GetAxis("Vertical") * pitchSpeed;

		pitch = ClampAngle(pitch, pitchMinLimit, pitchMaxLimit);

		// Zoom steps scale with the current distance, so they grow as the camera pulls back.
		distance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(distance);
		distance = Mathf.Clamp(distance, minDistance, maxDistance);

		rotation = Quaternion.Euler(pitch, yaw, 0f);
		// With pitch 0 and distance 5, the camera sits 5 units behind the target and targetHeight
		// (12) above it.
		position = target.position - (rotation * Vector3.forward * distance + new Vector3(0f, -targetHeight, 0f));

		_transform.rotation = rotation;
		_transform.position = position;
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Wraps by 360 only once before clamping, e.g. -380 becomes -20.
		if (!(angle >= -360))
		{
			angle += 360;
		}

		if (!(angle <= 360))
		{
			angle -= 360;
		}

		return Mathf.Clamp(angle, min, max);
	}

	public virtual void Main()
	{
	}
}
