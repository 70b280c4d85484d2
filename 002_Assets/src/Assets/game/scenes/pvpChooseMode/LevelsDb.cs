/*
 * Holds the multiplayer configuration as a Unity ScriptableObject asset: the PvP settings, the PvP
 * and race maps, the available game modes and the bot configuration. Each field is set in the
 * editor and exposed through a read-only accessor.
 */
using Assets.game.model.levels;
using Assets.game.scenes.pvpGame;
using UnityEngine;
using _GetOverIt.Content._Programmers.Scripts.Character.Bot;

namespace Assets.game.scenes.pvpChooseMode
{
    [CreateAssetMenu(menuName = "LevelsDb", fileName = "LevelsDb")]
    public class LevelsDb : ScriptableObject
    {
        public static LevelsDb Load()
        {
            // The path is relative to a Resources folder. Unity returns null when no LevelsDb
            // asset exists at that path.
            return Resources.Load<LevelsDb>("config/MultiplayerLevelsDb");
        }

        [SerializeField] private PvPSettings _settings = null;
        [Header("Maps")]
        [SerializeField] private LevelDef _pvp = null;
        [SerializeField] private LevelDef _race = null;
        /// <summary>
        /// PvpChooseModeScene picks an entry from this array by GameType using First, which throws
        /// when no entry has the requested type.
        /// </summary>
        [SerializeField] private GameModeDefinition[] _pvpGameModes = null;
        
        [SerializeField] BotConfiguration _botConfiguration = null;
        public BotConfiguration BotConfiguration => _botConfiguration;

        public PvPSettings Settings
        {
            get { return _settings; }
        }

        public LevelDef Pvp
        {
            get { return _pvp; }
        }

        public LevelDef Race
        {
            get { return _race; }
        }

        public GameModeDefinition[] GameModes {
            get { return _pvpGameModes; }
        }
    }
}
