/*
 * Runs a scene through four states, Pause, Unfocus, Focus and Destroy, driven by scene events. An
 * event that skips a state first steps through the states in between, so the subclass hooks fire
 * in lifecycle order. Gaining focus reapplies the header layout stored by SetHeader. Two per-scene
 * caches let subclasses build values once per name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DraneTro.Unity;
using OEPFramework;

namespace Assets.game.scenes
{
	internal abstract class AppSceneBase : LoopBehaviour, IAppScene
	{
		private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
		private readonly IAppContext m_context = Locator.Resolve<IAppContext>();

		/// <summary>
		/// Scenes start paused, so a first Focus event passes through Resume before focusing.
		/// </summary>
		private SceneState m_state = SceneState.Pause;
		private Dictionary<string, Dictionary<object, object>> m_dictCache = new Dictionary<string, Dictionary<object, object>>();
		private Dictionary<string, object> m_cache = new Dictionary<string, object>();

		public struct HeaderState
		{
			public bool back;
			public bool gold;
			public bool ticket;
			public bool energy;
			public bool settings;
			public bool footer;
		}

		/// <summary>
		/// Null until a subclass calls SetHeader; while null, focusing leaves the context header
		/// untouched.
		/// </summary>
		private HeaderState? m_headerState;

		public SceneState sceneState { get { return m_state; } }

		public IAppRouter router { get { return m_router; } }
		public IAppContext context { get { return m_context; } }

		protected virtual void OnBack()
		{
			router.RouteBack(this);
		}

		protected virtual void OnPause() {}
		protected virtual void OnResume() {}
		protected virtual void OnFocus() {}
		protected virtual void OnFocusLost() {}

		void IAppScene.Back()
		{
			this.OnBack();
		}

		#region unsafe
		void IScene.ApplySceneEvent(SceneEvent sceneEvent)
		{
			// Transitions that are wrong for the current state are only logged by
			// HandleInvalidEvent; only a value outside the five cases throws.
			switch (sceneEvent)
			{
				case SceneEvent.Resume:
					this.ApplyResume();
					break;
				case SceneEvent.Focus:
					this.ApplyFocus();
					break;
				case SceneEvent.Unfocus:
					this.ApplyUnfocus();
					break;
				case SceneEvent.Pause:
					this.ApplyPause();
					break;
				case SceneEvent.Destroy:
					this.ApplyDestroy();
					break;
				default:
					throw new ArgumentException("Invalid sceneEvent " + sceneEvent);
			}
		}
		#endregion

		private void ApplyResume()
		{
			switch (this.sceneState)
			{
				case SceneState.Pause:
					// The state changes before the hook runs, so OnResume already sees Unfocus in
					// sceneState.
					this.TransferState(SceneState.Unfocus);
					this.OnResume();
					break;
				case SceneState.Destroy:
					this.HandleInvalidEvent(SceneEvent.Resume);
					break;
				case SceneState.Focus:
					this.HandleInvalidEvent(SceneEvent.Resume);
					break;
				case SceneState.Unfocus:
					break;
			}
		}

		private void ApplyFocus()
		{
			switch (this.sceneState)
			{
				case SceneState.Pause:
					// From Pause, focusing first resumes, firing OnResume, then falls through to
					// the Unfocus case to reach Focus and fire OnFocus.
					this.ApplyResume();
					goto case SceneState.Unfocus;
				case SceneState.Unfocus:
					this.TransferState(SceneState.Focus);
					this.OnFocus();

					// Applied after OnFocus, so the context header ends up matching the last
					// SetHeader call made inside OnFocus.
					this.SetHeaderEnabled();
					break;
				case SceneState.Destroy:
					this.HandleInvalidEvent(SceneEvent.Focus);
					break;
				case SceneState.Focus:
					break;
			}
		}

		private void ApplyUnfocus()
		{
			switch (this.sceneState)
			{
				case SceneState.Pause:
					this.HandleInvalidEvent(SceneEvent.Unfocus);
					break;
				case SceneState.Destroy:
					this.HandleInvalidEvent(SceneEvent.Unfocus);
					break;
				case SceneState.Unfocus:
					break;
				case SceneState.Focus:
					this.TransferState(SceneState.Unfocus);
					this.OnFocusLost();
					break;
			}
		}

		private void ApplyPause()
		{
			switch (this.sceneState)
			{
				case SceneState.Pause:
					break;
				case SceneState.Destroy:
					this.HandleInvalidEvent(SceneEvent.Pause);
					break;
				case SceneState.Focus:
					this.ApplyUnfocus();
					goto case SceneState.Unfocus;
				case SceneState.Unfocus:
					this.TransferState(SceneState.Pause);
					this.OnPause();
					break;
			}
		}

		private void ApplyDestroy()
		{
			switch (this.sceneState)
			{
				case SceneState.Destroy:
					break;
				case SceneState.Unfocus:
					this.ApplyPause();
					goto case SceneState.Pause;
				// Destroy from Focus runs Focus to Unfocus (OnFocusLost), Unfocus to Pause
				// (OnPause), then Pause to Destroy and Drop, so teardown passes through the pause
				// hooks.
				case SceneState.Focus:
					this.ApplyUnfocus();
					goto case SceneState.Unfocus;
				case SceneState.Pause:
					this.TransferState(SceneState.Destroy);
					this.Drop();
					break;
			}
		}

		private void TransferState(SceneState state)
		{
			m_state = state;
		}

		private void HandleInvalidEvent(SceneEvent sceneEvent)
		{
			Debug.LogErrorFormat("Cannot {0} scene {1} in {2} state", sceneEvent, this.GetType().Name, this.sceneState);
		}

		protected void SetHeader(HeaderState state)
		{
			m_headerState = state;

			// Outside Focus the state is only stored and is applied on the next focus.
			if (m_state == SceneState.Focus)
			{
				SetHeaderEnabled();
			}
		}

		private void SetHeaderEnabled()
		{
			if(!m_headerState.HasValue) return;

			var state = m_headerState.Value;
			context.SetHeaderEnabled(state.back, state.gold, state.ticket, state.energy, state.settings, state.footer);
		}

		protected T Cached<TKey, T>(string cacheName, TKey key, Func<TKey, T> factory)
		{
			// Each cacheName owns its own dictionary, so equal keys under different names don't
			// collide. The factory runs once per name and key, and a null key throws from
			// Dictionary. The final cast throws if one name is used with two value types.
			if (!m_dictCache.TryGetValue(cacheName, out var cache))
				m_dictCache.Add(cacheName, cache = new Dictionary<object, object>());

			if (!cache.TryGetValue(key, out object value))
			{
				value = factory(key);
				cache.Add(key, value);
			}

			return (T)value;
		}
		
		protected T Cached<T>(string cacheName, Func<T> factory)
		{
			// Here the value sits directly under cacheName, so the factory runs only on the first
			// call for that name.
			if (!m_cache.TryGetValue(cacheName, out var cache))
				m_cache.Add(cacheName, cache = factory());

			return (T)cache;
		}
	}
}
