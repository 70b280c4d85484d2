// Stand-in for AppMetrica's BaseYandexAppMetrica: the reporter base that the first-commit
// YandexAppMetricaDummy copy overrides. OnActivation handlers run when the reporter is activated,
// and at once when they are added later. The members that only the copy overrides do nothing
// here. Compiled into Game because its members name the copies' types.
using System;
using System.Collections.Generic;

public abstract class BaseYandexAppMetrica : IYandexAppMetrica
{
    ConfigUpdateHandler m_onActivation;
    YandexAppMetricaConfig? m_config;

    public event ConfigUpdateHandler OnActivation
    {
        add
        {
            m_onActivation += value;
            if (m_config.HasValue) value(m_config.Value);
        }
        remove
        {
            m_onActivation -= value;
        }
    }

    protected void Activated(YandexAppMetricaConfig config)
    {
        m_config = config;
        if (m_onActivation != null) m_onActivation(config);
    }

    public abstract void ActivateWithConfiguration(YandexAppMetricaConfig config);
    public abstract void ReportEvent(string message);
    public abstract void ReportEvent(string message, Dictionary<string, object> parameters);

    public virtual void ResumeSession() { }
    public virtual void PauseSession() { }
    public virtual void ReportError(string condition, string stackTrace) { }
    public virtual void SetLocationTracking(bool enabled) { }
    public virtual void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates) { }
    public virtual string LibraryVersion { get { return null; } }
    public virtual int LibraryApiLevel { get { return 0; } }
    public virtual void SetUserProfileID(string userProfileID) { }
    public virtual void ReportUserProfile(YandexAppMetricaUserProfile userProfile) { }
    public virtual void ReportRevenue(YandexAppMetricaRevenue revenue) { }
    public virtual void SetStatisticsSending(bool enabled) { }
    public virtual void SendEventsBuffer() { }
    public virtual void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action) { }
}
