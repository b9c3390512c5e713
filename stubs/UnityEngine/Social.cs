// Stands in for the Unity engine: Social (sign-in and leaderboards). Sign-in succeeds with a local
// user; reported scores are kept in Social.Scores and logged; the leaderboard UI is only logged.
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
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Engine.AddLog("Social: authenticated as LocalPlayer");
				callback?.Invoke(true);
			}
		}

		static LocalUser sUser = new LocalUser();
		public static readonly List<(string board, long score)> Scores = new List<(string, long)>();

		public static ILocalUser localUser { get { return sUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores.Add((board, score));
			Engine.AddLog("ReportScore " + score + " " + board);
			callback?.Invoke(true);
		}
		public static void ShowLeaderboardUI() { Engine.AddLog("ShowLeaderboardUI"); }
		internal static void Reset() { sUser = new LocalUser(); Scores.Clear(); }
	}
}
