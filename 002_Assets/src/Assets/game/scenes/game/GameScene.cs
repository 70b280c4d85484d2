/*
 * Loads a gameplay scene, waits for the GameControl in it to report ready, and tracks the gold,
 * tickets and awards collected during one run. Load turns the LoadInternal coroutine into a
 * Future; subclasses override LoadInternal, call the base version to obtain m_game, and then
 * register the game callbacks. Collected amounts live in mutable atoms, which both the backpack
 * view model and GetAwards read. On drop, the callbacks are removed if a game was found, and
 * storage is saved. The control mode is kept in PlayerPrefs and pushed to the character controls
 * each time it is set.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Storage;
using DraneTro.Unity;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.itemRepo;
using Assets.game.model.shared.award;
using Assets.game.model.item;
using Assets.game.scenes.collection;
using Assets.game.views.collection;
using Assets.game.views.joystick;
using Assets.game.views.game;
using DraneTro.Arch.View;
using DraneTro.Arch;
using Assets.game.views;

namespace Assets.game.scenes.game
{
    abstract class GameScene : AppSceneBase
    {
        public const string PREFS_CONTROL_MODE_KEY = "game_control_type";

        /// <summary>
        /// Stays null until LoadInternal finds a ready GameControl. RegisterGameCallbacks,
        /// OnControlModeUpdated and SetCharacterProfile dereference it without a check, so they
        /// depend on a successful load.
        /// </summary>
        protected GameControl m_game;
        protected readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        protected readonly IAccount m_account = Locator.Resolve<IAccount>();
        protected readonly IStorage m_storage = Locator.Resolve<IStorage>();
        protected readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
        protected readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        protected JoystickView m_joystickView;
        /// <summary>
        /// Per-run totals that the constructor starts at zero and empty; CreateBackpack and
        /// GetAwards build their lists from them.
        /// </summary>
        protected readonly IMutableAtom<int> m_totalGold;
        protected readonly IMutableAtom<int> m_totalTicket;
        protected readonly IMutableAtom<AwardDef[]> m_backpack;

        /// <summary>
        /// Stored in PlayerPrefs, so the choice persists across sessions; Finger is used when
        /// nothing has been saved yet.
        /// </summary>
        protected GameControlMode gameControlMode
        {
            get { return (GameControlMode) PlayerPrefs.GetInt(PREFS_CONTROL_MODE_KEY, (int) GameControlMode.Finger); }
            set
            {
                PlayerPrefs.SetInt(PREFS_CONTROL_MODE_KEY, (int) value);
                // The setter also reaches m_game.CharacterControls, so assigning the mode before
                // loading has set m_game throws a NullReferenceException.
                OnControlModeUpdated();
            }
        }

        public GameScene()
        {
            m_totalGold = Atom.Value(0);
            m_totalTicket = Atom.Value(0);
            m_backpack = Atom.Value(new AwardDef[] { });

            // Only the back button is shown; gold, ticket, settings and footer are hidden during
            // play.
            SetHeader(new HeaderState
            {
                back = true,
                gold = false,
                ticket = false,
                settings = false,
                footer = false
            });
        }

        public Future Load(ProgressHandler progress, SceneLoadToken token)
        {
            return Future.Run(() =>
            {
                // The completer bridges Unity coroutines into the Future. LoadInternal runs as one
                // coroutine, and a second coroutine yields on it and completes the completer when
                // it ends. An early yield break, such as a missing GameControl, still completes
                // the future.
                var completer = new Completer();
                var coroutine = Engine.StartCoroutine(LoadInternal(progress, token));
                Engine.StartCoroutine(WaitForCoroutine(coroutine, completer));
                return completer.future;
            });
        }

        IEnumerator WaitForCoroutine(Coroutine coroutine, Completer completer)
        {
            yield return coroutine;
            completer.Complete();
        }

        /// <summary>
        /// Waits until GameControl reports ready before assigning m_game. If no GameControl is
        /// found the error is logged and loading ends with m_game left null.
        /// </summary>
        protected virtual IEnumerator LoadInternal(ProgressHandler progress, SceneLoadToken token)
        {
            var game = Object.FindObjectOfType<GameControl>();
            if (game == null)
            {
                Debug.LogError("GameControl FindObjectOfType is NULL");
                yield break;
            }

            // Polled once per frame. If ready never becomes true, the coroutine never ends and the
            // future from Load never completes.
            yield return new WaitUntil(() => game.ready);
            m_game = game;
        }

        protected virtual IEnumerator LoadLevel(ProgressHandler progress, string scene)
        {
            // LoadSceneMode.Single unloads every currently loaded scene when the new one
            // activates.
            var op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);

            while (!op.isDone)
            {
                // The raw 0–1 value is passed through and also formatted as a percentage;
                // op.progress 0.45 gives "LOADING 45%".
                progress(op.progress, string.Format("LOADING {0}%", Mathf.RoundToInt(op.progress * 100f)));
                yield return null;
            }
        }

        /// <summary>
        /// Callbacks can only have been registered when m_game was set, so unregistering is skipped
        /// otherwise. The storage save runs either way.
        /// </summary>
        protected override void OnDrop()
        {
            base.OnDrop();
            if (m_game != null)
            {
                UnregisterGameCallbacks();
            }
            m_storage.Save();
        }

        protected virtual void RegisterGameCallbacks()
        {
            m_game.coinsAdded += OnGameCoinsAdded;
            m_game.doorOpened += OnGameDoorOpened;
            m_game.chestOpened += OnGameChestOpened;
            m_game.chestClosed += OnGameChestClosed;
            m_game.queryOpened += OnGameQueryOpened;
            m_game.queryClosed += OnGameQueryClosed;
            m_game.characterDead += OnCharacterDead;
            m_game.Character.groundedChanged += OnCharacterGroundedChanged;
        }

        /// <summary>
        /// Must mirror RegisterGameCallbacks exactly. A handler added there but not removed here
        /// keeps the dropped scene subscribed to the game's events.
        /// </summary>
        protected virtual void UnregisterGameCallbacks()
        {
            m_game.coinsAdded -= OnGameCoinsAdded;
            m_game.doorOpened -= OnGameDoorOpened;
            m_game.chestOpened -= OnGameChestOpened;
            m_game.chestClosed -= OnGameChestClosed;
            m_game.queryOpened -= OnGameQueryOpened;
            m_game.queryClosed -= OnGameQueryClosed;
            m_game.characterDead -= OnCharacterDead;
            m_game.Character.groundedChanged -= OnCharacterGroundedChanged;
        }

        protected virtual void OnControlModeUpdated()
        {
            m_game.CharacterControls.UpdateControlMode(gameControlMode);
        }

        protected virtual IGameJoystickViewModel CreateJoystick()
        {
            return new GameJoystickViewModel(
                (position) =>
                {
                    // Only CharacterControls is checked; m_game itself is assumed to be set by the
                    // time the joystick moves.
                    if (m_game.CharacterControls == null) return;
                    m_game.CharacterControls.SetPositionJoystick(position);
                });
        }

        /// <summary>
        /// Gold and Ticket become currency entries labelled "GOLD" or "TICKET". Knife, Character
        /// and Box are looked up in the item repository. Any other award type throws
        /// ArgumentException.
        /// </summary>
        protected virtual IHasKey CreateItem(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Gold:
                case AwardType.Ticket:
                {
                    return new CollectionCurrencyViewModel(award.type == AwardType.Gold ? "GOLD" : "TICKET")
                    {
                        amount = Atom.Value(award.amount),
                        type = Atom.Value(award.type == AwardType.Gold ? "gold" : "ticket"),
                    };
                }
                case AwardType.Knife:
                case AwardType.Character:
                case AwardType.Box:
                {
                    var def = m_itemRepo.GetItem(award);
                    // Price, knife state and requirement text are fixed placeholders; only key, rarity
                    // and sprite come from the item definition.
                    var price = Atom.Func(() => string.Empty);
                    var knifeState = Atom.Func(() => KnifeState.None);
                    var requirement = Atom.Func(() => string.Empty);

                    return new CollectionKnifeViewModel(def.key, knifeState, price, Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)), Atom.Func(() => m_resources.LoadSprite(def.icon)), requirement, () => { });
                }
                default:
                    throw new System.ArgumentException("Unknown award type " + award.type);
            }
        }

        protected virtual ICollectionViewModel CreateBackpack()
        {
            // The pull function rebuilds the list each time it is evaluated: a gold entry if gold
            // is above zero, then a ticket entry if tickets are above zero, then one entry per
            // backpack award. For example, gold 5, tickets 0 and a backpack holding one knife give
            // [gold 5, knife].
            return Cached("Backpack", (() => new CollectionViewModel(new AtomPull<IHasKey[]>(() =>
            {
                var datum = Enumerable.Empty<IHasKey>();
                if (m_totalGold.value > 0)
                    datum = datum.Union(new[]
                    {
                        CreateItem(AwardDef.NewGoldAward(m_totalGold.value)),
                    });

                if (m_totalTicket.value > 0)
                    datum = datum.Union(new[]
                    {
                        CreateItem(AwardDef.NewTicketAward(m_totalTicket.value)),
                    });

                // Union drops elements that are equal under the type's default equality, so
                // identical items collapse into one entry.
                datum = datum.Union(m_backpack.value.Select(award => CreateItem(award)));
                return datum.ToArray();
            }), CollectionItemViewResolver.Instance)));
        }

        protected virtual void SetCharacterProfile()
        {
            // The account's active character, knife and box are read at call time, not tracked
            // afterwards.
            m_game.SetCharacterProfile(new CharacterProfile(m_account.activeCharacter.value, m_account.activeKnife.value, m_account.activeBox.value));
        }

        protected AwardDef[] GetAwards()
        {
            // Same ordering as the backpack list: gold if positive, tickets if positive, then the
            // backpack awards. Union removes backpack entries equal to an earlier one.
            var datum = Enumerable.Empty<AwardDef>();
            if (m_totalGold.value > 0)
                datum = datum.Union(new[]
                {
                    AwardDef.NewGoldAward(m_totalGold.value),
                });

            if (m_totalTicket.value > 0)
                datum = datum.Union(new[]
                {
                    AwardDef.NewTicketAward(m_totalTicket.value),
                });

            datum = datum.Union(m_backpack.value);
            return datum.ToArray();
        }

        /// <summary>
        /// The event handlers here are empty hooks for subclasses, except coin collection.
        /// </summary>
        protected virtual void OnGameDoorOpened()
        {
        }
        protected virtual void OnGameCoinsAdded(int coins, Vector3 screenPoint)
        {
            // Coins accumulate over the run; pickups of 3 and 2 leave m_totalGold at 5. The screen
            // point is not used here.
            m_totalGold.value += coins;
        }
        protected virtual void OnCharacterGroundedChanged(bool grounded)
        {
        }
        protected virtual void OnGameChestOpened(int id, Chest.Kind type)
        {
        }
        protected virtual void OnGameChestClosed(int id, Chest.Kind chestType)
        {
        }
        protected virtual void OnGameQueryOpened(int id)
        {
        }
        protected virtual void OnGameQueryClosed(int id)
        {
        }
        protected virtual void OnCharacterDead()
        {
        }
    }
}
