/*
 * A countdown driven through Future.DoWhile. Refresh subtracts frame time from the remaining
 * seconds and reports the rounded value, and Complete becomes true once time reaches zero. Start
 * rearms the timer; after Destroy, Refresh returns false.
 */
using System;
using DraneTro;
using UnityEngine;
using DraneTro.Async;

namespace Assets.game.scenes.pvpGame
{
	public class PvpTimer
	{
		public bool Complete { get { return _complete; } }
		public float TimeValue => _time;
		
		#region Fields

		private readonly Action<int> _onTimer;
		private bool _destroyed;
		
		private float _time;
		private bool _complete;
		
		#endregion
		
		#region Constructors: public

		public PvpTimer(Action<int> onTimer)
		{
			_onTimer = onTimer;
			// The callback fires once with 0 during construction, before any Start.
			_onTimer(0);
			
			Future.DoWhile(Refresh);
		}
		
		#endregion
		
		#region Methods: public

		public void Start(float seconds)
		{
			_time = seconds;
			_complete = false;
		}

		private bool Refresh()
		{
			if (_destroyed) return false;
			
			if (_time > 0)
			{
				_time -= Time.deltaTime;
				_onTimer(Mathf.RoundToInt(_time));
				_complete = false;
				return true;
			}

			_complete = true;
			return true;
		}

		public void Destroy()
		{
			_destroyed = true;
		}
		#endregion
	}
}
