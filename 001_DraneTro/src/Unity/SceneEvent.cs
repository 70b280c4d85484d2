namespace DraneTro.Unity {
    /// <summary>
    /// Events a router sends to its scenes. Router itself sends Focus, Unfocus, Pause, Resume and
    /// Destroy; the others are sent by app code to scenes that handle them.
    /// </summary>
    public enum SceneEvent {
        Focus,
        Unfocus,
        Pause,
        Resume,
        Destroy,
        OutroExit,
        SceneDrop,
        SceneFocus,
        SceneLostFocus,
        ScenePause,
        SceneResume
    }
}
