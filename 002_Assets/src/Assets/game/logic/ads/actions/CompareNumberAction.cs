/*
 * Rule that compares an engine variable, minus an offset, with def.value using the comparator
 * named in def.comp. With afterUse "restart", each use or view sets the offset to the current
 * value, so the count starts again from there. Example: sessions_count is 10 when an ad is used,
 * so the offset becomes 10. Under greater_or_equal 3 the compared value is 0, and the rule passes
 * again once sessions_count reaches 13.
 */
using System;
using DraneTro.Logging;

namespace Assets.game.logic.ads.actions {
	using model.ads;

	internal class CompareNumberAction : IAction {
		/// <summary>
		/// Stringify renders the failing relation, the negation of IsTrue, for the log.
		/// GreaterOrEqual with 2 and 5 gives "2 &lt; 5".
		/// </summary>
		interface IComp {
			bool IsTrue(int a, int b);
			string Stringify(int a, int b);
		}

		class GreaterOrEqual : IComp {
			public bool IsTrue(int a, int b) {
				return a >= b;
			}

			public string Stringify(int a, int b) {
				return a + " < " + b;
			}
		}

		class Equal : IComp {
			public bool IsTrue(int a, int b) {
				return a == b;
			}

			public string Stringify(int a, int b) {
				return a + " != " + b;
			}
		}

		class LessOrEqual : IComp {
			public bool IsTrue(int a, int b) {
				return a <= b;
			}

			public string Stringify(int a, int b) {
				return a + " > " + b;
			}
		}

		private readonly AdsActionDef m_def;
		private readonly AdsEngine m_ads;
		private readonly IComp m_comp;
		/// <summary>
		/// Starts at 0, so until the first restart the raw variable value is compared.
		/// </summary>
		private int m_offset;
		private int m_comparedValue;
		private static readonly ILog m_log = LogManager.GetLogger("Ads");

		public string name {
			get { return m_def.name; }
		}

		public CompareNumberAction(AdsActionDef def, AdsEngine ads) {
			m_def = def;
			m_ads = ads;

			// Only null is caught here. An unregistered name throws later, from GetVariable, on
			// the first check.
			if (def.variable == null) 
				throw new ArgumentNullException("variable", "null at " + name);

			switch (def.comp) {
				case "greater_or_equal":
					m_comp = new GreaterOrEqual();
					break;
				case "equal":
					m_comp = new Equal();
					break;
				case "less_or_equal":
					m_comp = new LessOrEqual();
					break;
				default:
					throw new ArgumentOutOfRangeException("comp", def.comp + " at " + name);
			}
		}

		public bool IsTrue(string caller) {
			// The result of the subtraction is kept in a field so the log line can show the value
			// that was actually compared.
			m_comparedValue = GetValue() - m_offset;
			if (m_comp.IsTrue(m_comparedValue, m_def.value)) return true;

			m_log.DebugFormat("{0} locked by {1}: {2}", caller, m_def.name, m_comp.Stringify(m_comparedValue, m_def.value));
			return false;
		}

		/// <summary>
		/// A null afterUse leaves the offset alone. Any value other than "restart" throws, but only
		/// at use or view time, not at construction.
		/// </summary>
		public void OnUse() {
			switch (m_def.afterUse) {
				case "restart":
					m_offset = GetValue();
					break;
				case null:
					break;
				default:
					throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
			}
		}

		public void OnView() {
			switch (m_def.afterUse) {
				case "restart":
					m_offset = GetValue();
					break;
				case null:
					break;
				default:
					throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
			}
		}

		private int GetValue() {
			return m_ads.GetVariable(m_def.variable);
		}
	}
}
