/*
 * Carries the onMove callback that GameJoystickView calls with the stick direction, and with zero
 * on release.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
    public class GameJoystickViewModel : IGameJoystickViewModel
    {
        public Action<Vector2> onMove { get; private set; }

        public GameJoystickViewModel(Action<Vector2> onMove)
        {
            this.onMove = onMove;
        }
    }
}
