/// <summary>
/// Builds user-profile updates for the notificationsEnabled attribute. One carries a boolean under
/// the withValue operation. The other clears the attribute under withValueReset with no value.
/// </summary>
public class YandexAppMetricaNotificationsEnabledAttribute
{
    #region Properties

    private const string AttributeName = "notificationsEnabled";

    #endregion


    #region Public methods

    public YandexAppMetricaUserProfileUpdate WithValue(bool value)
    {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValue", null, value);
    }

    public YandexAppMetricaUserProfileUpdate WithValueReset()
    {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValueReset", null);
    }

    #endregion
}
