/*
 * Carries a finished level's outcome to IAppRouter.OpenGameResult: the level, its old and new star
 * counts, the awards, and two flags that switch off ads.
 */
using Assets.game.model.levels;
using Assets.game.model.shared.award;

namespace Assets.game
{
  public struct GameResultBundle
  {
    public int levelNum;
    public LevelDef levelDef;
    public int oldStars;
    public int newStars;
    public AwardDef[] awards;
    public bool forceNoGameDoubleAd;
    public bool forceNoInterstialAd;
  }
}
