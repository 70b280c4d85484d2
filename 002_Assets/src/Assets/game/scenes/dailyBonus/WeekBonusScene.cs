/*
 * Drives the weekly bonus screen: one view bound to a view model whose atoms all read from the
 * resolved WeekBonus logic object. The item list walks days 1 to daysCount, fetches each day's
 * award from WeekBonus and picks an item view model by award type. Each item gets its label, day
 * caption and its Today/Tomorrow/Earlier/Later state by comparing its own day number with the
 * shared currentDay atom. Grabbing re-checks canGetNextBonus, runs a grab command through the
 * scene context and routes back once that chain completes.
 */
using System;
using System.Linq;
using Assets.game.logic.weekBonus;
using Assets.game.model.shared.award;
using Assets.game.scenes.commands;
using Assets.game.views.weekBonus;
using Assets.game.views.weekBonus.items;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.dailyBonus
{
    class WeekBonusScene : SingleViewScene<WeekBonusView, IWeekBonusViewModel>
    {
        /// <summary>
        /// Every atom built below reads week bonus state through this instance.
        /// </summary>
        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();
        public WeekBonusScene()
        {
            // The view model is built first because CreateView binds the view to it.
            var viewModel = CreateWeekBonusViewModel();
            CreateView(Defines.UI.WeekBonus, viewModel);
            // Every header element is switched off, including the back button.
            SetHeader(new HeaderState
            {
                back = false,
                ticket = false,
                gold = false,
                settings = false,
                footer = false
            });
        }
        private IWeekBonusViewModel CreateWeekBonusViewModel()
        {
            // items wraps CreateItemViewModels in a func atom, so the array comes from that method
            // when the atom is evaluated rather than being built once here.
            return new WeekBonusViewModel(
                items: Atom.Func(CreateItemViewModels),
                canGrab: Atom.Func(() => m_weekBonus.canGetNextBonus.value),
                timeLeft: Atom.Func(() =>
                {
                    var timeToNextBonus = m_weekBonus.timeToNextBonus.value;
                    // With no pending bonus time the caption is blank.
                    if (timeToNextBonus == null) return string.Empty;
                    // TotalHours folds whole days into the hour count, so 1 day 2 h gives 26
                    // rather than 2.
                    var hours = (int) timeToNextBonus.Value.TotalHours;
                    var minutes = timeToNextBonus.Value.Minutes;
                    var seconds = timeToNextBonus.Value.Seconds;
                    // The key follows the largest non-zero unit: 1:05:30 gives TIME_H_M, 0:05:30
                    // gives TIME_M_S and 0:00:30 gives TIME_S; all three values are passed either
                    // way.
                    var key = hours >= 1 ? "TIME_H_M" :
                          minutes >= 1 ? "TIME_M_S" :
                          "TIME_S";
                    return Localization.Localize(key, "hour", hours, "min", minutes, "sec", seconds);
                }),
                onGrab: () =>
                {
                    
                    // The flag is re-read at tap time, so a tap made while no bonus is available
                    // does nothing.
                    if (!m_weekBonus.canGetNextBonus.value)
                        return;
                    // Starting from an already resolved future runs the command inside the chain,
                    // and RouteBack is attached through WhenComplete after it.
                    Future.Value()
                            .Then(() => context.ExecuteCommand(
                                new GrabWeekBonusCommand()))
                            .WhenComplete(() => router.RouteBack(this));
                }
            );
        }

        private IWeekBonusItemViewModel[] CreateItemViewModels()
        {
            // Days are 1-based: a daysCount of 7 yields days 1 to 7, and 0 yields an empty array.
            return Enumerable.Range(1, m_weekBonus.daysCount)
                                .Select(day => CreateItemViewModel(
                                    m_weekBonus.GetAwardByDay(day), day))
                                .ToArray();
        }

        private IWeekBonusItemViewModel CreateItemViewModel(AwardDef awardDef, int day)
        {
            // Knife and Box awards share the knife item, and Gold and Ticket share the currency
            // item. Any other award type throws, which aborts the whole item list build.
            switch (awardDef.type)
            {
                case AwardType.Character:
                    return CreateCharacterItemViewModel(awardDef, day);
                case AwardType.Knife:
                case AwardType.Box:
                    return CreateKnifeItemViewModel(awardDef, day);
                case AwardType.Gold:
                case AwardType.Ticket:
                    return CreateCurrencyItemViewModel(awardDef, day);
                default:
                    throw new ArgumentException($"{awardDef.type}not supported in weekBonus");
            }
        }
        private IWeekBonusItemViewModel CreateKnifeItemViewModel(AwardDef awardDef, int day)
        {
            // The award's ToString() becomes the item key, and the shared currentDay atom is
            // passed so each item's state follows the current day.
            return new WeekBonusKnifeItemViewModel(awardDef.ToString(), awardDef, day, m_weekBonus.currentDay);
        }

        private IWeekBonusItemViewModel CreateCharacterItemViewModel(AwardDef awardDef, int day)
        {
            return new WeekBonusCharacterItemViewModel(awardDef.ToString(), awardDef, day, m_weekBonus.currentDay);
        }

        private IWeekBonusItemViewModel CreateCurrencyItemViewModel(AwardDef awardDef, int day)
        {
            return new WeekBonusCurrencyItemViewModel(awardDef.ToString(), awardDef, day, m_weekBonus.currentDay);
        }
    }

    /// <summary>
    /// Used for Knife and Box awards: the icon is the sprite of the repository item that matches
    /// the award.
    /// </summary>
    class WeekBonusKnifeItemViewModel : ViewModel, IWeekBonusKnifeItemViewModel
    {
        public IAtom<string> type { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }
        public IAtom<Sprite> icon { get; set; }

        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly logic.itemRepo.ItemRepo m_knivesRepo = Locator.Resolve<logic.itemRepo.ItemRepo>();

        public WeekBonusKnifeItemViewModel(Key key, AwardDef award, int dayNum, IMutableAtom<ObscuredInt> currentDay) : base(key)
        {
            type = Atom.Func(() => model.shared.award.AwardUtils.GetAwardTypeKey(award.type));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            // ObscuredInt is cast to int before the comparison.
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, (int)currentDay.value));
            icon = Atom.Func(() => m_resources.LoadSprite(m_knivesRepo.GetItem(award).icon));
        }
    }
    /// <summary>
    /// Same shape as the knife item, with the icon looked up in the same ItemRepo type.
    /// </summary>
    class WeekBonusCharacterItemViewModel : ViewModel, IWeekBonusCharacterItemViewModel
    {
        public IAtom<string> type { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }
        public IAtom<Sprite> icon { get; set; }

        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly logic.itemRepo.ItemRepo m_characterRepo = Locator.Resolve<logic.itemRepo.ItemRepo>();
        
        public WeekBonusCharacterItemViewModel(Key key, AwardDef award, int dayNum, IMutableAtom<ObscuredInt> currentDay) : base(key)
        {
            type = Atom.Func(() => model.shared.award.AwardUtils.GetAwardTypeKey(award.type));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, (int)currentDay.value));
            icon = Atom.Func(() => m_resources.LoadSprite(m_characterRepo.GetItem(award).icon));
        }

    }
    class WeekBonusCurrencyItemViewModel : ViewModel, IWeekBonusCurrencyItemViewModel
    {
        public IAtom<string> type { get; set; }
        public IAtom<string> amount { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }

        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();

        public WeekBonusCurrencyItemViewModel(Key key, AwardDef award, int dayNum, IMutableAtom<ObscuredInt> currentDay) : base(key)
        {
            // Unlike the other items, the type caption comes from WeekBonus by day number rather
            // than from award.type through AwardUtils.
            type = Atom.Func(() => m_weekBonus.GetTypeByDay(dayNum));
            amount = Atom.Func(() => AmountFormatter.GetAmount(award.amount));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, (int)currentDay.value));
        }
    }
    static class DayFormatter
    {
        public static string GetDay(int day)
        {
            return Localization.Localize("DAILYBONUS_VIEW_DAY_LABEL", "num", day);
        }
    }
    static class AmountFormatter
    {
        public static string GetAmount(int amount)
        {
            return Localization.Localize("DAILYBUNOS_VIEW_AMOUNT", "num", amount);
        }
    }

    static class WeekBonusItemStateUtils
    {
        /// <summary>
        /// The checks run in order, so Today wins over the others. With current 3, day 3 is Today,
        /// day 4 is Tomorrow, days 1 and 2 are Earlier and day 5 onward is Later.
        /// </summary>
        public static WeekBonusItemState GetWeekBonusItemState(int day, int current)
        {
            if (current == day) return WeekBonusItemState.Today;
            if (current + 1 == day) return WeekBonusItemState.Tomorrow;
            if (day < current) return WeekBonusItemState.Earlier;
            return WeekBonusItemState.Later;
        }
    }
}
