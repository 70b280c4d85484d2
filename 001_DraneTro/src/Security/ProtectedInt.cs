using System;

namespace DraneTro.Security
{
    /// <summary>
    /// An int kept as a source triple: the value masked by a random constant, a checksum over the
    /// name, the masked value and the constant, and the constant itself. A source changed from
    /// outside (in memory or in storage) no longer matches its checksum, so IsValid turns false;
    /// a triple copied from another name does not match either.
    /// </summary>
    public class ProtectedInt
    {
        private static readonly Random s_random = new Random();

        private readonly string m_name;
        private int m_value;
        private int m_checksum;
        private int m_constant;

        public ProtectedInt(string name, int initialValue)
        {
            m_name = name;
            m_constant = s_random.Next(int.MinValue, int.MaxValue);
            Value = initialValue;
        }

        /// <summary>
        /// Reading does not check the checksum (see IsValid); setting makes the source valid again.
        /// </summary>
        public int Value
        {
            get { return m_value ^ m_constant; }
            set
            {
                m_value = value ^ m_constant;
                m_checksum = Checksum(m_value, m_constant);
            }
        }

        public bool IsValid
        {
            get { return m_checksum == Checksum(m_value, m_constant); }
        }

        public void GetSource(out int value, out int checksum, out int constant)
        {
            value = m_value;
            checksum = m_checksum;
            constant = m_constant;
        }

        /// <summary>
        /// Takes a triple as GetSource gave it, e.g. from storage; it is not checked here.
        /// </summary>
        public void SetSource(int value, int checksum, int constant)
        {
            m_value = value;
            m_checksum = checksum;
            m_constant = constant;
        }

        /// <summary>
        /// FNV-1a over the name's characters and the two ints. Each step is a bijection of the
        /// running hash, so changing the value or the constant alone always changes the result;
        /// unlike string.GetHashCode it is the same in every run, so stored triples stay valid.
        /// </summary>
        private int Checksum(int value, int constant)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in m_name)
                    hash = (hash ^ c) * 16777619;
                hash = (hash ^ (uint)value) * 16777619;
                hash = (hash ^ (uint)constant) * 16777619;
                return (int)hash;
            }
        }
    }
}
