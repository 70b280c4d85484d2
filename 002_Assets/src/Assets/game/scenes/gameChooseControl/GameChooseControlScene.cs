/*
 * Shows the control-scheme choice screen with every header element hidden, and turns each of the
 * two choices into a saved control mode followed by the caller's callback.
 */
using Assets.game.views.gameChooseControl;
using System;

namespace Assets.game.scenes.gameChooseControl
{
      internal class GameChooseControlScene : SingleViewScene<GameChooseControlView, IGameChooseControl>
      {
            public GameChooseControlScene(Action callback)
            {
                  SetHeader(new HeaderState()
                  {
                        back = false,
                        gold = false,
                        ticket = false,
                        settings = false,
                        footer = false
                  });
                  CreateView(Defines.UI.GameChooseControl, CreateGameChooseControl(callback));
            }

            private IGameChooseControl CreateGameChooseControl(Action callback)
            {
                  // The first action stores Joystick and the second stores Finger. Each one saves
                  // before it calls back, so code run by the callback can already read the new
                  // mode.
                  return new GameChooseControl(() =>
                  {
                        Save(GameControlMode.Joystick);
                        callback();
                  }, () =>
                  {
                        Save(GameControlMode.Finger);
                        callback();
                  });
            }

            private void Save(GameControlMode mode)
            {
                  // The mode is persisted as the enum's integer value, so renumbering
                  // GameControlMode would change what an already saved value means.
                  UnityEngine.PlayerPrefs.SetInt("game_control_type", (int)mode);
            }
      }
}
