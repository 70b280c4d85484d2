// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredBool: a plain bool
// wrapper (nothing is hidden in memory) that converts to and from bool both ways.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool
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

        public override string ToString()
        {
            return m_value.ToString();
        }
    }
}
