/*
 * Ad action contract: a condition check for a named caller, plus OnUse and OnView hooks.
 */
namespace Assets.game.logic.ads.actions
{
  interface IAction
  {
    bool IsTrue(string caller);
    void OnUse();
    void OnView();
  }
}
