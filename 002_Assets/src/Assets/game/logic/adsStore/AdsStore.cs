/*
 * Keeps stored per-key counters, each under a storage key prefixed with "as.", and reports how
 * much of a limit remains. GetAtom creates an atom on the first use of a key and caches it in the
 * dictionary, so later calls for that key share it.
 */
using System;
using System.Collections.Generic;
using Assets.game.model.shared.award;
using Assets.game.logic.account;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.adsStore {
    public class AdsStore {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();

        Dictionary<string, IMutableAtom<ObscuredInt>> m_values = new Dictionary<string, IMutableAtom<ObscuredInt>>();

        public void Add(string key, int valueToAdd) {
            var atom = GetAtom(key);
            atom.value += valueToAdd;
        }

        public int Left(string key, int value) {
            // Clamped at zero: with limit 5, a counter of 7 gives 0 and a counter of 2 gives 3.
            return Math.Max(0, value - GetAtom(key).value);
        }

        private IMutableAtom<ObscuredInt> GetAtom(string key) {
            IMutableAtom<ObscuredInt> atom;
            if (!m_values.TryGetValue(key, out atom)) {
                atom = m_storage.IntValue("as." + key);
                m_values.Add(key, atom);
            }

            return atom;
        }
    }
}
