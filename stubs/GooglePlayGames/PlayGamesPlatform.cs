// Stand-in for the Google Play Games plugin: the player is not signed in unless a test's own call
// lets the sign-in succeed; achievements, scores and saved games are recorded here.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	/// <summary>The Play Games service as the game's manager reaches it.</summary>
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		bool authenticated;
		/// <summary>Whether a sign-in request succeeds: false unless a test sets it.</summary>
		public bool acceptSignIn;
		public HashSet<string> unlockedAchievements = new HashSet<string>();
		public Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, byte[]> savedGames = new Dictionary<string, byte[]>();
		public int achievementsShown, leaderboardsShown;

		/// <summary>A new service, signed out, with nothing recorded.</summary>
		public static void reset() { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate() { return Instance; }
		public bool IsAuthenticated() { return authenticated; }
		public void Authenticate(Action<bool> callback)
		{
			authenticated = acceptSignIn;
			callback?.Invoke(authenticated);
		}
		public void SignOut() { authenticated = false; }

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (authenticated && progress >= 100)
				unlockedAchievements.Add(achievementId);
			callback?.Invoke(authenticated);
		}
		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			if (authenticated)
				achievementSteps[achievementId] = (achievementSteps.TryGetValue(achievementId, out int n) ? n : 0) + steps;
			callback?.Invoke(authenticated);
		}
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				scores[board] = score;
			callback?.Invoke(authenticated);
		}
		public void ShowAchievementsUI() { if (authenticated) achievementsShown++; }
		public void ShowLeaderboardUI() { if (authenticated) leaderboardsShown++; }

		/// <summary>Writes a saved game under its name.</summary>
		public void CommitSavedGame(string name, byte[] data, Action<bool> callback)
		{
			if (authenticated)
				savedGames[name] = data;
			callback?.Invoke(authenticated);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}
