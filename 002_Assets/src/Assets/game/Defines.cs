/*
 * Central string tables for the game: config file names, service and system paths, prefab paths,
 * ad placements, tutorial ids, audio names and tags. Most entries are public static strings that
 * callers read as keys. Config and Audio also collect their entries into lists through helper
 * methods during static initialization, so those lists depend on the order in which the fields are
 * declared.
 */
using System.Collections.Generic;

namespace Assets.game {
  public static class Defines {
    /// <summary>
    ///   Имя ключа в PlayerPrefs, куда записывается состояние Loader-Login. Если 1, то экран входа пропускается
    /// </summary>
    public const string LOGIN_STATE_PREFS_KEY = "login_state";

    /// <summary>
    ///   Существующие из коробки сервисы
    /// </summary>
    public static class ServiceNames {
      /// <summary>
      /// This is a static field rather than a const, so callers read its value when they use it
      /// instead of having it compiled in.
      /// </summary>
      public static string LocalStorage = "localstorage";
    }

    /// <summary>
    ///   Существующие из коробки сервисы
    /// </summary>
    public static class System {
      /// <summary>
      /// Every entry but UnityCloudBuildManifest sits under the shared system/ prefix.
      /// </summary>
      public static string App = "system/AppSettings";
      public static string Game = "system/GameSettings";
      public static string HockeyApp = "system/HockeyApp";
      public static string WebConfig = "system/WebConfig";
      public static string Localization = "system/Localization";
      public static string GooglePlay = "system/GooglePlay";
      public static string GameCenter = "system/GameCenter";
      public static string UnityStore = "system/UnityStore";
      public static string QuestSystem = "system/QuestSystem";
      /// <summary>
      /// This names a file directly, with its .json extension, rather than a path under system/.
      /// </summary>
      public static string UnityCloudBuildManifest = "UnityCloudBuildManifest.json";
    }

    /// <summary>
    ///   Имена json-конфигов
    /// </summary>
    public static class Config {
      /// <summary>
      /// Registers a config name in All and returns it unchanged, so one declaration both defines
      /// the field and lists it. For example, Name("items.json") appends items.json to All and
      /// stores items.json in items.
      /// </summary>
      private static string Name(string name) {
        All.Add(name);
        return name;
      }

      /// <summary>
      /// All must stay above every Name(...) field. Static initializers run in textual order; if
      /// All came later, it would still be null when Name runs and the type initializer would
      /// throw.
      /// </summary>
      public static List<string> All = new List<string>();
      /// <summary>
      /// Each Name field is appended to All in declaration order, so All holds seventeen names
      /// starting with settings.json. A config declared without Name is left out of All.
      /// </summary>
      public static string Settings = Name("settings.json");

      public static string items = Name("items.json");
      public static string itemSets = Name("itemSets.json");
      public static string Levels = Name("levels.json");
      /// <summary>
      /// The casing differs from most neighbours (Account.json, Store.json), so keep it exactly as
      /// written, since file lookups can be case-sensitive.
      /// </summary>
      public static string Account = Name("Account.json");
      public static string Roulette = Name("roulette.json");
      public static string Ads = Name("ads.json");
      public static string AdsTimeBonus = Name("adsTimeBonus.json");
      public static string GameQuality = Name("gamequality.json");
      public static string VkPromo = Name("vkpromo.json");
      public static string Starterpack = Name("starterpack.json");
      public static string FacebookPromo = Name("facebookPromo.json");
      public static string Quests = Name("quests.json");
      public static string WeekBonus = Name("weekbonus.json");
      public static string Energy = Name("energy.json");
      public static string Store = Name("Store.json");
      public static string StandaloneInputSettings = Name("StandaloneInputSettings.json");
    }

    /// <summary>
    /// Each drop identifier's value matches its field name exactly.
    /// </summary>
    public static class Drops {
      public static string Roulette = "Roulette";
      public static string WoodenChest = "WoodenChest";
      public static string GoldenChest = "GoldenChest";
    }

    /// <summary>
    ///   Рекламные плейсменты, изменения должны быть согласованны с заказчиком
    /// </summary>
    public static class AdPlacement {
      /// <summary>
      /// The lowercase values are the placement keys; the field names are not.
      /// </summary>
      public static string Banner = "banner";
      public static string GameDouble = "gamedouble";
      public static string GameRelive = "gamerelive";
      /// <summary>
      /// The interstitial placement's value is video, not interstitial, so code keyed by the string
      /// must use video.
      /// </summary>
      public static string Interstitial = "video";
      public static string Chest = "chest";
      public static string Roulette = "roulette";
      public static string Collection = "collection";
      public static string DailyBonus = "dailybonus";
    }

    /// <summary>
    /// The three ids are distinct. A new entry needs an unused number to keep ids unique.
    /// </summary>
    public static class Notification {
      public static int AdsTimeBonusId = 1;
      public static int WeekBonusId = 2;
      public static int EnergyFull = 3;
    }

    /// <summary>
    ///   Идентификаторов обучалок
    /// </summary>
    public static class Tutorial {
      /// <summary>
      /// Only StartFromGame starts with a capital letter, so compare tutorial ids by exact string.
      /// </summary>
      public static string StartFromGame = "StartFromGame";
      public static string RouletteAds = "rouletteAds";
      public static string SocialLogin = "socialLogin";
      public static string PlayPvp = "playPvp";
      public static string PlaySingle = "playSingle";
      public static string ConnectFacebook = "connectFacebook";
    }

    public static class Leaderboards {
      public static string Score = "Score";
    }

    /// <summary>
    ///   Пути к звукам
    /// </summary>
    public static class Audio {
      /// <summary>
      /// Holds one entry per Reg call, each with an Audios/ prefix. Like Config.All, it must be
      /// declared before the Reg fields or it is still null when they run.
      /// </summary>
      public static List<string> PATHES = new List<string>();

      /// <summary>
      /// Records Audios/ plus the name in PATHES but returns the bare name. For example,
      /// Reg("MenuTheme") stores Audios/MenuTheme in the list while MENU_THEME holds MenuTheme.
      /// </summary>
      private static string Reg(string name) {
        PATHES.Add("Audios/" + name);
        return name;
      }

      /// <summary>
      /// Fifteen sounds are registered in declaration order, so PATHES ends with fifteen entries.
      /// </summary>
      public static string MENU_THEME = Reg("MenuTheme");
      public static string ROULETTE_THEME = Reg("RouletteTheme");
      public static string LEVEL_TUTORIAL = Reg("LevelTutorial");
      public static string LEVEL_TOWN = Reg("LevelTown");
      public static string LEVEL_PIRATE = Reg("LevelPirate");

      public static string STORE_GRAB = Reg("StoreGrab");

      public static string KNIFE_FLY_SLOW = Reg("KnifeFlySlow");
      public static string KNIFE_FLY_NORMAL = Reg("KnifeFlyNormal");
      public static string KNIFE_FLY_FAST = Reg("KnifeFlyFast");
      public static string KNIFE_FLY_VERYFAST = Reg("KnifeFlyVeryFast");

      /// <summary>
      /// The word order in these values differs from the field names (KnifeSuccessGround for
      /// KNIFE_GROUND_SUCCESS), so use the stored value, not the name.
      /// </summary>
      public static string KNIFE_GROUND_SUCCESS = Reg("KnifeSuccessGround");
      public static string KNIFE_GROUND_FAIL = Reg("KnifeFailGround");
      public static string KNIFE_THROW = Reg("KnifeThrow");

      public static string PERFECT_FLIP = Reg("PerfectFlip");
      public static string CURRENCY = Reg("Currency");

      /// <summary>
      /// This array is built after the four fly sounds are initialized, so it holds their names;
      /// placed above them, it would hold nulls. The entries run from slow to very fast, so index 0
      /// is the slowest.
      /// </summary>
      public static string[] KNIFE_FLY = new[] {
        KNIFE_FLY_SLOW,
        KNIFE_FLY_NORMAL,
        KNIFE_FLY_FAST,
        KNIFE_FLY_VERYFAST,
      };
    }

    /// <summary>
    ///   Существующие префабы
    /// </summary>
    public static class UI {
      /// <summary>
      /// Prefab paths under prefabs/; most are static strings, while the Store_ templates are
      /// const.
      /// </summary>
      public static string Preloader = "prefabs/preloader";
      public static string Loader = "prefabs/loader";
      public static string Collection = "prefabs/collection";
      public static string Sets = "prefabs/sets";
      public static string MainMenu = "prefabs/mainmenu";
      public static string Currencies = "prefabs/Currencies";
      public static string FooterPanel = "prefabs/FooterPanel";
      public static string MainScrollView = "prefabs/MainScrollView";

      /// <summary>
      /// Store is both a prefab path and the folder holding the Store_ templates below it.
      /// </summary>
      public static string Store = "prefabs/store";
      /// <summary>
      /// Unlike the static strings around them, these are const, so they can appear in attributes
      /// and switch cases.
      /// </summary>
      public const string Store_Bonus = "prefabs/store/Bonus Item Template";
      public const string Store_DEVActionButton = "prefabs/store/DEV ActionButton Template";
      public const string Store_NoAds = "prefabs/store/NoAds Template";
      public const string Store_PurchaseA = "prefabs/store/Purchase A Item Template";
      public const string Store_PurchaseB = "prefabs/store/Purchase B Item Template";
      public const string Store_PurchaseC = "prefabs/store/Purchase C Item Template";
      public const string Store_PurchaseD = "prefabs/store/Purchase D Item Template";
      public const string Store_Starterpack = "prefabs/store/Starterpack Item Template";
      /// <summary>
      /// StoreGrab and StoreGrabEpic are top-level prefabs, not entries in the store folder.
      /// </summary>
      public static string StoreGrab = "prefabs/storeGrab";
      public static string StoreGrabEpic = "prefabs/storeGrabEpic";
      public static string QuestGrab = "prefabs/questGrab";

      public static string Game = "prefabs/game";
      public static string GameChooseControl = "prefabs/game_choosecontrol";
      public static string GameResult = "prefabs/gameResult";
      public static string LevelInfo = "prefabs/levelInfo";
      public static string GamePause = "prefabs/gamePause";
      public static string GameLose = "prefabs/gameLose";
      public static string GameDoor = "prefabs/gameDoor";
      public static string Roulette = "prefabs/roulette";

      public static string Settings = "prefabs/settings";
      public static string Authors = "prefabs/authors";

      public static string AlertBox = "prefabs/AlertBox";
      public static string AlertBoxAds = "prefabs/AlertBox_ads";

      public static string AlertInputBox = "prefabs/alertBox_input";

      public static string VkPromo = "prefabs/vkpromo";
      public static string VkLeaderboard = "prefabs/vkleaderboard";

      public static string QuestCompleted = "prefabs/questCompleted";
      public static string QuestNext = "prefabs/questNext";

      public static string RateUs = "prefabs/rateUs";

      public static string Starterpack = "prefabs/starterpack";

      public static string WeekBonus = "prefabs/weekbonus";

      public static string LevelsMap = "prefabs/levelsMap";
      /// <summary>
      /// These name prefabs inside the levelsMap folder. The names contain spaces and must match
      /// exactly.
      /// </summary>
      public static string LevelsMap_Level = "prefabs/levelsMap/Level Prefab";
      public static string LevelsMap_LockedChapter = "prefabs/levelsMap/Locked Chapter Prefab";
      public static string LevelsMap_RevealedChapter = "prefabs/levelsMap/Revealed Chapter Prefab";
      public static string LevelsMap_ComingSoonChapter = "prefabs/levelsMap/ComingSoon Chapter Prefab";
      public static string LevelsMap_PvpPromoLocked = "prefabs/levelsMap/PvpPromoLocked Prefab";
      public static string LevelsMap_PvpPromo = "prefabs/levelsMap/PvpPromo Prefab";

      public static string PvpLock = "prefabs/pvpLock";

      public static string Chest = "prefabs/chest";

      public static string Ad = "prefabs/ad";

      public static string NoEnergy = "prefabs/noEnergy";

      public static string MaxEnergy = "prefabs/maxEnergy";

      public static string PvpChooseMode = "prefabs/pvpChooseMode";
      public static string PvpGame = "prefabs/pvpGame";
      public static string PvpGameResult = "prefabs/pvpGameResult";
      public static string FacebookPromo = "prefabs/facebookPromo";

      /// <summary>
      /// These templates live under prefabs/common, not under the collection prefab's path, despite
      /// the Collection prefix.
      /// </summary>
      public static string CollectionCurrency = "prefabs/common/CurrencyView Template";
      public static string CollectionItem = "prefabs/common/ItemView Template";
      public static string CollectionReward = "prefabs/common/RewardView Template";

      public static string SetsPanel = "prefabs/common/SetsPanelView Template";
    }

    /// <summary>
    /// The effects tag value is the singular effect, while the field name is plural.
    /// </summary>
    public static class AudioTags {
      public static string MUSIC = "music";
      public static string EFFECTS = "effect";
    }
  }
}
