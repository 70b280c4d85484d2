// Stand-in for Unity's UnityEngine.Playables.ScriptPlayable<T>: a playable whose behaviour is a new T
// holding a copy of the template's serialized fields; GetBehaviour hands it back.
namespace UnityEngine.Playables
{
    public partial struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private readonly T m_Behaviour;

        private ScriptPlayable(T behaviour)
        {
            m_Behaviour = behaviour;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template)
        {
            var behaviour = new T();
            if (template != null)
                Cloner.CopySerializedFields(template, behaviour, null);
            return new ScriptPlayable<T>(behaviour);
        }

        public T GetBehaviour() { return m_Behaviour; }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable(playable.m_Behaviour);
        }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            return new ScriptPlayable<T>(playable.behaviour as T);
        }
    }
}
