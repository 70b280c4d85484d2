namespace DraneTro.Timeline.ConditionActivation
{
    /// <summary>
    /// Comparison of the referenced value (left) with the clip's comparable (right).
    /// </summary>
    public enum Condition
    {
        Equal,
        Greater,
        GreaterOrEqual,
        Less,
        LessOrEqual
    }
}
