/*
 * Keeps an integer in a ProtectedInt and mirrors its raw value, checksum and constant into storage
 * under three keys derived from the name. The constructor restores those three parts when all of
 * them exist, logs and replaces corrupt data with a restore value, and saves at once. SetAmount
 * and AddAmount write the value, update a cache atom and save again. RealValue throws
 * AtomCorruptedException when the protected value no longer validates.
 */
using DraneTro.Async;
using DraneTro.Security;
using DraneTro.Storage;
using UnityEngine;

namespace Assets.game.logic
{
    public class AtomProtectedInt
    {
        private readonly IStorage _storage;
        /// <summary>
        /// Starts at 0 and changes only in SetAmount.
        /// </summary>
        private readonly IMutableAtom<int> _cacheAtom;
        private readonly ProtectedInt _real;

        private readonly string _name;
        private readonly string _storageValueKey;
        private readonly string _storageChecksumKey;
        private readonly string _storageConstantKey;

        public string Name
        {
            get { return _name; }
        }

        public int RealValue
        {
            get
            {
                // The value read here is discarded; the returned number always comes from _real.
                _cacheAtom.Get();
                if (!_real.IsValid)
                {
                    int value, checksum, constant;
                    _real.GetSource(out value, out checksum, out constant);
                    var errMessage = string.Format("ProtectedInt '{0}' was corrupted\n{1} {2} {3}", _name, value, checksum, constant);
                    throw new AtomCorruptedException(errMessage);
                }
                return _real.Value;
            }
        }

        /// <summary>
        /// Corrupt stored data falls back to the initial value.
        /// </summary>
        public AtomProtectedInt(IStorage storage, string name, int initialValue) : this(storage, name, initialValue, initialValue)
        {
        }

        public AtomProtectedInt(IStorage storage, string name, int initialValue, int restoreValue)
        {
            _name = name;
            _storage = storage;
            // For the name "gold" the keys are "p.gold.v", "p.gold.s" and "p.gold.c".
            _storageValueKey = string.Format("p.{0}.v", name);
            _storageChecksumKey = string.Format("p.{0}.s", name);
            _storageConstantKey = string.Format("p.{0}.c", name);

            _real = new ProtectedInt(name, initialValue);
            _cacheAtom = Atom.Value(0);

            int value, checksum, constant;

            // если есть все три ключа
            if (_storage.HasKey(_storageValueKey) && _storage.HasKey(_storageChecksumKey) && _storage.HasKey(_storageConstantKey))
            {
                value = _storage.GetInt(_storageValueKey, 0);
                checksum = _storage.GetInt(_storageChecksumKey, 0);
                constant = _storage.GetInt(_storageConstantKey, 0);
                // If any of the three keys is absent, _real keeps initialValue.
                _real.SetSource(value, checksum, constant);
            }

            // если данные в ProtectedInt инвалидны (например, поломано чексумма)
            if (!_real.IsValid)
            {
                int badValue, badChecksum, badConstant;
                _real.GetSource(out badValue, out badChecksum, out badConstant);
                var errMessage = string.Format("ProtectedInt {0} was corrupted in storage\n{1} {2} {3}", _name, badValue, badChecksum, badConstant);
                Debug.LogError(errMessage);

                // restoreValue replaces the corrupt parts; the three-argument constructor passes
                // initialValue here.
                _real = new ProtectedInt(name, restoreValue);
            }

            // Persists whatever _real now holds, including a freshly restored value.
            Save();
        }

        public void SetAmount(int amount)
        {
            _real.Value = amount;
            _cacheAtom.value = amount;

            Save();
        }

        public void AddAmount(int amount)
        {
            // Adds to the current protected value and routes the sum through SetAmount, so the
            // cache and storage both follow.
            SetAmount(_real.Value + amount);
        }

        public void Save()
        {
            // An invalid value is never written, so corrupt parts don't overwrite what storage
            // already holds.
            if (!_real.IsValid) return;

            int value, checksum, constant;
            _real.GetSource(out value, out checksum, out constant);

            _storage.SetInt(_storageValueKey, value);
            _storage.SetInt(_storageChecksumKey, checksum);
            _storage.SetInt(_storageConstantKey, constant);
        }
    }
}
