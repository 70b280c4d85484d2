/*
 * Keeps per-key tutorial completion flags as bool atoms in local storage under "Tutor." plus the
 * key. Get creates an Item on first request and caches it, so repeated calls for a key share one
 * atom. Complete only writes and logs the first time, and later calls return at once. Once
 * written, the stored flag makes later runs see the step as completed.
 */
namespace Assets.game.logic.tutorial {
	using System.Collections.Generic;
	using CodeStage.AntiCheat.ObscuredTypes;
	using DraneTro.Async;
	using DraneTro.Logging;
	using DraneTro.Storage;
	using DraneTro.Unity;

	internal class Tutorial {
		public class Item {
			private readonly IStorage m_localStorage;
			private readonly string m_key;
			private readonly IMutableAtom<ObscuredBool> m_completed;

			public bool completed { get { return m_completed.value; } }

			public Item(IStorage localStorage, string key) {
				m_localStorage = localStorage;
				m_key = "Tutor." + key;
				m_completed = AtomStorage.BoolValue(localStorage, m_key, false);
			}

			public void Complete() {
				if (completed) return;
				m_completed.value = true;
				m_log.DebugFormat("Tutorial {0} completed", m_key);
			}
		}

		private static readonly ILog m_log = LogManager.GetLogger(typeof(Tutorial));
		private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
		private readonly Dictionary<string, Item> m_items = new Dictionary<string, Item>();

		public Tutorial.Item Get(string key) {
			Tutorial.Item item;
			if (!m_items.TryGetValue(key, out item)) m_items.Add(key, item = new Item(m_localStorage, key));
			return item;
		}
	}
}
