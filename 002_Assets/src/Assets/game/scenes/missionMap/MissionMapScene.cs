/*
 * Scene behind the levels map. It builds a LevelMap whose chapter list is produced lazily from
 * LevelsRepo chapter definitions, one locked or revealed model per chapter, followed by a
 * coming-soon entry, with an optional PvP promo placed second. A separate count atom limits how
 * many of those items the list takes, and LM_ChapterResolver turns each item into a view. Level
 * and lock state are read from IAccount through Atom.Func values, so opening or buying a chapter
 * writes to the account and then scrolls the list to the last level.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.tutorial;
using Assets.game.logic.tutorialChapter;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.chapters;
using Assets.game.views.levelsMap.gridItems;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.missionMap
{
    internal class MissionMapScene : SingleViewScene<LM_View, ILevelMap>
    {
        public override string analyticsName => "MapLevelsScreen";

        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Tutorial m_tutorial = Locator.Resolve<Tutorial>();
        private readonly TutorialChapterLogic m_tutorialChapterLogic = Locator.Resolve<TutorialChapterLogic>();
        private readonly AppSettings _appSettings = Locator.Resolve<AppSettings>();
        /// <summary>
        /// Created per scene rather than resolved; it is used only to format a chapter's price in
        /// BuyChapter.
        /// </summary>
        private readonly PriceHelper m_priceHelper = new PriceHelper();

        public MissionMapScene()
        {
            SetHeader(new HeaderState
            {
                back = true,
                gold = true,
                energy = true,
                ticket = true,
                settings = false,
                footer = true,
            });

            CreateView(Defines.UI.LevelsMap, CreateLevelsMapModel());

            // The list is positioned only when no unlocked PvP promo is among the items. A locked
            // chapter with both locks already met is ready to open; in manual unlock mode the list
            // then scrolls to its end, otherwise to the last level.
            view.Show().Then(() =>
            {
                var lastUnlockedChapter = view.model.chapters.items.OfType<LMLockedChapter>()
                    .FirstOrDefault(c => c.completeLevels.unlocked.value && c.collectStars.unlocked.value);
                var isLastChapter = !view.model.chapters.items.Any(c => c is LMPvpPromo { unlocked: true });
                
                if (isLastChapter)
                {
                    if (lastUnlockedChapter != null && _appSettings.missionMapUnlockMode.IsManualUnlock())
                    {
                        view.chaptersList.ScrollToEnd(false);
                    }
                    else
                    {
                        view.chaptersList.ScrollToLastLevel(false);
                    }
                }
            });
        }

        protected override void OnBack()
        {
            // Back leads to the home screen rather than to any earlier scene.
            router.OpenHome();
        }

        /// <summary>
        /// Nothing to prepare: the progress handler is ignored and an already completed Future is
        /// returned.
        /// </summary>
        public Future Load(ProgressHandler progress)
        {
            return Future.Value();
        }

        private ILevelMap CreateLevelsMapModel()
        {
            return new LevelMap(
                new CollectionViewModelWithScrollCount(
                    () =>
                    {
                        // Chapters are numbered from 1 in repo order, the coming-soon item is
                        // appended after them, and the promo is inserted last.
                        var items = m_levelsRepo.GetChapters()
                            .Select((chapterDef, index) => CreateChapter(index + 1, chapterDef))
                            .Union(new IHasKey[] { new LMComingSoonChapter((Key)"comingsoon") })
                            .ToArray();

                        return InsertPvpPromo(items);
                    },
                    Atom.Func(() => 
                    {
                        // Example: with 5 chapters, 2 of them owned by the account, the promo
                        // visible and a non-visible unlock mode, the count is Math.Min(3, 5) + 1 =
                        // 4, which covers chapter 1, the promo, chapter 2 and chapter 3.
                        var chaptersCount = _appSettings.missionMapUnlockMode.IsVisible()
                        ? m_levelsRepo.GetChapters().Length
                        : Math.Min(m_account.chapters.value.Length + 1, m_levelsRepo.GetChapters().Length);
                        
                        return chaptersCount + (IsPvpPromoVisible() ? 1 : 0);
                    }),
                    LM_ChapterResolver.Instance)
            );
        }

        /// <summary>
        /// This must agree with InsertPvpPromo so that the extra 1 in the count matches an inserted
        /// item. It is true when the setting is on and either the tutorial chapter or the PlayPvp
        /// tutorial is incomplete.
        /// </summary>
        private bool IsPvpPromoVisible()
        {
            if (!_appSettings.missionMapPvpPromo)
                return false;

            return !m_tutorialChapterLogic.isCompleted || !m_tutorial.Get(Defines.Tutorial.PlayPvp).completed;
        }

        private IHasKey[] InsertPvpPromo(IHasKey[] items)
        {
            if (!_appSettings.missionMapPvpPromo)
                return items;

            // The promo always goes at index 1, right after the first chapter. The locked variant
            // is used while the tutorial chapter is incomplete.
            if (!m_tutorialChapterLogic.isCompleted)
            {
                return items.Take(1)
                    .Union(new IHasKey[] { new LMPvpPromo(Key.Of("PvpPromoLocked"), false) })
                    .Union(items.Skip(1))
                    .ToArray();
            }

            // The tutorial chapter is done but the PlayPvp tutorial is not, so the unlocked
            // variant is inserted, which LM_ChapterResolver maps to a different view.
            if (!m_tutorial.Get(Defines.Tutorial.PlayPvp).completed)
            {
                return items.Take(1)
                    .Union(new IHasKey[] { new LMPvpPromo(Key.Of("PvpPromoUnlocked"), true) })
                    .Union(items.Skip(1))
                    .ToArray();
            }

            // With both tutorials completed, no promo is added.
            return items;
        }

        private IHasKey CreateChapter(int chapterNum, ChapterDef chapterDef)
        {
            // A chapter the account owns gets the revealed model, and so does every chapter when
            // the unlock mode is visible. Revealed therefore does not imply owned, which is why
            // the unlocked flag is passed separately.
            return m_account.HasChapter(chapterDef.key) || _appSettings.missionMapUnlockMode.IsVisible()
                ? CreateRevealedChapterViewModel(chapterNum, chapterDef)
                : CreateLockedChapterViewModel(chapterNum, chapterDef);
        }

        private IHasKey CreateRevealedChapterViewModel(int chapterNum, ChapterDef chapterDef)
        {
            // Levels are numbered across the whole map. For example, if chapters 1 and 2 hold 10
            // and 12 levels, chapter 3 starts at 22 and its first level shows 23.
            int levelsStartIndex = m_levelsRepo.GetChapters().Take(chapterNum - 1).Sum(def => def.levels.Length);

            // The " revealed" and " locked" suffixes give the same chapter a different key in each
            // state.
            return new LMRevealedChapter(
                key: (Key)(chapterDef.key + " revealed"),
                header: CreateChapterHeader(chapterNum, chapterDef),
                levels: new CollectionViewModel(
                    () => chapterDef.levels.Select(
                        (levelDef, index) => CreateLevel(levelsStartIndex + index + 1, levelDef)).ToArray(),
                    LM_LevelResolver.Instance),
                unlocked: m_account.HasChapter(chapterDef.key)
            );
        }

        private IHasKey CreateLevel(int levelNum, LevelDef levelDef)
        {
            // Level data is only looked up while the level is unlocked. Time and stars fall back
            // to an empty string and 0 when the level is locked or has no data.
            var unlocked = Atom.Func(() => m_account.HasLevel(levelDef));

            var data = Atom.Func(() => unlocked.value
                ? m_account.GetDataForLevel(levelDef.key)
                : null);

            return new LMLevel(
                key: (Key)levelDef.key,
                num: Atom.Func(() => levelNum.ToString()),
                time: Atom.Func(() => unlocked.value && data.value != null
                    ? StringifySeconds(data.value.seconds)
                    : string.Empty),
                unlocked: unlocked,
                stars: Atom.Func(() => unlocked.value && data.value != null
                    ? data.value.stars
                    : 0),
                onClick: () =>
                {
                    // Unlocked levels record analytics and open the playground; locked ones only
                    // show a toast.
                    if (unlocked.value)
                    {
                        m_analytics.FirstInteraction("levelmap_info");
                        LoadLevelInfo(levelNum, levelDef);
                    }
                    else
                    {
                        context.Toast(Localization.Localize("LEVELSMAP_CHAPTER_LOCKED"));
                    }
                });
        }

        private void LoadLevelInfo(int levelNum, LevelDef levelDef)
        {
            router.OpenPlayground(new SingleGameBundle(levelDef, levelNum));
        }

        private IHasKey CreateLockedChapterViewModel(int chapterNum, ChapterDef chapterDef)
        {
            // prevLevels is a deferred LINQ query, so each evaluation of the atoms below walks the
            // earlier chapters' levels again and sees the current account state.
            var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);
            var prevLevels = m_levelsRepo.GetPrevChapters(chapterDef).SelectMany(c => c.levels);

            // Every level of every earlier chapter must be owned and have data, and one miss
            // returns false. With no earlier chapters the result is true.
            var isLevelsCompleted = Atom.Func(() =>
            {
                foreach (var prevLevel in prevLevels)
                {
                    if (!m_account.HasLevel(prevLevel))
                        return false;

                    var data = m_account.GetDataForLevel(prevLevel.key); // check if level completed
                    if (data == null)
                        return false;
                }

                return true;
            });

            // Stars are summed over all earlier chapters' levels, with missing data counting as 0,
            // but the sum is compared only with starsToNext of the directly previous chapter. For
            // example, 18 stars against a threshold of 20 leave the stars lock closed.
            var starsCollected = Atom.Func(() => prevLevels.Sum(lvl =>
            {
                var data = m_account.GetDataForLevel(lvl.key);
                return data?.stars ?? 0;
            }));

            var isStarsCollected = Atom.Func(() => starsCollected.value >= prevChapter.starsToNext);

            var canUnlock = Atom.Func(() => isLevelsCompleted.value && isStarsCollected.value);

            // The model's canUnlock is true when both locks are met or the chapter's price type is
            // not PriceType.None. On click, met locks lead to OpenChapter and anything else leads
            // to BuyChapter.
            return new LMLockedChapter(
                key: (Key)(chapterDef.key + " locked"),
                header: CreateChapterHeader(chapterNum, chapterDef),
                completeLevels: new LMChapterLock(isLevelsCompleted, Atom.Func(() => string.Empty)),
                collectStars: new LMChapterLock(isStarsCollected, Atom.Func(() =>
                    Localization.Localize("LEVELSMAP_CHAPTER_LOCK_STARS", "current", starsCollected.value,
                        "total", prevChapter.starsToNext))),
                canUnlock: Atom.Func(() => canUnlock.value || chapterDef.price.type != PriceType.None),
                onUnlockClick: () =>
                {
                    // Recorded before branching, so both paths report it.
                    m_analytics.FirstInteraction("roulette_unlock");
                    if (canUnlock.value)
                    {
                        OpenChapter(chapterDef);
                    }
                    else
                    {
                        BuyChapter(chapterDef);
                    }
                });
        }

        private void OpenChapter(ChapterDef chapterDef)
        {
            // Used only for its name in the popup text.
            var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);

            router.Alert(
                Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_TITLE"),
                Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_DESC",
                    "prev_chapter", Localization.Localize(prevChapter.name)),
                true,
                Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_OK"),
                null,
                AlertMode.Default
            ).Then(button =>
            {
                // Any answer other than the positive button throws OperationCanceledException to
                // leave the chain. The Catch at the end takes exactly that type with an empty
                // handler, so a dismissed popup ends quietly.
                if (button != AlertButton.Positive)
                    throw new OperationCanceledException();

                // CreateChapter and CreateLevel read these back through HasChapter and HasLevel.
                // Indexing levels[0] requires the chapter to have at least one level.
                m_account.AddChapter(chapterDef.key);
                m_account.AddLevel(chapterDef.levels[0].key);
                
                m_analytics.OpenChapter(chapterDef.key);
            }).Then(() => Future.Delayed(0.2f)
            ).Then(() => view.chaptersList.ScrollToLastLevel(true)
            ).Catch<OperationCanceledException>(ex =>
            {
            });
        }
        
        private void BuyChapter(ChapterDef chapterDef)
        {
            var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);

            // All texts are built before the popup opens, and the buy button includes the
            // localized price from PriceHelper.
            var title = Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_TITLE");
            var message = Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_DESC",
                "chapter", Localization.Localize(chapterDef.name),
                "prev_chapter", Localization.Localize(prevChapter.name));
            var ok = Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_OK",
                "price", m_priceHelper.GetLocalizedPrice(chapterDef.key, chapterDef.price));
            var no = Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_NO");
            
            // Starting from an already completed Future makes the alert a step of the chain that
            // ends in the Catch below.
            Future.Value().Then(() => router.Alert(title, message, true, ok, no, AlertMode.Default)
            ).Then(button =>
            {
                if (button != AlertButton.Positive)
                    throw new OperationCanceledException();
                
                // The purchase grants no awards; access comes only from the account writes that
                // follow.
                var buyCommand = new BuyItemCommand(chapterDef.key, chapterDef.price, Array.Empty<AwardDef>());
                
                return Future.Value().Then(() =>context.ExecuteCommand(buyCommand)
                ).Then(result =>
                {
                    // Only a Full result writes to the account: every level of the previous
                    // chapter, this chapter's first level and the chapter itself. The BuyChapter
                    // analytics call, the 0.2 second delay and the scroll to the last level run
                    // after this step whatever the result was.
                    if (result == BuyItemCommandResult.Full)
                    {
                        foreach (var def in prevChapter.levels)
                        {
                            m_account.AddLevel(def.key);
                        }

                        m_account.AddLevel(chapterDef.levels[0].key);
                        m_account.AddChapter(chapterDef.key);
                    }
                }).Then(() => m_analytics.BuyChapter(chapterDef.key));
            }).Then(() => Future.Delayed(0.2f)
            ).Then(() => view.chaptersList.ScrollToLastLevel(true)
            ).Catch<OperationCanceledException>(ex => { });
        }

        private ILMChapterHeader CreateChapterHeader(int chapterNum, ChapterDef chapterDef)
        {
            // Both texts are localized again each time their atoms are read.
            return new LMChapterHeader(
                num: Atom.Func(() => Localization.Localize("LEVELSMAP_CHAPTER_NUM", "num", chapterNum)),
                name: Atom.Func(() => Localization.Localize(chapterDef.name))
            );
        }

        private static string StringifySeconds(int seconds)
        {
            // Minutes are not padded and seconds are padded to two digits: 125 becomes "2:05" and
            // 3600 becomes "60:00".
            return $"{seconds / 60}:{seconds % 60:00}";
        }
    }
}
