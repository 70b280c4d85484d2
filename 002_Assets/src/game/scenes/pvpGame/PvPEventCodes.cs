/*
 * Byte-backed PvP event codes numbered 100 through 104, so each fits one byte.
 */
namespace game.scenes.pvpGame
{
    public enum PvPEventCodes : byte
    {
        CharacterSkinChangedEvent = 100,
        PvPGameStateChangedEvent = 101,
        CharacterNicknameChanged = 102,
        CharacterBotParametersChanaged = 103,
        PlayerStateChanaged = 104
    }
}
