// Stand-in for the AppMetrica SDK's device reporters: each call is written to the log and nothing
// is sent. Compiled into Game because it names the first-commit AppMetrica copies' types.
using System.Collections;
using System.Collections.Generic;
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
        Debug.Log("AppMetrica.ReportEvent " + message + " " + Format(parameters));
    }

    // Nested dictionaries are written out too, as the game nests its event parameters.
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
