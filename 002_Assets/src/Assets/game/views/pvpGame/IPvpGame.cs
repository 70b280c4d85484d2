/*
 * PvP race model: a float list Progress, a writable MyProgress, a status text and the joystick
 * model.
 */
using System.Collections.Generic;
using Assets.game.views.game;
using DraneTro.Async;

namespace Assets.game.views.pvpGame
{
  public interface IPvpGame
  {
    IAtom<List<float>> Progress { get; }
    IMutableAtom<float> MyProgress { get; }
    IAtom<string> status { get; }
    IGameJoystickViewModel joystick { get; }
  }
}
