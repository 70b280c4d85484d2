// Stand-in for Unity's UnityEngine.Playables.Playable: a node of a graph carrying an optional behaviour.
namespace UnityEngine.Playables
{
    public partial struct Playable
    {
        private readonly PlayableGraph m_Graph;
        private readonly IPlayableBehaviour m_Behaviour;
        private readonly bool m_Valid;

        internal Playable(PlayableGraph graph, IPlayableBehaviour behaviour)
        {
            m_Graph = graph;
            m_Behaviour = behaviour;
            m_Valid = true;
        }

        public static Playable Null { get { return new Playable(); } }

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return new Playable(graph, null);
        }

        internal IPlayableBehaviour behaviour { get { return m_Behaviour; } }

        public bool IsNull() { return !m_Valid; }
        public bool IsValid() { return m_Valid; }
        public PlayableGraph GetGraph() { return m_Graph; }
    }
}
