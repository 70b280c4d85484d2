/*
 * Small rule engine for ads. RegisterVariable maps names to int getters. RegisterActions turns
 * each AdsActionDef into an IAction via CreateAction and stores the array under a key.
 * CheckActions passes only if every action for a key is true. UseActions and ViewActions forward
 * those events to each action. CompareNumberAction reads variables back through GetVariable, so
 * variables must be registered before the first check, though not before RegisterActions.
 */
using System;
using System.Collections.Generic;
using DraneTro.Async;
using DraneTro.Logging;

namespace Assets.game.logic.ads {
	using model.ads;
	using actions;

	internal class AdsEngine {
		private Dictionary<string, IAction[]> m_actions = new Dictionary<string, IAction[]>();
		private Dictionary<string, Func<int>> m_numberVariables = new Dictionary<string, Func<int>>();

		public void RegisterVariable(string name, Func<int> getter) {
			m_numberVariables.Add(name, getter);
		}

		/// <summary>
		/// Polls CheckActions every intervalSeconds and calls callback once, the first time it
		/// passes. While the check keeps failing, it keeps rescheduling itself.
		/// </summary>
		public void OnActionsChecked(string key, float intervalSeconds, Action callback) {
			Action func = null;
			func = () => {
				if (CheckActions(key)) {
					callback();
				} else Timer.Delayed(intervalSeconds, func);
			};
			Timer.Run(func);
		}

		public void RegisterActions(string key, AdsItemDef def) {
			var actions = new IAction[def.actions.Length];
			for (int i = 0; i < actions.Length; i++) {
				actions[i] = CreateAction(def.actions[i]);
			}

			// A duplicate key throws ArgumentException from Dictionary.Add.
			m_actions.Add(key, actions);
		}

		public int GetVariable(string name) {
			Func<int> getter;
			if (!m_numberVariables.TryGetValue(name, out getter)) throw new ArgumentOutOfRangeException("name", "Variable name " + name + " not registered");

			return getter();
		}

		/// <summary>
		/// An empty action list passes. The loop stops at the first false, so later actions are
		/// neither evaluated nor logged.
		/// </summary>
		public bool CheckActions(string name) {
			IAction[] actions;
			if (!m_actions.TryGetValue(name, out actions)) throw new ArgumentOutOfRangeException("name", name);

			foreach (var action in actions) {
				if (!action.IsTrue(name)) return false;
			}
			return true;
		}

		public void UseActions(string name) {
			IAction[] actions;
			if (!m_actions.TryGetValue(name, out actions)) throw new ArgumentOutOfRangeException("name", name);

			foreach (var action in actions) {
				action.OnUse();
			}
		}

		public void ViewActions(string name) {
			IAction[] actions;
			if (!m_actions.TryGetValue(name, out actions)) throw new ArgumentOutOfRangeException("name", name);

			foreach (var action in actions) {
				action.OnView();
			}
		}

		private IAction CreateAction(AdsActionDef def) {
			switch (def.type) {
				case "compare":
					return new CompareNumberAction(def, this);
				case "interval_minutes":
					return new IntervalMinutesAction(def);
				case "roulette_gold_fee_percent":
					return new RouletteGoldFeePercentAction(def);
			}
			// An unknown type throws during RegisterActions, so one bad definition fails the whole
			// Ads constructor.
			throw new ArgumentOutOfRangeException("type", def.type);
		}
	}
}
