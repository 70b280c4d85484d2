// Stand-in for Unity's UnityEngine.Playables.PlayableGraph: a named handle; no graph is evaluated.
namespace UnityEngine.Playables
{
    public partial struct PlayableGraph
    {
        private string m_Name;
        private bool m_Valid;

        public static PlayableGraph Create()
        {
            return Create(null);
        }

        public static PlayableGraph Create(string name)
        {
            var graph = new PlayableGraph();
            graph.m_Name = name;
            graph.m_Valid = true;
            return graph;
        }

        public string GetEditorName() { return m_Name; }
        public bool IsValid() { return m_Valid; }
        public void Destroy() { m_Valid = false; }
    }
}
