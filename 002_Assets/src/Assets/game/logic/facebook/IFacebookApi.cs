/*
 * Callback-style Facebook contract: each call reports its outcome through the Action delegates it
 * is given.
 */
using System;

namespace Assets.game.logic.facebook
{
		public interface IFacebookApi
		{
    void Initialize(Action callback);
    void CheckConnected(Action<bool> callback);
    void Connect(Action onConnected, Action onFailedToConnect);
  }
}
