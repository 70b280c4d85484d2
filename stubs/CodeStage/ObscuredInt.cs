// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: a plain int
// wrapper (nothing is hidden in memory) that converts to and from int both ways.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private readonly int m_value;

        private ObscuredInt(int value)
        {
            m_value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.m_value;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return new ObscuredInt(value.m_value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return new ObscuredInt(value.m_value - 1);
        }

        public static bool operator ==(ObscuredInt a, ObscuredInt b)
        {
            return a.m_value == b.m_value;
        }

        public static bool operator !=(ObscuredInt a, ObscuredInt b)
        {
            return a.m_value != b.m_value;
        }

        public bool Equals(ObscuredInt other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }
}
