/*
 * Keeps the local player profile on an IStorage from the Locator: name, rating, best score, gold,
 * tickets, owned and active items, levels, chapters, roulette fee indices and per-level data. The
 * constructor binds each value to a storage key. It runs the one-time migrations before the tamper
 * self-test, and builds derived atoms for spin fees and affordable spin count that recompute from
 * the stored indices and balances. Public mutators change those atoms; only AddAward and
 * AddPvPVisit call Save themselves. AccountMigration runs a named migration once per storage and
 * records a marker key.
 */
#region

using System;
using System.Linq;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.model.shared.award;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

#endregion

namespace Assets.game.logic.account.local
{
    public sealed class LocalAccount : IAccount
    {
        public const byte MaxUserNameLength = 16;
        private static readonly ILog m_log = LogManager.GetLogger(typeof (LocalAccount));
        private readonly LocalAccountSettings m_settings;

        /// <summary>
        /// Counters wrapped in AtomProtectedInt; the public properties expose only their RealValue
        /// as a plain int.
        /// </summary>
        private readonly AtomProtectedInt _gold;
        private readonly AtomProtectedInt _ticket;
        private readonly AtomProtectedInt _bestScore;
        private readonly AtomProtectedInt _rating;

        private readonly IMutableAtom<string> m_activeKnife;
        private readonly IMutableAtom<string> m_activeCharacter;
        private readonly IMutableAtom<string> m_activeBox;

        private readonly IMutableAtom<string[]> m_levels;
        private readonly IMutableAtom<string[]> m_knives;
        private readonly IMutableAtom<string[]> m_characters;
        private readonly IMutableAtom<string[]> m_boxes;
        private readonly IMutableAtom<string[]> m_chapters;

        private readonly IMutableAtom<string[]> m_grabbedSets;
        private readonly IMutableAtom<string> m_userName;

        public IAtom<string> userName { get { return m_userName; } }

        public int rating { get { return _rating.RealValue; } }
        public IAtom<ObscuredBool> adsDisabled { get { return m_adsDisabled; } }

        public int bestScore { get { return _bestScore.RealValue; } }
        public int gold { get { return _gold.RealValue; } }
        public int tickets { get { return _ticket.RealValue; } }

        public IAtom<string> activeKnife { get { return m_activeKnife; } }
        public IAtom<string> activeCharacter { get { return m_activeCharacter; } }
        public IAtom<string> activeBox { get { return m_activeBox; } }

        public IAtom<string[]> knives { get { return m_knives; } }
        public IAtom<string[]> characters { get { return m_characters; } }
        public IAtom<string[]> boxes { get { return m_boxes; } }
        public IAtom<string[]> levels { get { return m_levels; } }
        public IAtom<string[]> chapters { get { return m_chapters; } }

        public IAtom<string[]> grabbedSets { get { return m_grabbedSets; } }


        public IAtom<ObscuredInt> spinGoldFee { get; private set; }
        public IAtom<ObscuredInt> spinTicketsFee { get; private set; }
        public IAtom<ObscuredInt> canSpinCount { get; private set; }
        public IMutableAtom<ObscuredInt> pvpLevelsStarted { get; private set; }
        public IMutableAtom<ObscuredInt> rouletteSpined { get; private set; }

        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();

        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        /// <summary>
        /// These derived fee indices and the raw indices below are replaced in the constructor, so
        /// the initial ValueAtom values are never read after construction.
        /// </summary>
        private readonly IAtom<ObscuredInt> m_spinGoldFeeIndexClamped = new ValueAtom<ObscuredInt>(0);
        private readonly IAtom<ObscuredInt> m_spinTicketsFeeIndexClamped = new ValueAtom<ObscuredInt>(0);


        private readonly IMutableAtom<ObscuredInt> m_spinGoldFeeIndexRaw = new ValueAtom<ObscuredInt>(0);
        private readonly IMutableAtom<ObscuredInt> m_spinTicketsFeeIndexRaw = new ValueAtom<ObscuredInt>(0);
        private readonly IMutableAtom<ObscuredBool> m_adsDisabled = new ValueAtom<ObscuredBool>(false);

        /// <summary>
        /// Per-level data keyed by level name, loaded and stored through LoadDataForLevel and
        /// StoreDataForLevel.
        /// </summary>
        private readonly AtomCollection<string, LevelData> m_levelDatas;

        public LocalAccount(LocalAccountSettings settings)
        {
            // Settings must be assigned first because the fee and spin-count atoms built later
            // read its arrays.
            m_settings = settings;
                
            // The default name gets a random number from 10000 to 99999999, since the int overload
            // of Random.Range excludes its upper bound.
            m_userName = m_storage.StringValue("uname", "Player #" + UnityEngine.Random.Range(10000, 100000000));
            m_adsDisabled = m_storage.BoolValue("adsdis", false);
            // The protected counters are created before the migrations below, which write into
            // them through SetAmount.
            _rating = new AtomProtectedInt(m_storage, "urating", 0);
            _bestScore = new AtomProtectedInt(m_storage, "best", 0);
            _gold = new AtomProtectedInt(m_storage, "gold", settings.m_initialGold);
            _ticket = new AtomProtectedInt(m_storage, "tickets", settings.m_iitialTickets);

            // Each migration runs only if its marker key is absent. It copies a plain int stored
            // under the same key into the protected counter, and does nothing when that key does
            // not exist.
            AccountMigration.Migrate(m_storage, "mgr.rating.1",
                delegate
                {
                    if (!m_storage.HasKey("urating")) return;
                    _rating.SetAmount(m_storage.GetInt("urating", 0));
                });

            AccountMigration.Migrate(m_storage, "mgr.best.1",
                delegate
                {
                    if (!m_storage.HasKey("best")) return;
                    _bestScore.SetAmount(m_storage.GetInt("best", 0));
                });
                
            AccountMigration.Migrate(m_storage, "mgr.gold.1",
                delegate
                {
                    if (!m_storage.HasKey("gold")) return;
                    _gold.SetAmount(m_storage.GetInt("gold", 0));
                });
            // Old ticket counts are scaled by ten during migration, so a stored 5 becomes 50.
            AccountMigration.Migrate(m_storage, "mgr.ticket.1",
                delegate
                {
                    if (!m_storage.HasKey("tickets")) return;
                    // *10 GOLD TO TICKET COEF
                    _ticket.SetAmount(this.m_storage.GetInt("tickets", 0) * 10);
                });
            // PROTECTION
            Action<AtomProtectedInt> protectionTest = delegate(AtomProtectedInt atom)
            {
                // Adds a random 1 to 9 and then removes it. A counter that does not return to its
                // start, or does not show the exact sum in between, is reported with its name.
                var testAmount = UnityEngine.Random.Range(1, 10);
                var valueBefore = atom.RealValue;

                atom.AddAmount(testAmount);

                var valueAdded = atom.RealValue;
                atom.AddAmount(-testAmount);

                var valueAfter = atom.RealValue;

                if (valueBefore != valueAfter || valueAdded != valueBefore + testAmount)
                {
                    Debug.LogError(string.Format("{0} hacked:\n{1} {2}", atom.Name, valueBefore, valueAfter));
                }
            };
            protectionTest(_rating);
            protectionTest(_bestScore);
            protectionTest(_gold);
            protectionTest(_ticket);
            // SPIN COSTS
            m_spinGoldFeeIndexRaw = m_storage.IntValue ("sg", settings.m_initialSpinGoldFeeIndex);
            m_spinTicketsFeeIndexRaw = m_storage.IntValue("st", settings.m_initialSpinTicketFeeIndex);
            // Clamps the stored index into the fee array, so an index of 7 with three fees gives 2
            // and the fee stays at the last entry. The fee arrays must be non-empty, or the clamp
            // upper bound becomes -1 and indexing fails.
            m_spinGoldFeeIndexClamped = Atom.Func(() =>
                                                  (ObscuredInt)Mathf.Clamp(this.m_spinGoldFeeIndexRaw.value, 0,
                                                                     this.m_settings.m_rouletteGoldFee.Length - 1));
            m_spinTicketsFeeIndexClamped = Atom.Func(() =>
                                                     (ObscuredInt)Mathf.Clamp(this.m_spinTicketsFeeIndexRaw.value, 0,
                                                                        this.m_settings.m_rouletteTicketFee.Length - 1));

            m_activeKnife = m_storage.StringValue ("ak", settings.m_initialActiveKnife);
            m_activeCharacter = m_storage.StringValue("ac", settings.m_initialActiveCharacter);
            m_activeBox = m_storage.StringValue("ab", settings.m_initialActiveBox);

            // Owned item lists start from the settings defaults when no stored array exists.
            m_knives = m_storage.StringArrayValue("k", settings.m_initialKnives);
            m_characters = m_storage.StringArrayValue("c", settings.m_initialCharacters);
            m_boxes = m_storage.StringArrayValue("b", settings.m_initialBoxes);

            m_levels = m_storage.StringArrayValue("lls", settings.m_initialLevels);
            m_chapters = m_storage.StringArrayValue("cptrs", settings.m_initialChapters);

            m_grabbedSets = m_storage.StringArrayValue("gis", settings.m_initialRevealedSets);
            pvpLevelsStarted = m_storage.IntValue("pvpLevelsStarted", 0);
            rouletteSpined = m_storage.IntValue("rouletteSpined", 0);
            spinGoldFee = Atom.Func(() => (ObscuredInt)this.m_settings.m_rouletteGoldFee[this.m_spinGoldFeeIndexClamped.value]);
            spinTicketsFee = Atom.Func(() => (ObscuredInt)this.m_settings.m_rouletteTicketFee[this.m_spinTicketsFeeIndexClamped.value]);
            // Counts how many consecutive spins a balance pays for, moving one step up the price
            // list after each spin and staying on the last price. Example: 250 gold, prices
            // [100,150,200], index 0 pays 100 then 150 and stops at 200, giving 2. The loop stops
            // after 99 spins at most.
            Func<int, int[], int, int> calcSpinCount = (_amount, _prices, _priceIndex) =>
                                                                                         {
                                                                                             int spins = 0;
                                                                                             int spinsLeft = 99;
					                                                                            while (_amount >= _prices[_priceIndex] && spinsLeft-- > 0)
					                                                                            {
                                                                                                _amount -= _prices[_priceIndex];
                                                                                                _priceIndex = Math.Min(_priceIndex + 1, _prices.Length - 1);
                                                                                                spins++;
					                                                                            }
                                                                                                return spins;
                                                                                            };

            // Gold and ticket spins are counted independently from the current balances and
            // clamped indices, then summed.
            canSpinCount = Atom.Func(() => (ObscuredInt) (calcSpinCount(gold, m_settings.m_rouletteGoldFee, m_spinGoldFeeIndexClamped.value) +
                                                          calcSpinCount(tickets, m_settings.m_rouletteTicketFee, m_spinTicketsFeeIndexClamped.value)));

            m_levelDatas = new AtomCollection<string, LevelData>(LoadDataForLevel, StoreDataForLevel);
        }

        public void AddRating(int rating)
        {
            _rating.AddAmount(rating);
        }

        public void AddPvPVisit(int count)
        {
            // Stores the given count as the new value and saves storage at once.
            pvpLevelsStarted.value = count;
            m_storage.Save();
        }

        /// <summary>
        /// Keeps only characters from '!' to '~', which removes spaces and non-ASCII, then cuts the
        /// result to 16 characters. Example: "a b€c" becomes "abc".
        /// </summary>
        public string ValidateUserName(string userName)
        {
            var valid = userName.All(IsUserNameCharValid);

            if (valid)
            {
                if (userName.Length > MaxUserNameLength) return userName.Substring(0, MaxUserNameLength);
                return userName;
            }
            var chars = userName.Where(IsUserNameCharValid).Take(MaxUserNameLength).ToArray();
            return new string(chars);
        }

        private static bool IsUserNameCharValid(char c)
        {
            return c >= '!' && c <= '~';
        }

        public void SetUserName(string userName)
        {
            userName = ValidateUserName(userName);
            // A name that validates to empty, such as all spaces, leaves the current name
            // unchanged.
            if (userName.Length == 0) return;
            m_userName.value = userName;
        }

        public void DecrementGold(int gold)
        {
            // Throws instead of going below zero when the balance is smaller than the requested
            // amount.
            if (_gold.RealValue < gold) throw new InvalidOperationException("No gold");
            _gold.AddAmount(-gold);
        }

        public void DecrementTicket(int ticket)
        {
            if (_ticket.RealValue < ticket) throw new InvalidOperationException("No ticket");
            _ticket.AddAmount(-ticket);
        }

        public void SaveDataForLevel(string level, LevelData data)
        {
            // Setting the collection entry's value hands it to StoreDataForLevel, which needs a
            // non-null LevelData because it calls Stringify.
            m_levelDatas.Get(level).value = data;
        }

        public LevelData GetDataForLevel(string level)
        {
            return m_levelDatas.Get(level).value;
        }

        public void DisableAds()
        {
            m_adsDisabled.value = true;
        }
        public void EnableAds()
        {
            m_adsDisabled.value = false;
        }

        LevelData LoadDataForLevel(string level)
        {
            var key = "lvldt" + level;
            // Returns null for a level with no stored data, so callers of GetDataForLevel must
            // handle null.
            return this.m_storage.HasKey(key) ? LevelData.Parse(this.m_storage.GetString(key, "")) : null;
        }

        void StoreDataForLevel(string level, LevelData next)
        {
            var key = "lvldt" + level;
            m_storage.SetString(key, next.Stringify());
        }

        public void AddLevel(string level)
        {
            // Returns early for a known level; otherwise a new array is assigned rather than
            // changing the stored one in place.
            if (m_levels.value.Contains(level)) return;
            m_levels.value = m_levels.value.Union(new[] { level}).ToArray();
        }

        public void AddChapter(string chapter)
        {
            if (m_chapters.value.Contains(chapter)) return;
            m_chapters.value = m_chapters.value.Union(new[] { chapter }).ToArray();
        }

        public void ActivateKnife(string knife)
        {
            if (!knives.value.Contains(knife)) throw new ArgumentException();
            m_log.DebugFormat("ActivateKnife: {0}", knife);
            m_activeKnife.value = knife;
        }

        public void ActivateCharacter(string character)
        {
            if (!characters.value.Contains(character)) throw new ArgumentException();
            m_log.DebugFormat("ActivateCharacter: {0}", character);
            m_activeCharacter.value = character;
        }

        public void ActivateBox(string box)
        {
            if (!boxes.value.Contains(box)) throw new ArgumentException();
            m_log.DebugFormat("ActivateBox: {0}", box);
            m_activeBox.value = box;
        }

        public void AddAward(AwardDef awardDef)
        {
            // Saves storage right after applying the award, so the grant is written even if no
            // later save follows.
            m_log.DebugFormat("GrantAward: {0}", awardDef);

            AddAwardInternal(awardDef);
            m_storage.Save();
        }

        public void GiveFlipReward(int gold, int score)
        {
            m_log.DebugFormat("GiveFlipReward: gold={0}, score={1}", gold, score);

            AddGold(gold);
            // Best score only rises: a best of 40 with a new score of 30 stays 40.
            _bestScore.SetAmount(Math.Max(_bestScore.RealValue, score));           
        }

        public void GrabSet(string key)
        {
            // Union removes duplicates itself, so grabbing the same set twice leaves one entry.
            m_grabbedSets.value = m_grabbedSets.value.Union(new[] {key}).ToArray();
        }

        public void TakeGold(int amount)
        {
            if (_gold.RealValue < amount) throw new InvalidOperationException();
            _gold.AddAmount(-amount);
        }

        public void TakeTicket(int amount)
        {
            if (_ticket.RealValue < amount) throw new InvalidOperationException();
            _ticket.AddAmount(-amount);
        }

        private void AddAwardInternal(AwardDef awardDef)
        {
            // Currency awards use amount and item awards use awardKey; an unknown type throws
            // ArgumentOutOfRangeException.
            switch (awardDef.type)
            {
                case AwardType.Gold:
                    AddGold(awardDef.amount);
                    break;
                case AwardType.Ticket:
                    AddTicket(awardDef.amount);
                    break;
                case AwardType.Knife:
                    AddKnife(awardDef.awardKey);
                    break;
                case AwardType.Character:
                    AddCharacter(awardDef.awardKey);
                    break;
                case AwardType.Box:
                    AddBox(awardDef.awardKey);
                    break;
                case AwardType.Level:
                    throw new NotImplementedException("Levels not implemented");
                default:
                    throw new ArgumentOutOfRangeException("awardDef.type", "Unknown: " + awardDef.type);
            }
        }

        private void AddGold(int amount)
        {
            this._gold.AddAmount(amount);
        }

        private void AddTicket(int amount)
        {
            this._ticket.AddAmount(amount);
        }

        private void AddKnife(string knife)
        {
            // Owning the item already is a no-op, so repeated awards do not duplicate entries.
            if (knives.value.Any(k => k == knife)) return;
            m_knives.value = m_knives.value.Union(new[] {knife}).ToArray();
        }

        private void AddCharacter(string character)
        {
            if (characters.value.Any(k => k == character)) return;
            m_characters.value = m_characters.value.Union(new[] { character }).ToArray();
        }

        private void AddBox(string box)
        {
            if (boxes.value.Any(k => k == box)) return;
            m_boxes.value = m_boxes.value.Union(new[] {box}).ToArray();
        }

        public void IncrementSpinGoldFee(SpinType spinType)
        {
            // Raises the raw fee index for the chosen currency. It may go past the fee array, but
            // the clamped atoms keep the fee at the last price.
            if (spinType == SpinType.Gold) m_spinGoldFeeIndexRaw.value++;
            if (spinType == SpinType.Tickets) m_spinTicketsFeeIndexRaw.value++;
        }
    }

    public class AccountMigration
    {
        public static void Migrate(IStorage storage, string migrationName, Action migration)
        {
            // The marker key is written only after the migration returns, so a migration that
            // throws runs again on the next start.
            if (storage.HasKey(migrationName)) return;
            migration();
            storage.SetInt(migrationName, 1);
            Debug.Log(string.Format("Migration {0} completed", migrationName));
        }
    }
}
