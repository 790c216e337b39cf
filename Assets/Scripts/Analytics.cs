using UnityEngine;

/// <summary>
/// Analytics hook of the race scene; LevelManager only keeps a field of this type.
/// </summary>
public class Analytics : MonoBehaviour {
}
