// Stand-in for Firebase's Firebase.Analytics.Parameter: one named event value.
namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string m_name;
        readonly object m_value;

        public Parameter(string parameterName, string parameterValue)
        {
            m_name = parameterName;
            m_value = parameterValue;
        }

        /// <summary>
        /// Unlike Firebase, this stub has no double overload.
        /// </summary>
        public Parameter(string parameterName, long parameterValue)
        {
            m_name = parameterName;
            m_value = parameterValue;
        }

        public override string ToString()
        {
            return m_name + "=" + m_value;
        }
    }
}
