// Stand-in for AppMetrica's YandexAppMetricaUserProfileUpdate: one user profile change made by the
// game's profile attributes. Nothing reports a profile here, so the change is not kept.
public class YandexAppMetricaUserProfileUpdate
{
    public YandexAppMetricaUserProfileUpdate(string attributeName, string methodName, string key, params object[] values)
    {
    }
}
