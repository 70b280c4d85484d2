/*
 * Empty model class used as GameDoorView's model type.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.game
{
    public class GameDoorViewModel
	{
	}
}
