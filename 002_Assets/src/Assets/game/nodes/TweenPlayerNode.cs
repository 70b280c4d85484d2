/*
 * A wiring node that plays a tween built from a TweenAsset, optionally on enable and in a loop,
 * and fires onCompleted when a non-looping run ends. Play, Cancel and Complete are inlets, and
 * each does nothing while the component is disabled. The asset receives this node when it creates
 * the tween, and GetInjection serves objects from the serialized entries.
 */
using System;
using DraneTro.Tweens;
using Klak.Wiring;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.nodes {

  [NodeOptions(title = "Tween Player", color = Klak.Wiring.NodeOptions.Color.Cyan)]
  [AddComponentMenu("Klak/Wiring/Custom/Tween Player")]
  public class TweenPlayerNode : NodeBase, ITweenAssetInjector {
    [Serializable]
    public class Entry
    {
      public string name;
      public string type;
      public UnityEngine.Object obj;
    }

    [SerializeField] private bool playOnEnable;
    [SerializeField] private bool looping;
    [SerializeField] private TweenAsset asset;
    [SerializeField] private Entry[] entries;
    [SerializeField, Outlet] private VoidEvent onCompleted;
    private TweenBase _baseTween;
    private TweenBase _currentTween;
    private bool _autoLoop;

    private void OnEnable() {
      if (playOnEnable) {
        Play();
      }
    }

    [Inlet]
    public void Play() {
      if (!enabled) return;

      _currentTween?.Cancel();
      _autoLoop = looping;

      // The base tween is built once and reused by later plays, so changes to asset after the
      // first play have no effect. Without an asset, an idle tween is used.
      if (_baseTween == null) {
        _baseTween = asset != null ? asset.CreateTween(this) : Tween.idle();
      }

      // Each play builds a new sequence around the cached base tween.
      _currentTween = Tween.sequence(_baseTween);
      _currentTween.externComplete = () => {
        // Looping replays through Play. Cancel and Complete clear _autoLoop first, so a run they
        // end does not restart.
        if (_autoLoop) {
          Play();
        }
        else {
          onCompleted?.Invoke();
        }
      };

      gameObject.StartTween(_currentTween);
    }

    [Inlet]
    public void Cancel() {
      if (!enabled) return;

      _autoLoop = false;
      _currentTween?.Cancel();
    }

    [Inlet]
    public void Complete() {
      if (!enabled) return;

      _autoLoop = false;
      _currentTween?.Complete();
    }

    public UnityEngine.Object GetInjection<T>(string injectionName) where T : UnityEngine.Object
    {
      var typeFullName = typeof(T).FullName;
      foreach (var entry in entries)
      {
        // Both the name and the full type name of T must match, and the first matching entry wins.
        // If none matches, an ArgumentException is thrown.
        if (entry.name == injectionName && entry.type == typeFullName) return entry.obj;
      }

      throw new ArgumentException("Injection with name " + injectionName + " of type " + typeof(T).Name + " not found");
    }
  }
}
