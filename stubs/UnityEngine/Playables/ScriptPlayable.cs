// Stand-in for Unity's UnityEngine.Playables.ScriptPlayable<T>: creates its behaviour T (a copy of
// the template's serialized fields when one is given) and hands it back through GetBehaviour.
namespace UnityEngine.Playables
{
    public partial struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        private readonly Playable m_Playable;
        private readonly T m_Behaviour;

        private ScriptPlayable(Playable playable, T behaviour)
        {
            m_Playable = playable;
            m_Behaviour = behaviour;
        }

        public static ScriptPlayable<T> Null { get { return new ScriptPlayable<T>(); } }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return Create(graph, null, inputCount);
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var behaviour = new T();
            if (template != null)
                Cloner.CopySerializedFields(template, behaviour, null);
            var playable = new ScriptPlayable<T>(new Playable(graph, behaviour), behaviour);
            behaviour.OnPlayableCreate(playable);
            return playable;
        }

        public T GetBehaviour() { return m_Behaviour; }

        public bool IsNull() { return m_Playable.IsNull(); }
        public bool IsValid() { return m_Playable.IsValid(); }
        public PlayableGraph GetGraph() { return m_Playable.GetGraph(); }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return playable.m_Playable;
        }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            return new ScriptPlayable<T>(playable, playable.behaviour as T);
        }
    }
}
