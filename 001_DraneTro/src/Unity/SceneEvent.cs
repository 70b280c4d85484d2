namespace DraneTro.Unity {
    /// <summary>
    /// Events a router sends to its scenes: Focus, Unfocus, Pause, Resume and Destroy.
    /// </summary>
    public enum SceneEvent {
        Focus,
        Unfocus,
        Pause,
        Resume,
        Destroy
    }
}
