namespace DraneTro.Achievements
{
    public delegate void AchievementChanged(Achievement achievement);
}
