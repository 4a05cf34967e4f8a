// Stand-in for the Unity engine's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms):
// the sign-in service. Sign-in succeeds unless a test refuses it; the best score of each board is kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !refuseSignIn;
                Engine.Say(authenticated ? "signed in" : "sign-in failed");
                callback(authenticated);
            }
        }

        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        /// <summary>Only a test sets this, to make sign-in fail.</summary>
        public static bool refuseSignIn;

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok && (!best.TryGetValue(board, out long old) || score > old))
            {
                best[board] = score;
            }
            Engine.Say(ok ? "score " + score + " sent to " + board : "score not sent: not signed in");
            callback(ok);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Say("leaderboard shown");
            foreach (KeyValuePair<string, long> board in best)
            {
                Engine.Say("leaderboard " + board.Key + ": best " + board.Value);
            }
        }

        internal static void Reset()
        {
            user = new LocalUser();
            best.Clear();
            refuseSignIn = false;
        }
    }
}
