// Stand-in for Unity's UnityEngine.Playables.Playable: a node carrying its behaviour (none by default).
namespace UnityEngine.Playables
{
    public partial struct Playable
    {
        internal readonly PlayableBehaviour behaviour;

        internal Playable(PlayableBehaviour behaviour)
        {
            this.behaviour = behaviour;
        }
    }
}
