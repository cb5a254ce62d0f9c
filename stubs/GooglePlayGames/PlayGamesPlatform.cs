// Stand-in for the Google Play Games plugin: sign-in always succeeds, each leaderboard keeps its
// best score in memory, and the leaderboard screen is a printed line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
		Dictionary<string, long> mBest = new Dictionary<string, long> ();
		string mDefaultBoard;

		public bool authenticated { get; private set; }

		public ILocalUser localUser {
			get { return this; }
		}

		public static void Activate ()
		{
			Social.Active = Instance;
		}

		public void SetDefaultLeaderboardForUI (string board)
		{
			mDefaultBoard = board;
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine ("Play Games: signed in");
			// The callback runs before Authenticate returns, whereas the plugin's sign-in
			// completes later.
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long wkBest;
			if (!mBest.TryGetValue (board, out wkBest) || wkBest < score) {
				mBest [board] = score;
			}
			Console.WriteLine ("Play Games: score " + score + " reported to " + board);
			callback (true);
		}

		public void ShowLeaderboardUI ()
		{
			long wkBest;
			mBest.TryGetValue (mDefaultBoard, out wkBest);
			Console.WriteLine ("Play Games leaderboard " + mDefaultBoard + ": best " + wkBest);
		}
	}
}
