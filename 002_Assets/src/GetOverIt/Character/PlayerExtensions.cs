using Photon.Realtime;

namespace GetOverIt.Character
{
    /// <summary>
    /// Reads a player's custom properties, such as the outfit keys "c", "h" and "b" that PvpManager
    /// writes on joining a room.
    /// </summary>
    public static class PlayerExtensions
    {
        /// <summary>
        /// The property as text, or the default when the player or the key is missing.
        /// </summary>
        public static string GetValue(this Player player, string key, string defaultValue)
        {
            var value = player == null ? null : player.CustomProperties[key];
            return value == null ? defaultValue : value.ToString();
        }
    }
}
