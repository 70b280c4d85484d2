using UnityEngine;

namespace DraneTro.Refs
{
    /// <summary>
    /// An int kept in an asset, so one component can write it and others (timeline clips, views)
    /// read the same value.
    /// </summary>
    [CreateAssetMenu(fileName = "IntReference", menuName = "DraneTro/Refs/Int Reference")]
    public class IntReference : ScriptableObject
    {
        public int value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        [SerializeField]
        private int m_value;
    }
}
