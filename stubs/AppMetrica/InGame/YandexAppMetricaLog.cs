// Stand-in for the AppMetrica SDK's device reporters: each call is written to the log and nothing
// is sent. Compiled into Game because it names the first-commit AppMetrica copies' types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class YandexAppMetricaLog : BaseYandexAppMetrica
{
    public override void ActivateWithConfiguration(YandexAppMetricaConfig config)
    {
        Debug.Log("AppMetrica.ActivateWithConfiguration " + config.ApiKey);
        Activated(config);
    }

    public override void ResumeSession()
    {
        Debug.Log("AppMetrica.ResumeSession");
    }

    public override void PauseSession()
    {
        Debug.Log("AppMetrica.PauseSession");
    }

    public override void ReportEvent(string message)
    {
        Debug.Log("AppMetrica.ReportEvent " + message);
    }

    public override void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Debug.Log("AppMetrica.ReportEvent " + message + " " + Format(parameters));
    }

    public override void ReportError(string condition, string stackTrace)
    {
        Debug.Log("AppMetrica.ReportError " + condition + "\n" + stackTrace);
    }

    public override void SetLocationTracking(bool enabled)
    {
        Debug.Log("AppMetrica.SetLocationTracking " + enabled);
    }

    public override void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates)
    {
        Debug.Log("AppMetrica.SetLocation " + (coordinates.HasValue ? "set" : "none"));
    }

    public override string LibraryVersion { get { return null; } }

    public override int LibraryApiLevel { get { return 0; } }

    public override void SetUserProfileID(string userProfileID)
    {
        Debug.Log("AppMetrica.SetUserProfileID " + userProfileID);
    }

    public override void ReportUserProfile(YandexAppMetricaUserProfile userProfile)
    {
        Debug.Log("AppMetrica.ReportUserProfile " + string.Join("; ", userProfile.GetUserProfileUpdates().Select(u => u.ToString()).ToArray()));
    }

    public override void ReportRevenue(YandexAppMetricaRevenue revenue)
    {
        Debug.Log(string.Format("AppMetrica.ReportRevenue {0} {1} x{2} {3}", revenue.Price, revenue.Currency, revenue.Quantity, revenue.ProductID));
    }

    public override void SetStatisticsSending(bool enabled)
    {
        Debug.Log("AppMetrica.SetStatisticsSending " + enabled);
    }

    public override void SendEventsBuffer()
    {
        Debug.Log("AppMetrica.SendEventsBuffer");
    }

    /// <summary>
    /// There is no device id here; the request is logged and the action is not called.
    /// </summary>
    public override void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action)
    {
        Debug.Log("AppMetrica.RequestAppMetricaDeviceID");
    }

    static string Format(object value)
    {
        var dictionary = value as IDictionary;
        if (dictionary == null) return value == null ? "null" : value.ToString();
        var pairs = new List<string>();
        foreach (DictionaryEntry entry in dictionary)
        {
            pairs.Add(entry.Key + "=" + Format(entry.Value));
        }
        return "{" + string.Join(", ", pairs.ToArray()) + "}";
    }
}
