// Stand-in for the game-service plug-ins (sign-in, leaderboards and achievements, Game Center and its
// pop-ups): one local player, kept in memory, and prints where the real services would show their UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded = true;
	}
}

public enum UM_ConnectionState { Disconnected, Connected }

public class UM_Player
{
	public string Name;
	public Texture2D SmallPhoto;

	// No photo service here: the avatar is blank placeholder art.
	public void LoadSmallPhoto() => SmallPhoto = new Texture2D(64, 64) { name = Name + "'s avatar (blank)" };
}

public class UM_GameServiceManager
{
	public static UM_GameServiceManager Instance = new UM_GameServiceManager();
	public static event Action OnPlayerConnected, OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate;
	public UM_Player Player;
	readonly Dictionary<string, long> scores = new();
	readonly Dictionary<string, float> achievements = new();

	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.Connected;
		Player = new UM_Player { Name = Environment.UserName };
		GameCenterManager.Player = new GK_Player { Id = "G:" + Player.Name, Alias = Player.Name };
		OnPlayerConnected?.Invoke();
		GameCenterManager.OnAuthFinished?.Invoke(new SA.Common.Models.Result());
	}

	public void SubmitScore(string leaderboard, long score)
	{
		scores[leaderboard] = Math.Max(score, scores.GetValueOrDefault(leaderboard));
		Debug.Log("Score " + score + " submitted to " + leaderboard);
		var best = new GK_Score { LongScore = scores[leaderboard], Rank = 1 };
		GameCenterManager.OnScoreSubmitted?.Invoke(new GK_LeaderboardResult { Leaderboard = new GK_Leaderboard { score = best } });
	}

	public void ShowLeaderBoardUI(string leaderboard) => Debug.Log("Leaderboard " + leaderboard + ": 1. " + Player.Name + " " + scores.GetValueOrDefault(leaderboard));
	public void IncrementAchievement(string id, float percentage) => Progress(id, achievements.GetValueOrDefault(id) + percentage);
	public void UnlockAchievement(string id) => Progress(id, 100);
	public void ResetAchievements() => achievements.Clear();
	public void ShowAchievementsUI() => Debug.Log("Achievements:" + string.Concat(achievements.Select(a => " " + a.Key + " " + a.Value + "%")));

	void Progress(string id, float percent)
	{
		achievements[id] = Math.Min(percent, 100);
		Debug.Log("Achievement " + id + " " + achievements[id] + "%");
	}
}

public class GK_Player
{
	public string Id, Alias;
}

public enum GK_TimeSpan { ALL_TIME }

public enum GK_CollectionType { FRIENDS }

public class GK_Score
{
	public long LongScore;
	public int Rank;
}

public class GK_Leaderboard
{
	internal GK_Score score;

	// One local player, so its best score is the only one in every span and collection.
	public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection) => score;
}

public class GK_LeaderboardResult : SA.Common.Models.Result
{
	public GK_Leaderboard Leaderboard;
}

public static class GameCenterManager
{
	public static GK_Player Player;
	public static Action<SA.Common.Models.Result> OnAuthFinished;
	public static Action<GK_LeaderboardResult> OnScoreSubmitted;

	public static void LoadLeaderboardInfo(string leaderboard) => Debug.Log("Leaderboard " + leaderboard + " info loaded");
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) => Debug.Log("[pop-up] " + title + ": " + message);
}
