/// <summary>
/// Google Play Games identifier constants; it holds one leaderboard id.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_best_players = "LEADERBOARD_ID_PLACEHOLDER";
}
