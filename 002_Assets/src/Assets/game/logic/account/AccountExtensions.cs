/*
 * Adds ownership checks to IAccount by looking up a key in the account's per-category collections
 * (knives, characters, boxes, levels, chapters). Most categories have two overloads: one takes the
 * raw key and one takes a definition whose key field is used. CanSpin compares the account's
 * currencies against the current spin fees. LevelData packs a level's stars and seconds into a
 * "stars:seconds" string and reads it back. AccountHacks registers two root-level terminal
 * commands that resolve the account from Locator and grant gold or every box, knife and character
 * through AddAward.
 */
using System;
using System.Linq;
using DraneTro.Unity;
using CommandTerminal;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.levels;
using Assets.game.model.shared.award;

namespace Assets.game.logic.account
{
    public static class AccountExtensions
    {
        /// <summary>
        /// Each check is a Contains lookup on the matching account collection's value, so matching
        /// is by exact key string.
        /// </summary>
        public static bool HasKnife(this IAccount account, string knife)
        {
            return account.knives.value.Contains(knife);
        }

        /// <summary>
        /// The definition overloads read knife.key first, so passing a null definition throws
        /// NullReferenceException before any lookup.
        /// </summary>
        public static bool HasKnife(this IAccount account, ItemDef knife)
        {
            return account.knives.value.Contains(knife.key);
        }

        public static bool HasCharacter(this IAccount account, string character)
        {
            return account.characters.value.Contains(character);
        }

        public static bool HasCharacter(this IAccount account, ItemDef character)
        {
            return account.characters.value.Contains(character.key);
        }

        public static bool HasBox(this IAccount account, string box)
        {
            return account.boxes.value.Contains(box);
        }

        public static bool HasBox(this IAccount account, ItemDef box)
        {
            return account.boxes.value.Contains(box.key);
        }

        public static bool HasLevel(this IAccount account, string level)
        {
            return account.levels.value.Contains(level);
        }

        public static bool HasLevel(this IAccount account, LevelDef level)
        {
            return account.levels.value.Contains(level.key);
        }

        public static bool HasChapter(this IAccount account, string chapter)
        {
            return account.chapters.value.Contains(chapter);
        }

        /// <summary>
        /// Either currency alone is enough. Example: gold 50 with a gold fee of 100 fails the first
        /// test, but tickets 1 with a ticket fee of 1 passes the second, so the result is true.
        /// </summary>
        public static bool CanSpin(this IAccount account)
        {
            return account.gold >= account.spinGoldFee.value ||
                   account.tickets >= account.spinTicketsFee.value;
        }
    }

    public class LevelData
    {
        public int stars;
        public int seconds;

        public string Stringify()
        {
            return string.Format("{0}:{1}", stars, seconds);
        }

        /// <summary>
        /// Example: "3:42" gives stars 3 and seconds 42. A string with no colon leaves p with one
        /// element, so p[1] throws IndexOutOfRangeException. Non-numeric parts make int.Parse throw
        /// FormatException, and any parts after the second are ignored.
        /// </summary>
        public static LevelData Parse(string str)
        {
            var p = str.Split(':');

            return new LevelData
            {
                stars = int.Parse(p[0]),
                seconds = int.Parse(p[1]),
            };
        }
    }

    /// <summary>
    /// Commands are picked up through the RegisterCommand attribute, need Root permission and take
    /// exactly one argument.
    /// </summary>
    static class AccountHacks
    {
        [RegisterCommand("profile.gold", MaxArgCount = 1, MinArgCount = 1, Help = "+[X]: add [X] gold", PermissionLevel = CommandPermissionLevel.Root)]
        static void CommandGold(CommandArg[] args)
        {
            var account = Locator.Resolve<IAccount>();
            var gold = args[0].Int;
            // Zero or negative amounts are skipped without a message, so this command can only add
            // gold.
            if (gold > 0)
            {
                Terminal.Log("Add {0} gold", gold);
                account.AddAward(AwardDef.NewGoldAward(gold));
            }
        }

        [RegisterCommand("profile.items", MaxArgCount = 1, MinArgCount = 1, Help = "all: add all items", PermissionLevel = CommandPermissionLevel.Root)]
        static void CommandItems(CommandArg[] args)
        {
            var account = Locator.Resolve<IAccount>();
            var itemRepo = Locator.Resolve<ItemRepo>();

            var arg = args[0].String;
            // Only the literal argument "all" does anything; any other value falls through the
            // switch without logging.
            switch (arg)
            {
                case "all":
                    // Starting from an empty sequence lets the three repo lists be chained in
                    // order: boxes, then knives, then characters. Each item gets its own AddAward
                    // call, and no ownership check is made here first.
                    var items = Enumerable.Empty<ItemDef>()
                        .Concat(itemRepo.GetBoxes())
                        .Concat(itemRepo.GetKnives())
                        .Concat(itemRepo.GetCharacters());
                    foreach (var item in items)
                    {
                        // The placeholders are swapped on purpose: {1} is the item type and {0}
                        // the key, so the output reads "Add <type>: <key>".
                        Terminal.Log("Add {1}: {0}", item.key, item.type);
                        account.AddAward(AwardDef.NewItemAward(item.key, item.type));
                    }
                    break;
            }
        }
    }
}
