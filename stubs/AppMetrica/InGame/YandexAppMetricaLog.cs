// Stand-in for the AppMetrica SDK's device reporters: each call is written to the log and nothing
// is sent. Compiled into Game because it names the first-commit AppMetrica copies' types.
using System.Collections.Generic;
using Stubs;
using UnityEngine;

public class YandexAppMetricaLog : BaseYandexAppMetrica
{
    public override void ActivateWithConfiguration(YandexAppMetricaConfig config)
    {
        Debug.Log("AppMetrica.ActivateWithConfiguration");
        Activated(config);
    }

    public override void ReportEvent(string message)
    {
        Debug.Log("AppMetrica.ReportEvent " + message);
    }

    public override void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Debug.Log("AppMetrica.ReportEvent " + message + " " + LogText.Format(parameters));
    }
}
