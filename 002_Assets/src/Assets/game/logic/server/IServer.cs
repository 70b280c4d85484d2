/*
 * Server session contract: sign-in through Google Play or Game Center, logout, VK linking, and
 * upload and download of user data, each returning a Future, plus flags for the authentication
 * state and for changed server data.
 */
namespace Assets.game.logic.server
{
  public interface IServer
  {
    bool isAuthenticated { get; }
    bool isUserDataChangedOnServer { get; }
    DraneTro.Async.Future AuthGooglePlay(string token);
    DraneTro.Async.Future AuthGameCenter(string token);
    DraneTro.Async.Future Logout();
    DraneTro.Async.Future DownloadUserData();
    DraneTro.Async.Future UploadUserData();
    DraneTro.Async.Future LinkVK(string token);
  }
}
