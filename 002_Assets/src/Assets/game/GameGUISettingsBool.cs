/*
 * Serializable holder of two flags, enableGame and enableMenu, with no logic of its own.
 */
using System;

namespace Assets.game
{
    [Serializable]
    public class GameGUISettingsBool
    {
        public bool enableGame;
        public bool enableMenu;
    }
}
