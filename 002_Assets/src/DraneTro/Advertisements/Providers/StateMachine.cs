/*
 * Maps each (state, trigger) pair to a handler that returns the next state. Subclasses register
 * handlers in their constructor through On(trigger).At(state, handler), and registering the same
 * pair twice throws. Trigger looks up the pair for the current state, runs its handler and stores
 * the result. An unregistered pair is logged and returns false, leaving the state unchanged.
 * StartTimer schedules a Trigger call after a delay.
 */
using System;
using System.Collections.Generic;
using DraneTro.Async;
using DraneTro.Logging;
using UnityEngine;

namespace DraneTro.Advertisements.Providers
{
	internal class StateMachine<TState, TTrigger>
	{
		readonly ILog _log;
		TState _state;
		/// <summary>
		/// Keys are compared through the nested Comparer, which calls Equals on the state and the
		/// trigger separately.
		/// </summary>
		Dictionary<KeyValuePair<TState, TTrigger>, Func<TState>> _dict =
			new Dictionary<KeyValuePair<TState, TTrigger>, Func<TState>>(new Comparer());

		public StateMachine(ILog log, TState state)
		{
			_log = log;
			_state = state;
		}

		void Add(TState state, TTrigger trigger, Func<TState> action)
		{
			var key = new KeyValuePair<TState, TTrigger>(state, trigger);
			if (_dict.ContainsKey(key))
				throw new InvalidOperationException($"{state}>{trigger} pair already registered");
			_dict.Add(key, action);
		}

		protected bool CanTrigger(TTrigger trigger)
		{
			var key = new KeyValuePair<TState, TTrigger>(_state, trigger);
			return _dict.ContainsKey(key);
		}

		/// <summary>
		/// The handler runs before _state is assigned, so a nested Trigger made inside a handler
		/// still sees the old state. Its result is then overwritten when the outer handler returns.
		/// </summary>
		protected bool Trigger(TTrigger trigger)
		{
			var key = new KeyValuePair<TState, TTrigger>(_state, trigger);
			if (!_dict.TryGetValue(key, out var action))
			{
				_log.ErrorFormat("Cannot trigger {0} at {1} state", trigger, _state);
				return false;
			}
			_state = action.Invoke();
			_log.DebugFormat("{0}->{1}->{2}", key.Key, key.Value, _state);
			return true;
		}

		/// <summary>
		/// Any timer already in the slot is disposed first. A null span only does that disposal and
		/// schedules nothing.
		/// </summary>
		protected void StartTimer(ref Timer timer, TimeSpan? span, TTrigger trigger)
		{
			timer?.Dispose();
			if (span != null)
			{
				timer = Timer.Delayed((float)span.Value.TotalSeconds, () => Trigger(trigger));
			}
		}

		protected void ClearTimer(ref Timer timer)
		{
			timer?.Dispose();
			timer = null;
		}

		protected Builder On(TTrigger trigger) => new Builder(this, trigger);

		protected class Builder
		{
			readonly StateMachine<TState, TTrigger> _machine;
			readonly TTrigger _trigger;

			public Builder(StateMachine<TState, TTrigger> machine, TTrigger trigger)
			{
				_machine = machine;
				_trigger = trigger;
			}

			public Builder At(TState state, Func<TState> action)
			{
				_machine.Add(state, _trigger, action);
				return this;
			}
		}

		class Comparer : IEqualityComparer<KeyValuePair<TState, TTrigger>>
		{
			public bool Equals(KeyValuePair<TState, TTrigger> x, KeyValuePair<TState, TTrigger> y)
			{
				return x.Key.Equals(y.Key) && x.Value.Equals(y.Value);
			}

			public int GetHashCode(KeyValuePair<TState, TTrigger> obj)
			{
				// Shifting the trigger hash keeps equal hashes from cancelling. With both hashes
				// 1, a plain XOR gives 0, but 1 ^ (1 << 2) = 5.
				return obj.Key.GetHashCode() ^ (obj.Value.GetHashCode() << 2);
			}
		}
	}
}
