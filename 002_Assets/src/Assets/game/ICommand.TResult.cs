namespace Assets.game
{
	/// <summary>
	/// Marks a command whose handler returns a TResult.
	/// </summary>
	public interface ICommand<TResult>
	{
	}
}
