/*
 * Gives each enable a fresh CompositeDisposable and passes it to Bind for subscriptions. OnDisable
 * disposes it, which ends everything Bind added.
 */
using Klak.Wiring;
using UniRx;

namespace Assets.game {
  public abstract class BinderNodeBase : NodeBase {
    private CompositeDisposable _disposable;

    /// <summary>
    ///   Handles binding for rx stuff
    /// </summary>
    protected abstract void Bind(CompositeDisposable disposable);

    protected virtual void OnEnable() {
      _disposable = new CompositeDisposable();
      Bind(_disposable);
    }

    protected virtual void OnDisable() {
      _disposable.Dispose();
    }
  }
}
