// Stand-in for the Google Play Games plugin's platform. Not the plugin: sign-in answers at once
// with a local player (success, unless the host sets refuseSignIn), and what would go to Play Games
// (achievements, increments, scores) is recorded and printed.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalPlayer : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = !refuseSignIn;
				Console.Error.WriteLine("[Play Games] sign-in " + (authenticated ? "succeeded" : "refused"));
				callback(authenticated);
			}
		}

		static PlayGamesPlatform instance;
		readonly LocalPlayer player = new LocalPlayer();

		public static bool DebugLogEnabled { get; set; }

		/// <summary>Host side: sign-in is refused while this is set.</summary>
		public static bool refuseSignIn;

		/// <summary>Recorded for the host, in order: "progress &lt;id&gt; &lt;percent&gt;",
		/// "increment &lt;id&gt; &lt;steps&gt;", "score &lt;board&gt; &lt;score&gt;".</summary>
		public readonly List<string> recorded = new List<string>();

		public ILocalUser localUser => player;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		/// <summary>Makes the platform Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			instance = instance ?? new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public void SignOut() { player.authenticated = false; }

		void Record(string entry, Action<bool> callback)
		{
			if (player.authenticated)
			{
				recorded.Add(entry);
				Console.Error.WriteLine("[Play Games] " + entry);
			}
			callback(player.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
			Record("progress " + achievementID + " " + progress, callback);

		public void ReportScore(long score, string board, Action<bool> callback) =>
			Record("score " + board + " " + score, callback);

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) =>
			Record("increment " + achievementID + " " + steps, callback);

		public void ShowAchievementsUI() => Show("achievements", "progress", "increment");

		public void ShowLeaderboardUI(string leaderboardId) => Show("leaderboard " + leaderboardId, "score " + leaderboardId);

		void Show(string title, params string[] kinds)
		{
			Console.Error.WriteLine("[Play Games] " + title + ":");
			foreach (string entry in recorded)
			{
				if (Array.Exists(kinds, kind => entry.StartsWith(kind + " ")))
				{
					Console.Error.WriteLine("  " + entry);
				}
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}
