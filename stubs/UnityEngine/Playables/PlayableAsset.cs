// Stand-in for Unity's UnityEngine.Playables.IPlayableAsset and PlayableAsset: an asset that
// creates playables for a graph.
namespace UnityEngine.Playables
{
    public interface IPlayableAsset
    {
        double duration { get; }
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    [System.Serializable]
    public abstract partial class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration { get { return double.PositiveInfinity; } }
    }
}
