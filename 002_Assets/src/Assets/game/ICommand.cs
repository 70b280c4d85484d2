namespace Assets.game
{
	/// <summary>
	/// Marks a command that returns no result; IAppContext.ExecuteCommand finds its handler by the
	/// command's exact type.
	/// </summary>
	public interface ICommand
	{
	}
}
