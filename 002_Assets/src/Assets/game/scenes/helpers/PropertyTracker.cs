/*
 * Polls a getter and reports whether its value differs from the previous poll, comparing
 * null-safely and storing each new value.
 */
using System;

namespace Assets.game.scenes.helpers  {
	
	class PropertyTracker<T> {
		readonly Func<T> m_func;
		T m_value;

		public PropertyTracker(Func<T> func) {
			m_func = func;
			m_value = m_func();
		}

		public bool Changed() {
			var newValue = m_func();
			var ret = !AreEquals(ref newValue, ref m_value);
			m_value = newValue;
			return ret;
		}
		
		static bool AreEquals(ref T a, ref T b) {
			return a == null ? b == null : a.Equals(b);
		}
	}

}
