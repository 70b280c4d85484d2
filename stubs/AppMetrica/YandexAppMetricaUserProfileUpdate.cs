// Stand-in for AppMetrica's YandexAppMetricaUserProfileUpdate: one user profile change, named by
// attribute, method and key, with its values.
using System.Linq;

public class YandexAppMetricaUserProfileUpdate
{
    public string AttributeName { get; private set; }
    public string MethodName { get; private set; }
    public string Key { get; private set; }
    public object[] Values { get; private set; }

    public YandexAppMetricaUserProfileUpdate(string attributeName, string methodName, string key, params object[] values)
    {
        AttributeName = attributeName;
        MethodName = methodName;
        Key = key;
        Values = values;
    }

    public override string ToString()
    {
        return string.Format("{0}{1}.{2}({3})", AttributeName, Key == null ? "" : "[" + Key + "]", MethodName,
            string.Join(", ", Values.Select(v => v == null ? "null" : v.ToString()).ToArray()));
    }
}
