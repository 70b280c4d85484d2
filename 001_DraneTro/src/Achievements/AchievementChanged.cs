namespace DraneTro.Achievements
{
    /// <summary>
    /// Handler of an achievement's change.
    /// </summary>
    public delegate void AchievementChanged(Achievement achievement);
}
