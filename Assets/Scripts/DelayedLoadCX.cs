using UnityEngine;
using System.Collections;

public class DelayedLoadCX : MonoBehaviour
{

    private string levelToLoad;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(WaitNLoad());
    }

    IEnumerator WaitNLoad()
    {
        // Reads the static GameManager.levelToLoad, not the private field above, so that value
        // must be set before this scene starts.
        AsyncOperation async = Application.LoadLevelAsync(GameManager.levelToLoad);
        yield return async;

        AutoFade.LoadLevel(GameManager.levelToLoad, 2f, 1, Color.black);
    }


}
