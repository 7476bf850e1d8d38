// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): calls go to the active
// platform, which a service (here the Play Games stand-in) installs. Not Unity itself.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement { }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
