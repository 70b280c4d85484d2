/*
 * Collects user profile updates in the order they are added. Apply and ApplyFromArray append to
 * one private list and return the same profile so calls can be chained, and GetUserProfileUpdates
 * hands out a new list, so changing it leaves the stored updates untouched.
 */
using System.Collections.Generic;

public class YandexAppMetricaUserProfile
{
    private readonly List<YandexAppMetricaUserProfileUpdate> Updates = new List<YandexAppMetricaUserProfileUpdate>();

    public List<YandexAppMetricaUserProfileUpdate> GetUserProfileUpdates()
    {
        return new List<YandexAppMetricaUserProfileUpdate>(Updates);
    }

    public YandexAppMetricaUserProfile Apply(YandexAppMetricaUserProfileUpdate update)
    {
        Updates.Add(update);
        return this;
    }

    public YandexAppMetricaUserProfile ApplyFromArray(List<YandexAppMetricaUserProfileUpdate> updates)
    {
        // Duplicates are kept; a null list makes AddRange throw ArgumentNullException.
        Updates.AddRange(updates);
        return this;
    }
}
