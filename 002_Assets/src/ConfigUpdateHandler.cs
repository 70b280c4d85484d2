/// <summary>
/// Callback that receives an updated YandexAppMetricaConfig.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
