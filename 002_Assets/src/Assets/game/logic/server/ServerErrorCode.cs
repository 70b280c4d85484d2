/*
 * Three server error kinds: NotAuthenticated, AlreadyAuthenticated and a generic Error.
 */
namespace Assets.game.logic.server
{
	public enum ServerErrorCode
  {
    NotAuthenticated,
    AlreadyAuthenticated,
    Error
  }
}
