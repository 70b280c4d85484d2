namespace Assets._GetOverIt.Content._Programmers.Scripts.Character
{
    /// <summary>
    /// Skin slot numbers are set explicitly to keep them stable.
    /// </summary>
    public enum SkinType
    {
        Body = 0,
        Box = 1,
        Weapon = 2,

    }
}
