/// <summary>
/// Whether the jetpack is firing; JetPackUI sets it while its button is held and time is left.
/// </summary>
public class JetPack
{
    public static bool use;
}
