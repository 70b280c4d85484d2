// Stand-in for AppMetrica's YandexAppMetricaConfig: the activation settings, of which the game
// reads none. Coordinates is the location type that SetLocation takes.
public struct YandexAppMetricaConfig
{
    public struct Coordinates
    {
    }
}
