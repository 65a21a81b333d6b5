// Stand-ins for the ad service and the sign-in and leaderboard service: they show nothing and reach
// no server. Sign-in answers through its callback, signed in unless Host.SignInRefused is set.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show() => Debug.Log("Ad shown");
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace GooglePlayGames
{
	public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
		/// <summary>The scores reported, by leaderboard id.</summary>
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		internal static void Reset()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = null;
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !Host.SignInRefused;
			Debug.Log(authenticated ? "Signed in" : "Sign-in refused");
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("Score " + score + " reported to " + board);
			callback(true);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>Only the namespace is used by the scripts.</summary>
	public sealed class PlayGamesClientConfiguration { }
}
