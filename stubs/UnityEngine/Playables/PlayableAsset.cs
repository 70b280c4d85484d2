// Stand-in for Unity's UnityEngine.Playables.PlayableAsset: an asset that creates playables for a graph.
namespace UnityEngine.Playables
{
    [System.Serializable]
    public abstract partial class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}
