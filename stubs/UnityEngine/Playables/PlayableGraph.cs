// Stand-in for Unity's UnityEngine.Playables.PlayableGraph: the graph handle passed to CreatePlayable;
// no graph is built or evaluated here.
namespace UnityEngine.Playables
{
    public partial struct PlayableGraph
    {
    }
}
