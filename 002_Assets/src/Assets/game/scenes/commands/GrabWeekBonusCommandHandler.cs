using Assets.game;
using Assets.game.scenes.commands;

namespace Assets.game.scenes.commands
{
	/// <summary>
	/// This must stay equal to the GrabWeekBonusCommand entry registered in IL2CPPGenerated.
	/// </summary>
	[CommandHandler(typeof(GrabWeekBonusCommand))]
	public class GrabWeekBonusCommandHandler : BaseClientSceneCommandHandler
	{
	}
}
