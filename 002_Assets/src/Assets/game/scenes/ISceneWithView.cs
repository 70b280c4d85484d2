/*
 * A scene that also exposes its view and a name for analytics.
 */
using Assets.game.views.currencies;
using DraneTro.Unity;

namespace Assets.game.scenes
{
  public interface ISceneWithView : IScene
  {
    DraneTro.Arch.View.IView view { get; }
    string analyticsName { get; }
  }
}
