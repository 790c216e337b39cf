using UnityEngine;

/// <summary>
/// Logo animation that is started on demand rather than on load.
/// </summary>
public class LogoAnim : MonoBehaviour
{
    public void DelayedStart()
    {
        gameObject.SetActive(true);
    }
}
