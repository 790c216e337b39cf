// Stand-in for GooglePlayGames' PlayGamesPlatform. A plain local stand-in (no network, no Google
// services): Activate makes it Social.Active; the leaderboard UI is only logged.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform p = Social.Active as PlayGamesPlatform;
            if (p == null) Social.Active = p = new PlayGamesPlatform();
            return p;
        }

        public void ShowLeaderboardUI() { Debug.Log("PlayGames: leaderboard UI shown"); }

        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("PlayGames: leaderboard UI shown: " + leaderboardId); }
    }
}
