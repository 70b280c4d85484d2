namespace DraneTro.Quests {
    /// <summary>
    /// ConstValue: the variable is its stored constant; DynamicValue: it is read from the function
    /// registered under its dynamic name.
    /// </summary>
    public enum QuestVariableType {
        ConstValue,
        DynamicValue
    }
}
