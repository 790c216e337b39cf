using UnityEngine;

[System.Serializable]
public class IsoCam : MonoBehaviour
{
	public Transform target;
	public float distance = 45;
	public float height = 45;
	public float distanceDamping = 3;
	public float heightDamping = 1;

	/// <summary>
	/// Requires an object named "Car" when the camera wakes.
	/// </summary>
	public virtual void Awake () => target = GameObject.Find("Car").transform;

	// execute after physics is calculated and after animations are done
	public virtual void LateUpdate ()
	{
		// not set, so yeah, it's doing nothing :)
		if (!target)
		{
			return;
		}
		// calculate the new positions
		var wantedHeight = target.position.y + height;
		// The goal is offset +distance on x, -distance on z and +height on y. A target at the
		// origin gives (45, 45, -45).
		var wantedX = target.position.x + distance;
		var wantedZ = target.position.z - distance;
		var currentHeight = transform.position.y;
		var currentX = transform.position.x;
		var currentZ = transform.position.z;
		// create damping
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		currentX = Mathf.Lerp(currentX, wantedX, distanceDamping * Time.deltaTime);
		currentZ = Mathf.Lerp(currentZ, wantedZ, distanceDamping * Time.deltaTime);
		// move
		var pos = transform.position;
		pos.y = currentHeight;
		transform.position = pos;
		var pos2 = transform.position;
		pos2.x = currentX;
		transform.position = pos2;
		var pos3 = transform.position;
		pos3.z = currentZ;
		transform.position = pos3;
		// look at target
		this.transform.LookAt(target);
	}
}
