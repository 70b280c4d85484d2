/*
 * IFacebookApi backed by the Facebook Unity SDK. Initialize runs FB.Init only when the SDK is not
 * yet initialized, then activates the app and calls callback. If init completes without
 * initializing, it only logs an error and never calls callback. Connect skips login when already
 * logged in. Otherwise it requests the email read permission and chooses the callback from
 * FB.IsLoggedIn once the login result arrives.
 */
using System;
using System.Linq;
using Facebook.Unity;
using Debug = UnityEngine.Debug;

namespace Assets.game.logic.facebook {
	public class FacebookApi : IFacebookApi {
		public void Initialize(Action callback) {
			if (!FB.IsInitialized) {
				FB.Init(() => {
					if (FB.IsInitialized) {
						FB.ActivateApp();
						callback();
					} else {
						Debug.LogError("Failed to Initialize the Facebook SDK");
					}
				}, isGameShown => {});
			} else {
				FB.ActivateApp();
				callback();
			}
		}

		public void CheckConnected(Action<bool> callback) {
			callback(FB.IsLoggedIn);
		}

		public void Connect(Action onConnected, Action onFailedToConnect) {
			if (FB.IsLoggedIn) {
				onConnected();
				return;
			}
			var perms = new [] {"email"};
			
			FB.LogInWithReadPermissions(perms, result => {
				if (FB.IsLoggedIn) {
					// Whether email was granted is only logged. onConnected runs either way.
					var canReadEmail = AccessToken.CurrentAccessToken.Permissions.Contains("email");
					var userId = AccessToken.CurrentAccessToken.UserId;
					Debug.Log(string.Format("FB loggedIn:canReadEmail={0}, userId={1}", canReadEmail, userId));
					onConnected();
				} else {
					onFailedToConnect();
				}
			});
		}
	}
}
