namespace DraneTro.Unity {
    /// <summary>
    /// A screen driven by Router: the router tells it about focus, pause and destruction.
    /// </summary>
    public interface IScene {
        void ApplySceneEvent(SceneEvent sceneEvent);
    }
}
