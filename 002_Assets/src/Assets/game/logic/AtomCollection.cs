/*
 * Lazily creates one mutable atom per key and caches it, wiring each atom to the pull and push
 * delegates given at construction.
 */
using System;
using System.Collections.Generic;
using DraneTro.Async;

namespace Assets.game.logic
{
    public class AtomCollection<TKey, TValue>
    {
        readonly Func<TKey, TValue> m_pull;
        readonly Action<TKey, TValue> m_push;

        /// <summary>
        /// Created on the first Get, so a collection that is never read allocates no dictionary.
        /// </summary>
        Dictionary<TKey, IMutableAtom<TValue>> m_dict;

        public AtomCollection(Func<TKey, TValue> pull, Action<TKey, TValue> push)
        {
            m_pull = pull;
            m_push = push;
        }

        public IMutableAtom<TValue> Get(TKey key)
        {
            if (m_dict == null) m_dict = new Dictionary<TKey, IMutableAtom<TValue>>();

            IMutableAtom<TValue> atom;
            if (!m_dict.TryGetValue(key, out atom))
                m_dict.Add(key,
                    atom = Atom.New<TValue>(next =>
                    {
                        // A supplied next value is pushed out for this key and becomes the atom's
                        // value; with no value the lambda returns what pull gives for the key.
                        if (next.hasValue)
                        {
                            m_push.Invoke(key, next.value);
                            return next.value;
                        }

                        return m_pull.Invoke(key);
                    }));
            return atom;
        }
    }
}
