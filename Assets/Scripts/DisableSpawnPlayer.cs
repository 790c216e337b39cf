using UnityEngine;

public class DisableSpawnPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Only the renderer is turned off, so the marker's collider and scripts stay active.
	renderer.enabled = false;
	}
	
}
