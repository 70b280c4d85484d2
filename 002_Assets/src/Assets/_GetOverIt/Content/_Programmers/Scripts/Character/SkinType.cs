namespace Assets._GetOverIt.Content._Programmers.Scripts.Character
{
    /// <summary>
    /// Skin slot numbers are set explicitly to keep them stable: assets and network events store
    /// them as ints. None (no slot) takes -1, a number no asset uses.
    /// </summary>
    public enum SkinType
    {
        None = -1,
        Body = 0,
        Box = 1,
        Weapon = 2,

    }
}
