// Stand-in for the Facebook SDK (6.x style FB class). A plain local stand-in (no network):
// init and login succeed locally; API only logs what would be posted.
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isGameShown);
    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    internal FBResult(string text) { Text = text; }

    public string Error { get; private set; }
    public string Text { get; private set; }
    public Texture2D Texture { get; private set; }
}

public static class FB
{
    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity)
    {
        IsInitialized = true;
        Debug.Log("FB: initialized locally");
        if (onInitComplete != null) onInitComplete();
    }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        IsLoggedIn = true;
        Debug.Log("FB: logged in locally (" + scope + ")");
        // Always reports success with an empty result and never shows a login dialog, unlike the
        // SDK.
        if (callback != null) callback(new FBResult(""));
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm form)
    {
        Debug.Log("FB: would " + method + " " + query + (form == null ? "" : ": " + string.Join(", ", form.fields)));
        if (callback != null) callback(new FBResult(""));
    }
}
