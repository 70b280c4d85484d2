// Stand-in for AppMetrica's AppMetrica object. In the game an AppMetrica object in the first scene
// activated the SDK; here Instance is a logging reporter, created and activated on first use.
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
                s_instance.ActivateWithConfiguration(new YandexAppMetricaConfig());
            }
            return s_instance;
        }
    }
}
