/*
 * Arguments for the obsolete OpenLevelInfo route: the level number and its LevelDef.
 */
using Assets.game.model.levels;

namespace Assets.game
{
  struct LevelInfoBundle
  {
    public int levelNum;
    public LevelDef levelDef;
  }
}
