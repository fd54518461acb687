/*
 * Lazy singleton around Unity's Social API: the first access of Instance starts authentication,
 * and success loads the "KillCount" leaderboard to cache the local rank, the local score and the
 * first listed score. Callers can wait on authentication through SetGameCenterInitCallBack and
 * report scores through ReportScore, whose callback receives the outcome; a successful report
 * reloads the cached values. Results arrive asynchronously, so the cached properties hold zero
 * until a load completes.
 */
using UnityEngine.Events;
using UnityEngine;

using UnityEngine.SocialPlatforms;


public class GameCenterManager
{
    private static GameCenterManager _instance;

	private GameCenterSign signCallBack;

	private UploadLeaderboard uploadScoreCallback;

	private UploadAchievement upLoadEventCallBack;

	/// <summary>
	/// Result of the last authentication; false until it completes, or when it fails.
	/// </summary>
	private bool GameCenterState;

	private string userInfo;

	private string LeaderboardId = "KillCount";

	private long localScore;

	private long maxScore;

	private int rank;

	ILeaderboard leaderboard;

	private GameCenterSign InitCallback;

	private GameCenterManager()
	{

	}

    public static GameCenterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameCenterManager();
                _instance.Init();
            }
            return _instance;
        }
    }

	public long LocalScore
	{
		get
		{
			return localScore;
		}
	}

	public long MaxScore
	{
		get
		{
			return maxScore;
		}
	}

	public int Rank
	{
		get
		{
			return rank;
		}
	}

    private void Init()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }

	/// <summary>
	/// If already authenticated, the callback runs at once and is not kept. Otherwise it waits for
	/// HandleAuthenticated and replaces any earlier one.
	/// </summary>
	public void SetGameCenterInitCallBack(GameCenterSign cb)
	{
		InitCallback = cb;
		if (GameCenterState)
		{
			cb(GameCenterState);
			InitCallback = null;
		}
	}

	private void HandleAuthenticated(bool success)
	{
		GameCenterState = success;
		Debug.Log("*** HandleAuthenticated: success = " + success);
		if (success)
		{
			this.userInfo = "Username: " + Social.localUser.userName +
				"\nUser ID: " + Social.localUser.id +
				"\nIsUnderage: " + Social.localUser.underage;

			Debug.Log("gamecenter初始化成功");
			Debug.Log(this.userInfo);
			if (InitCallback != null)
			{
				InitCallback(true);
				InitCallback = null;
			}
			leaderboard = Social.CreateLeaderboard();
			leaderboard.id = LeaderboardId;
			leaderboard.LoadScores(HandleLoadLeaderboard);
		}
		else
		{
			if (InitCallback != null)
			{
				// On failure the callback gets false but stays stored.
				InitCallback(false);
			}
			Debug.Log("gamecenter初始化失败");
		}
	}

	public void HandleLoadLeaderboard(bool isbool)
	{
		if (isbool)
		{
			// rank and value come from the loaded leaderboard's localUserScore; maxScore updates
			// only when some scores loaded.
			this.rank = leaderboard.localUserScore.rank;
			this.localScore = leaderboard.localUserScore.value;
			if (leaderboard.scores != null && leaderboard.scores.Length > 0)
			{
				this.maxScore = leaderboard.scores[0].value;
			}
		}
	}

	public void ShowAchievementsUI()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
	}

	public void ShowLeaderboardUI()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}

    public void ReportScore(int Score, UploadLeaderboard UploadCallback)
	{
		// Stored before the check so the unauthenticated path can report false at once; exceptions
		// from that call, including a null callback, are caught.
		uploadScoreCallback = UploadCallback;
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(Score, LeaderboardId, HandleScoreReported);
		}
		else
		{
			try
			{
				uploadScoreCallback(false);
			}
			catch
			{

			}
		}
    }

	private void HandleScoreReported(bool success)
	{
		Debug.Log("*** HandleScoreReported: success = " + success);
		if (success)
		{
			// A fresh leaderboard load refreshes rank and scores after the report lands.
			leaderboard = Social.CreateLeaderboard();
			leaderboard.id = LeaderboardId;
			leaderboard.LoadScores(HandleLoadLeaderboard);
		}
		if (uploadScoreCallback != null)
		{
			uploadScoreCallback(success);
		}

	}

	public void ReportProgress(int number, string id)
	{
		// Progress is sent only when authenticated; otherwise nothing is reported or called back.
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress(id, number, HandleProgressReported);
		}
	}

	private void HandleProgressReported(bool success)
	{
		Debug.Log("*** HandleProgressReported: success = " + success);
		if (upLoadEventCallBack == null)
		{
			return;
		}
		if (success)
		{
			upLoadEventCallBack(true);
		}
		else
		{
			upLoadEventCallBack(false);
		}
	}

	private void HandleFriendsLoaded(bool success)
	{
		// Only logs; nothing is stored.
		Debug.Log("*** HandleFriendsLoaded: success = " + success);
		foreach (IUserProfile friend in Social.localUser.friends)
		{
			Debug.Log("* friend = " + friend.ToString());
		}
	}

	private void HandleAchievementsLoaded(IAchievement[] achievements)
	{
		Debug.Log("* HandleAchievementsLoaded");
		foreach (IAchievement achievement in achievements)
		{
			Debug.Log("* achievement = " + achievement.ToString());
		}
	}

	private void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
	{
		Debug.Log("*** HandleAchievementDescriptionsLoaded");
		foreach (IAchievementDescription achievement in achievementDescriptions)
		{
			Debug.Log("* achievementDescription = " + achievement.ToString());
		}
	}
}
