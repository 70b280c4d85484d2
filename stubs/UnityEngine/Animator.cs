// Stand-in for Unity's UnityEngine.Animator: keeps its speed; no animation runs.
namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        public float speed { get; set; }

        public void Play(string stateName) { }
    }
}
