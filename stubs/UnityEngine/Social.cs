// Stand-in for UnityEngine's Social and UnityEngine.SocialPlatforms (engine replacement; Unity is
// not available here). A plain local stand-in: sign-in succeeds locally, scores are only recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in locally");
                if (callback != null) callback(true);
            }
        }

        class LocalPlatform : ISocialPlatform { }

        static ILocalUser user = new LocalUser();

        // Every score reported, for tests to read.
        public static readonly List<(long score, string board)> ReportedScores = new List<(long, string)>();

        public static ILocalUser localUser { get { return user; } }
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        // A fresh world (Host.Reset) starts signed out, with no platform activated and no scores.
        internal static void Reset()
        {
            user = new LocalUser();
            Active = new LocalPlatform();
            ReportedScores.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            ReportedScores.Add((score, board));
            Debug.Log("Social: score " + score + " reported to " + board);
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform { }
}
