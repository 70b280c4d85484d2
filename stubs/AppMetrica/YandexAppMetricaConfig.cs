// Stand-in for AppMetrica's YandexAppMetricaConfig: the activation settings; only the API key is
// kept here. Coordinates is the location type that SetLocation takes.
public struct YandexAppMetricaConfig
{
    public string ApiKey { get; private set; }

    public YandexAppMetricaConfig(string apiKey) : this()
    {
        ApiKey = apiKey;
    }

    public struct Coordinates
    {
    }
}
