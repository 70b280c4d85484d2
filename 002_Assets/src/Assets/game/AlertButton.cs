/*
 * Names the three outcomes of an alert, which IAppRouter.Alert resolves to.
 */
namespace Assets.game
{
  enum AlertButton
  {
    Cancel,
    Positive,
    Negative
  }
}
