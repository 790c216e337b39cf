using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a level behind a fade: the screen fades to a colour, the level loads, then the screen
/// fades back. The fader outlives the load and removes itself at the end.
/// </summary>
public class AutoFade : MonoBehaviour
{
    public Color color;

    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        GameObject fader = new GameObject("AutoFade");
        DontDestroyOnLoad(fader);
        AutoFade fade = fader.AddComponent<AutoFade>();
        fade.color = color;
        fade.color.a = 0;
        fade.StartCoroutine(fade.Fade(level, fadeOutTime, fadeInTime));
    }

    IEnumerator Fade(string level, float fadeOutTime, float fadeInTime)
    {
        for (float t = 0; t < fadeOutTime; t += Time.deltaTime)
        {
            color.a = t / fadeOutTime;
            yield return null;
        }
        color.a = 1;
        Application.LoadLevel(level);
        // The load happens at the end of this frame.
        yield return null;
        for (float t = 0; t < fadeInTime; t += Time.deltaTime)
        {
            color.a = 1 - t / fadeInTime;
            yield return null;
        }
        Destroy(gameObject);
    }
}
