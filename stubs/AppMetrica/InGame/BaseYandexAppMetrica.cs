// Stand-in for AppMetrica's BaseYandexAppMetrica: the reporter base that the first-commit
// YandexAppMetricaDummy copy overrides. OnActivation handlers run when the reporter is activated,
// and at once when they are added later. Compiled into Game because its members name the copies'
// types.
using System;
using System.Collections.Generic;

public abstract class BaseYandexAppMetrica : IYandexAppMetrica
{
    ConfigUpdateHandler m_onActivation;

    public YandexAppMetricaConfig? ActivationConfig { get; private set; }

    public event ConfigUpdateHandler OnActivation
    {
        add
        {
            m_onActivation += value;
            if (ActivationConfig.HasValue) value(ActivationConfig.Value);
        }
        remove
        {
            m_onActivation -= value;
        }
    }

    protected void Activated(YandexAppMetricaConfig config)
    {
        ActivationConfig = config;
        if (m_onActivation != null) m_onActivation(config);
    }

    public abstract void ActivateWithConfiguration(YandexAppMetricaConfig config);
    public abstract void ResumeSession();
    public abstract void PauseSession();
    public abstract void ReportEvent(string message);
    public abstract void ReportEvent(string message, Dictionary<string, object> parameters);
    public abstract void ReportError(string condition, string stackTrace);
    public abstract void SetLocationTracking(bool enabled);
    public abstract void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates);
    public abstract string LibraryVersion { get; }
    public abstract int LibraryApiLevel { get; }
    public abstract void SetUserProfileID(string userProfileID);
    public abstract void ReportUserProfile(YandexAppMetricaUserProfile userProfile);
    public abstract void ReportRevenue(YandexAppMetricaRevenue revenue);
    public abstract void SetStatisticsSending(bool enabled);
    public abstract void SendEventsBuffer();
    public abstract void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action);
}
