/*
 * Selects how an alert is presented; IAppRouter.Alert defaults to Default.
 */
namespace Assets.game
{
  public enum AlertMode
  {
    Default,
    Ads
  }
}
