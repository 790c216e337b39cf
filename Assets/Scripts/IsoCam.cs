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
		var _height = target.position.y + height;
		// The goal is offset +distance on x, -distance on z and +height on y. A target at the
		// origin gives (45, 45, -45).
		var _distance = target.position.x + distance;
		var _distance2 = target.position.z - distance;
		var _currentHeight = transform.position.y;
		var _currentDistance = transform.position.x;
		var _currentDistance2 = transform.position.z;
		// create damping
		_currentHeight = Mathf.Lerp(_currentHeight, _height, heightDamping * Time.deltaTime);
		_currentDistance = Mathf.Lerp(_currentDistance, _distance, distanceDamping * Time.deltaTime);
		_currentDistance2 = Mathf.Lerp(_currentDistance2, _distance2, distanceDamping * Time.deltaTime);
		// move
		var num = _currentHeight;
		var pos = transform.position;
		pos.y = num;
		transform.position = pos;
		var num2 = _currentDistance;
		var pos2 = transform.position;
		pos2.x = num2;
		transform.position = pos2;
		var num3 = _currentDistance2;
		var pos3 = transform.position;
		pos3.z = num3;
		transform.position = pos3;
		// look at target
		this.transform.LookAt(target);
	}
}
