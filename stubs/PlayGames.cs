// Stand-in for the Play Games sign-in service, which can't be had here: sign-in succeeds unless a
// test turns signInWorks off; achievements and scores are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance = new ();
		public bool signInWorks = true;
		public HashSet<string> achievements = new ();
		public Dictionary<string, long> scores = new ();

		public static void Activate () => Social.Active = Instance;

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }
		public void Authenticate (Action<bool> callback) => callback (authenticated = signInWorks);

		public void ReportProgress (string id, double progress, Action<bool> callback) {
			if (authenticated && achievements.Add (id)) Console.WriteLine ("Achievement unlocked: " + id);
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated) {
				scores[board] = Math.Max (score, scores.GetValueOrDefault (board));
				Console.WriteLine ("Score sent to " + board + ": " + score);
			}
			callback (authenticated);
		}

		/// <summary>
		/// Prints each board's best score, where the Play Games plugin opens its leaderboard
		/// screen.
		/// </summary>
		public void ShowLeaderboardUI () {
			foreach (var s in scores) Console.WriteLine ("Leaderboard " + s.Key + ": " + s.Value);
		}

		public void ShowAchievementsUI () => Console.WriteLine ("Achievements: " + string.Join (", ", achievements));
	}
}
