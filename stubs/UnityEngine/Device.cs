// Stand-in for the phone side of the Unity engine (not Unity's or the SDK's code): the Java bridge,
// answered as the device would, and the social platform with a local user who is not signed in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        readonly Dictionary<string, string> map;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (className == "java.util.HashMap") map = new Dictionary<string, string>();
            Device.Print(className, "new", args);
        }
        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

        public void Call(string methodName, params object[] args) { Device.Call(className, methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            if (map != null && methodName == "put")
            {
                Device.Print(className, methodName, args);
                map.TryGetValue((string)args[0], out var previous);
                map[(string)args[0]] = (string)args[1];
                return (T)(object)previous;
            }
            var answer = Device.Call(className, methodName, args);
            return answer == null ? default(T) : (T)answer;
        }
        public T GetStatic<T>(string fieldName)
        {
            Device.Print(className, fieldName, new object[0]);
            return (T)(object)new AndroidJavaObject(className + "." + fieldName, true);
        }
        public override string ToString() { return className + (map == null ? "" : "{" + string.Join(", ", map.Select(p => p.Key + "=" + p.Value)) + "}"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
        public void CallStatic(string methodName, params object[] args) { Device.Call(className, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
    }

    /// <summary>
    /// The SDK and the activity: every call is printed; answers are messages to the object named in
    /// ZYSDKU3D.Init, delivered at the start of the next frame.
    /// </summary>
    static class Device
    {
        const string Sdk = "com.zongyi.zysdk.unity.ZYSDKU3D";
        const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";
        internal static List<string> calls = new List<string>();
        internal static List<(string method, string arg)> answers = new List<(string, string)>();
        internal static string receiver;
        internal static string paramsFile;
        /// <summary>What Init read from the parameters file; empty until then.</summary>
        internal static Dictionary<string, string> onlineParams = new Dictionary<string, string>();

        internal static void Print(string who, string method, object[] args)
        {
            string line = who + "." + method + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
            calls.Add(line);
            Console.WriteLine("[device] " + line);
        }


        internal static object Call(string who, string method, object[] args)
        {
            Print(who, method, args);
            if (who == Sdk)
                switch (method)
                {
                    case "Init":
                        receiver = (string)args[0];
                        if (string.IsNullOrEmpty(paramsFile) || !File.Exists(paramsFile))
                        {
                            answers.Add(("GetParamError", "no online parameters"));
                            return null;
                        }
                        string text = File.ReadAllText(paramsFile);
                        onlineParams = text.Split('\n').Where(l => l.Contains('=')).Select(l => l.Split(new[] { '=' }, 2))
                            .GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.Last()[1].Trim());
                        answers.Add(("GetParamBack", text));
                        return null;
                    case "GetParamOf":
                        return onlineParams.TryGetValue((string)args[0], out var value) ? value : string.Empty;
                    case "IsCanRate":
                        return false;
                    case "ShowBigPic":
                        answers.Add(("BigPicOpen", null));
                        answers.Add(("BigPicClose", null));
                        return null;
                }
            if (who == Activity)
                switch (method)
                {
                    case "AppQuit": answers.Add(("AppQuit", "")); break;
                    case "ShowInterstitialAd": if ("1".Equals(args[0])) answers.Add(("OnInterstitialAdClick", "0")); break;
                    case "ShowVideoAd": answers.Add(("OnVideoAdCallBack", "0")); break;
                    case "Pay": answers.Add(("PayCallBack", "0")); break;
                }
            return null;
        }

        internal static void Deliver()
        {
            var now = answers.ToArray();
            answers.Clear();
            foreach (var answer in now)
            {
                var target = receiver == null ? null : GameObject.Find(receiver);
                if (target != null) target.SendMessage(answer.method, answer.arg);
            }
        }
    }

    public static class Social
    {
        internal static LocalUser user = new LocalUser();
        internal static Dictionary<string, double> reported = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }
        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
        public static void ShowAchievementsUI() { Console.WriteLine("[social] achievements: " + Listing()); }
        public static void ShowLeaderboardUI() { Console.WriteLine("[social] leaderboards: " + Listing()); }
        static string Listing() { return string.Join(", ", reported.Select(p => p.Key + " " + p.Value)); }

        public static void ReportScore(long score, string board, Action<bool> callback) { Report(board, score, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report(achievementID, progress, callback); }
        static void Report(string id, double value, Action<bool> callback)
        {
            if (user.authenticated) reported[id] = value;
            callback(user.authenticated);
        }

        internal class LocalUser : ILocalUser
        {
            public bool authenticated { get; internal set; }
            public string userName { get; internal set; } = "";
            public string id { get { return authenticated ? "local:" + userName : "0"; } }
            public bool underage { get { return false; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            /// <summary>Answers whether the user is signed in; the stand-in never signs anyone in by itself.</summary>
            public void Authenticate(Action<bool> callback) { callback(authenticated); }
            public override string ToString() { return userName; }
        }

        class Score : IScore
        {
            public long value { get; set; }
            public int rank { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore localUserScore { get; private set; }
            public IScore[] scores { get; private set; }
            public void LoadScores(Action<bool> callback)
            {
                if (user.authenticated)
                {
                    bool has = reported.TryGetValue(id, out var value);
                    localUserScore = new Score { value = (long)value, rank = has ? 1 : 0 };
                    scores = has ? new[] { localUserScore } : new IScore[0];
                }
                callback(user.authenticated);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
    }
    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }
    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }
    public interface IAchievement { }
    public interface IAchievementDescription { }
}
