/// <summary>
/// Callback types: parameterless ones for load notices and ones taking a bool for sign-in and
/// upload results.
/// </summary>
public delegate void AchievementLoad();

public delegate void LeaderboardLoad();

public delegate void GameCenterSign(bool isbool);

public delegate void UploadAchievement(bool isbool);

public delegate void UploadLeaderboard(bool isbool);
