/*
 * Builds gender profile updates: WithValue sends the enum name, such as MALE, as the value with no
 * key, and WithValueReset sends a reset without a value.
 */
using System;

public class YandexAppMetricaGenderAttribute
{
    public enum Gender
    {
        MALE,
        FEMALE,
        OTHER
    }

    const String AttributeName = "gender";

    public YandexAppMetricaUserProfileUpdate WithValue(Gender value)
    {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValue", null, value.ToString());
    }

    public YandexAppMetricaUserProfileUpdate WithValueReset()
    {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValueReset", null);
    }
}
