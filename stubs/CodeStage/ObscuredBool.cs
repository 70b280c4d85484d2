// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredBool: a plain bool
// wrapper (nothing is hidden in memory) that converts to and from bool both ways.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private readonly bool m_value;

        private ObscuredBool(bool value)
        {
            m_value = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.m_value;
        }

        public static bool operator ==(ObscuredBool a, ObscuredBool b)
        {
            return a.m_value == b.m_value;
        }

        public static bool operator !=(ObscuredBool a, ObscuredBool b)
        {
            return a.m_value != b.m_value;
        }

        public bool Equals(ObscuredBool other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool && Equals((ObscuredBool)obj);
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
