// Stand-in for the Play Games plugin: sign-in, scores, achievements and their UIs. It records what
// it is told and shows it in its UIs (as lines in the log); reporting answers false while the
// player is not signed in, and sign-in fails only when the host sets sign_in_fails.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool sign_in_fails;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> progress = new Dictionary<string, double>();
		public Dictionary<string, int> increments = new Dictionary<string, int>();

		/// <summary>Makes a new platform the active one of the Social API.</summary>
		public static PlayGamesPlatform Activate() {
			PlayGamesPlatform p = new PlayGamesPlatform();
			Social.Active = p;
			return p;
		}

		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) {
			authenticated = !sign_in_fails;
			Debug.Log(authenticated ? "Play Games: signed in" : "Play Games: sign-in failed");
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			callback(authenticated);
		}

		public void ReportProgress(string achievement, double value, Action<bool> callback) {
			if (authenticated) progress[achievement] = Math.Max(value, progress.GetValueOrDefault(achievement));
			callback(authenticated);
		}

		public void IncrementAchievement(string achievement, int steps, Action<bool> callback) {
			if (authenticated) increments[achievement] = increments.GetValueOrDefault(achievement) + steps;
			callback(authenticated);
		}

		public void ShowAchievementsUI() {
			Debug.Log("Achievements UI: " + (authenticated ? string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%").Concat(increments.Select(i => i.Key + " +" + i.Value))) : "not signed in"));
		}

		public void ShowLeaderboardUI() {
			Debug.Log("Leaderboard UI: " + (authenticated ? string.Join(", ", scores.Select(s => s.Key + " " + s.Value)) : "not signed in"));
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
	public class TurnBasedMatch { }
}
