// Stand-in for Google Play Games, a plain sign-in stand-in: a local player signs in, reported
// scores and achievement progress are kept in memory, and its "UI" logs them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        internal static void Reset() => Instance = new PlayGamesPlatform();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        /// <summary>
        /// Sign-in always succeeds at once here, unlike Google Play Games, where it can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("play games: signed in");
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("play games: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!scores.TryGetValue(board, out long best) || score > best)) scores[board] = score;
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated) achievements[achievementID] = progress;
            callback(authenticated);
        }

        /// <summary>
        /// Only logs here; Google Play Games opens its leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI() =>
            Debug.Log("play games: leaderboard " + string.Join(", ", scores.Select(s => s.Key + "=" + s.Value)));

        public void ShowAchievementsUI() =>
            Debug.Log("play games: achievements " + string.Join(", ", achievements.Select(a => a.Key + "=" + a.Value)));
    }
}
