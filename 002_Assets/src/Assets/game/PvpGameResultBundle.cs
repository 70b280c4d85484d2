/*
 * Arguments for IAppRouter.OpenPvpGameResult: the finishing position, the rating and the awards.
 */
using Assets.game.model.shared.award;

namespace Assets.game
{
  public struct PvpGameResultBundle
  {
    public int position;
    public int rating;
    public AwardDef[] awards;
  }
}
