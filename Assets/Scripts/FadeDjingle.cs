/*
 * Fades to black over 1.5 seconds, then loads the Home level.
 */
using UnityEngine;

public class FadeDjingle : MonoBehaviour
{

    void FadeToHome()
    {
        AutoFade.LoadLevel("Home", 1.5f, 1, Color.black);
    }
}
