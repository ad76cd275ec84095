// Stand-in for the Unity engine's Social API: sign-in succeeds only once Play Games has been
// activated; the leaderboards keep the best score of each board and are printed when shown.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) => callback(signedIn = GooglePlayGames.PlayGamesPlatform.activated);
		}

		static bool signedIn;
		public static ILocalUser localUser = new LocalUser();
		public static Dictionary<string, long> boards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
			callback(signedIn);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (var b in boards)
				Console.WriteLine($"leaderboard {b.Key}: {b.Value}");
		}
	}
}
