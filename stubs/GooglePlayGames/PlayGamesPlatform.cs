// Stand-in for the Google Play Games plugin: sign-in always succeeds and leaderboards are kept
// in memory (best score of each board id); showing a leaderboard logs it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in succeeds at once with no account, unlike the plugin, which asks the player
            // and can fail.
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
                instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
                bestScores[board] = score;
            if (DebugLogEnabled)
                Debug.Log("ReportScore " + score + " to " + board);
            callback?.Invoke(true);
        }

        /// <summary>
        /// Only logs the best stored score, where the plugin opens the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            long best;
            if (bestScores.TryGetValue(board, out best))
                Debug.Log("Leaderboard " + board + ": " + best);
            else
                Debug.Log("Leaderboard " + board + ": no scores");
        }
    }
}
