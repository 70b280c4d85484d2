/*
 * Animated view typed on GameDoorViewModel, with no members beyond its base.
 */
using Assets.game.views.store.items;
#pragma warning disable 649
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameDoorView : UIAnimatedView<GameDoorViewModel>
    {

    }
}
