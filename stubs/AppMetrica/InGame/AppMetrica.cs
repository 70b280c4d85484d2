// Stand-in for AppMetrica's AppMetrica object. In the game an AppMetrica object in the first scene
// activated the SDK; here Instance is created on first use and activated at once, with no API key.
// Compiled into Game because its reporter names the first-commit AppMetrica copies' types.
public static class AppMetrica
{
    static IYandexAppMetrica s_instance;

    public static IYandexAppMetrica Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new YandexAppMetricaLog();
                s_instance.ActivateWithConfiguration(new YandexAppMetricaConfig(string.Empty));
            }
            return s_instance;
        }
    }
}
