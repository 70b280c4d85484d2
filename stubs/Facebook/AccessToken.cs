// Stand-in for the Facebook SDK's AccessToken: the player is never logged in here, so there is no
// current token.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get { return null; } }

        public IEnumerable<string> Permissions { get; private set; }

        public string UserId { get; private set; }
    }
}
