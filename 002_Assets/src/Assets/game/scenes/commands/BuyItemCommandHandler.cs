using Assets.game;
using Assets.game.scenes;
using Assets.game.scenes.commands;

namespace Assets.game.scenes.commands
{
	/// <summary>
	/// This must stay equal to the BuyItemCommand entry registered in IL2CPPGenerated.
	/// </summary>
	[CommandHandler(typeof(BuyItemCommand))]
	public class BuyItemCommandHandler : BaseClientSceneCommandHandler
	{
	}
}
