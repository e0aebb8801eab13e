/// <summary>
/// Groups six compile-time string constants, five named as achievements and one as a leaderboard,
/// so callers can refer to these IDs by name instead of by literal.
/// </summary>
public static class GPGSIds {
    public const string achievement_get_more_than_500_points = "ACHIEVEMENT_500_POINTS_ID";
    public const string achievement_get_more_than_200_points = "ACHIEVEMENT_200_POINTS_ID";
    public const string achievement_knowledge_is_power = "ACHIEVEMENT_KNOWLEDGE_IS_POWER_ID";
    public const string achievement_get_more_than_1000_points = "ACHIEVEMENT_1000_POINTS_ID";
    public const string achievement_loyal_players = "ACHIEVEMENT_LOYAL_PLAYERS_ID";
    public const string leaderboard_total_score = "LEADERBOARD_TOTAL_SCORE_ID";
}
