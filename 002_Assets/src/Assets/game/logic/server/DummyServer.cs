/*
 * Implements IServer without any server. Every call immediately returns Future.Value(), and both
 * status flags are always false, so the game runs as an unauthenticated player whose data never
 * changes remotely.
 */
#region

using DraneTro.Async;

#endregion

namespace Assets.game.logic.server
{
    public class DummyServer : IServer
    {
        public bool isAuthenticated { get { return false; } }
        public bool isUserDataChangedOnServer  { get { return false; } }

        public Future AuthGooglePlay(string token)
        {
            return Future.Value();
        }

        public Future AuthGameCenter(string token)
        {
            return Future.Value();
        }

        public Future LinkVK(string token)
        {
            return Future.Value();
        }

        public Future Logout()
        {
            return Future.Value();
        }

        public Future DownloadUserData()
        {
            return Future.Value();
        }

        public Future UploadUserData()
        {
            return Future.Value();
        }
    }
}
