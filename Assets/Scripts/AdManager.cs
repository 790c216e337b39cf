using UnityEngine;

/// <summary>
/// Receives LevelManager's "ShowFullScreenAd" when a race is left: counts the game and, once every
/// GameManager.frequencePub games (none while no distant config has set it), shows the services'
/// full-screen ad.
/// </summary>
public class AdManager : MonoBehaviour {
    public void ShowFullScreenAd () {
        GameManager.NombreDePartie++;
        if (GameManager.frequencePub > 0 && GameManager.NombreDePartie % GameManager.frequencePub == 0)
            GameServicesLib.instance.LoadAndShowBanner();
    }
}
