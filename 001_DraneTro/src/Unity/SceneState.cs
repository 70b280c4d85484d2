namespace DraneTro.Unity {
    /// <summary>
    /// Where a scene is in its life; scenes report the states their own machine uses.
    /// </summary>
    public enum SceneState {
        Unknown,
        Focus,
        Unfocus,
        Pause,
        Destroy
    }
}
