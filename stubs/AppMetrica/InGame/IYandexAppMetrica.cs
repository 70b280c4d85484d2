// Stand-in for AppMetrica's IYandexAppMetrica: the reporter that AppMetrica.Instance gives. Compiled
// into Game because its members name the first-commit AppMetrica copies' types.
using System.Collections.Generic;

public interface IYandexAppMetrica
{
    event ConfigUpdateHandler OnActivation;

    void ActivateWithConfiguration(YandexAppMetricaConfig config);

    void ReportEvent(string message);

    void ReportEvent(string message, Dictionary<string, object> parameters);
}
