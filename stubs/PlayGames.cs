// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform), a sign-in service that can't be had here:
// Activate makes it Unity's active Social platform; the local player signs in; there are no achievements;
// ReportScore keeps the best score per leaderboard and ShowLeaderboardUI prints the boards. Not Google's plugin.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;
        private Dictionary<string, long> boards = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
                instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Signed in to Play Games as the local player");
            callback?.Invoke(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out long best) || score > best)
                boards[board] = score;
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (var board in boards)
                Console.WriteLine("  " + board.Key + ": best " + board.Value);
        }
    }
}
