/*
 * Builds profile updates for one named custom counter: WithDelta wraps the stored key and the
 * increment in a withDelta update.
 */
using System;

public class YandexAppMetricaCounterAttribute
{
    const String AttributeName = "customCounter";

    private readonly String Key;

    public YandexAppMetricaCounterAttribute(String key)
    {
        Key = key;
    }

    public YandexAppMetricaUserProfileUpdate WithDelta(double value)
    {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withDelta", Key, value);
    }
}
