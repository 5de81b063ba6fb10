// Stand-in for the sign-in and leaderboard services the game calls: the native game service
// (GameCenterManager and the GK_ types) and the other platform's games service (GooglePlayConnection,
// GooglePlayManager, GPLeaderBoard, GooglePlayerTemplate, the app-invite builder and controller). The
// local player is signed in. A reported score is kept per leaderboard in memory; the player's rank is the
// place of the last reported score among the kept ones. Loading a leaderboard that holds no score fails.
// Achievements are recorded. The services' own screens print one line saying what they show.
using System;
using System.Collections.Generic;
using System.Linq;
using SA.Common.Models;

/// <summary>
/// Unlike the real services, which rank a score against every player's on their servers, these
/// leaderboards live only in process memory, so a rank counts just this process's reports: after
/// reports of 50, 80 and 30, the last one, 30, has two higher scores and ranks 3, and an equal
/// score shares a rank. Sign-in, connection and score callbacks happen at once and synchronously
/// rather than after a network round trip, and an achievement report only adds its id to a list, a
/// repeated id included.
/// </summary>
public enum GK_TimeSpan { ALL_TIME }

public enum GK_CollectionType { GLOBAL }

public class GK_Score
{
	public string LeaderboardId;
	public int Rank;
}

public class GK_Leaderboard
{
	internal string id;
	internal List<long> scores = new List<long>();

	public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection)
	{
		return new GK_Score { LeaderboardId = id, Rank = 1 + scores.Count(s => s > scores.Last()) };
	}
}

public class GK_LeaderboardResult : Result
{
	public GK_Leaderboard Leaderboard;

	public GK_LeaderboardResult(GK_Leaderboard leaderboard) : base(leaderboard != null) { Leaderboard = leaderboard; }
}

public class GK_AchievementProgressResult : Result
{
	public GK_AchievementProgressResult() : base(true) { }
}

public static class GameCenterManager
{
	/// <summary>The achievements submitted (the host reads them).</summary>
	public static List<string> achievements = new List<string>();
	public static event Action<Result> OnAchievementsLoaded;
	public static event Action<GK_AchievementProgressResult> OnAchievementsProgress;
	public static event Action<Result> OnAchievementsReset;
	public static event Action<GK_LeaderboardResult> OnLeadrboardInfoLoaded;
	public static event Action<GK_LeaderboardResult> OnScoreSubmitted;
	static Dictionary<string, GK_Leaderboard> boards = new Dictionary<string, GK_Leaderboard>();

	/// <summary>The local player is signed in already.</summary>
	public static void Init() { }

	public static void LoadLeaderboardInfo(string id)
	{
		OnLeadrboardInfoLoaded?.Invoke(new GK_LeaderboardResult(boards.TryGetValue(id, out var board) ? board : null));
	}

	public static void ReportScore(long score, string id)
	{
		if (!boards.TryGetValue(id, out var board)) boards[id] = board = new GK_Leaderboard { id = id };
		board.scores.Add(score);
		OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(board));
	}

	public static void SubmitAchievement(float percent, string id) => achievements.Add(id);

	public static void ShowLeaderboards() => Console.WriteLine("GameCenterManager shows the leaderboards");

	public static void ShowLeaderboard(string id) => Console.WriteLine("GameCenterManager shows leaderboard " + id);

	public static void ShowAchievements() => Console.WriteLine("GameCenterManager shows the achievements");

	public static void IssueLeaderboardChallenge(string id, string message)
	{
		Console.WriteLine("GameCenterManager shows a challenge on " + id + ": " + message);
	}
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GooglePlayConnectionResult
{
	public bool IsSuccess = true;
	public string code = "SUCCESS";
}

public class GooglePlayResult : Result
{
	public GooglePlayResult(bool succeeded) : base(succeeded) { }
}

public class GooglePlayerTemplate
{
	public string playerId = "local";
}

public class GPScore
{
	public int Rank;
}

public class GPLeaderBoard
{
	internal List<long> scores = new List<long>();

	public GPScore GetScoreByPlayerId(string playerId, GPBoardTimeSpan timeSpan, GPCollectionType collection)
	{
		return new GPScore { Rank = 1 + scores.Count(s => s > scores.Last()) };
	}
}

public class GooglePlayConnection
{
	public static GooglePlayConnection Instance = new GooglePlayConnection();
	public static GPConnectionState State;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect()
	{
		State = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}
}

public class GooglePlayManager
{
	public static GooglePlayManager Instance = new GooglePlayManager();
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	/// <summary>The achievements unlocked (the host reads them).</summary>
	public List<string> achievements = new List<string>();
	public GooglePlayerTemplate player = new GooglePlayerTemplate();
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public void LoadLeaderBoards() => ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult(true));

	/// <summary>Null for a leaderboard that holds no score.</summary>
	public GPLeaderBoard GetLeaderBoard(string id) => boards.TryGetValue(id, out var board) ? board : null;

	public void SubmitScore(string id, long score)
	{
		if (!boards.TryGetValue(id, out var board)) boards[id] = board = new GPLeaderBoard();
		board.scores.Add(score);
	}

	public void UnlockAchievementById(string id) => achievements.Add(id);

	public void ShowLeaderBoardsUI() => Console.WriteLine("GooglePlayManager shows the leaderboards");

	public void ShowLeaderBoardById(string id) => Console.WriteLine("GooglePlayManager shows leaderboard " + id);

	public void ShowAchievementsUI() => Console.WriteLine("GooglePlayManager shows the achievements");
}

public class GP_AppInviteBuilder
{
	string title;
	string message;

	public GP_AppInviteBuilder(string title) { this.title = title; }

	public void SetMessage(string message) => this.message = message;

	public void SetDeepLink(string link) { }

	public void SetCallToActionText(string text) { }

	internal string Describe() => title + ": " + message;
}

public class GP_SendAppInvitesResult : Result
{
	public GP_SendAppInvitesResult(bool succeeded) : base(succeeded) { }
}

public class GP_AppInvitesController
{
	public static GP_AppInvitesController Instance = new GP_AppInvitesController();
	public static event Action<GP_SendAppInvitesResult> ActionAppInvitesSent;

	public void StartInvitationDialog(GP_AppInviteBuilder builder)
	{
		Console.WriteLine("GP_AppInvitesController shows an invitation: " + builder.Describe());
	}
}
