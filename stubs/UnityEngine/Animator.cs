// Stand-in for Unity's UnityEngine.Animator: remembers the state played; no animation runs.
namespace UnityEngine
{
    public partial struct AnimatorStateInfo
    {
        internal string m_name;
        public bool IsName(string name) { return m_name == name; }
        public int shortNameHash { get { return m_name == null ? 0 : Animator.StringToHash(m_name); } }
        public float normalizedTime { get; internal set; }
    }

    public partial class Animator : Behaviour
    {
        private string m_state;

        public Animator() { speed = 1f; }

        public float speed { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = m_state }; }

        public void Rebind() { }
    }
}
