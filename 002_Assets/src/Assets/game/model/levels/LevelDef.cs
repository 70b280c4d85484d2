/*
 * Defines levels and chapters read from config, plus PvP game mode data serialized by Unity with
 * the defaults shown rather than read from RawNode. A chapter holds its levels, and each level
 * stores star time thresholds and star awards with index 0 meaning three stars.
 */
using System;
using Assets.game.model.shared.price;
using OEPFramework;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.game.model.levels
{
    [Serializable]
    public class LevelDef
    {
        public string key;
        public string scene;
        public float[] starTimes;
        public int[] starAwards;
        public int reward;
        /// <summary>
        /// Requires star_times to have at least one element; timeForTwoStars needs two.
        /// </summary>
        public float timeForThreeStars
        {
            get { return starTimes[0]; }
        }
        public float timeForTwoStars
        {
            get { return starTimes[1]; }
        }

        public LevelDef(RawNode config)
        {
            key = config.GetString("key", "");
            scene = config.GetString("scene", "");
            reward = config.GetInt("reward");
            starTimes = config.GetFloatArray("star_times");
            starAwards = config.GetIntArray("star_awards");
        }

        public int GetAwardForStars(int starCount)
        {
            // Awards are stored from three stars down: 3 stars reads index 0, 2 reads 1 and 1
            // reads 2. 0 stars reads index 3, which needs a fourth element, and counts above 3
            // give a negative index and throw.
            return starAwards[3 - starCount];
        }
    }

    [Serializable]
    public class GameModeDefinition
    {
        /// <summary>
        /// Lets data serialized under the name PvPGameType load into GameType.
        /// </summary>
        [FormerlySerializedAs("PvPGameType")] 
        public GameType GameType;
        public PvPLevelDef[] Levels;
        public GameModeReward ModeRewards;
        public bool AllowBots = true;
        public int EnergyFee = 20;
    }
    
    [Serializable]
    public class PvPReward
    {
        public int Gold;
        public int Rating;
        public int Place;
    }

    [Serializable]
    public class GameModeReward
    {
        /// <summary>
        /// Default table: place 1 earns 50 gold and 15 rating, place 2 earns 30 gold and 5 rating;
        /// DefaultReward is all zeros.
        /// </summary>
        public PvPReward[] Rewards =
        {
            new PvPReward {Gold = 50, Place = 1, Rating = 15},
            new PvPReward {Gold = 30, Place = 2, Rating = 5}
        };

        public PvPReward DefaultReward = new PvPReward();
    }
    
    [Serializable]
    public class PvPLevelDef
    {
        public string Level;
        /// <summary>
        /// The Range attribute constrains only the inspector slider; code that assigns values is
        /// not limited by it.
        /// </summary>
        [Range(0f, 1f)] public float Probability;
        [Tooltip("How match player should go to pvp mode before level can be applyed")]
        public int MinPlayedTimes;
        [Tooltip("How match player should go to pvp mode before level is locked")]
        public int MaxPlayerTimes;
        [Tooltip("Player vs bot only")]
        public bool IsBotOnlyLevel;
        public bool Enabled = true;
    }

    public class ChapterDef
    {
        public string key;
        public string name;
        public string bundle;
        public string audio;
        public int starsToNext;
        public PriceDef price;
        public LevelDef[] levels;

        public ChapterDef(RawNode config)
        {
            key = config.GetString("key", "");
            name = config.GetString("name", "");
            // bundle and audio stay null when absent, unlike key and name, which default to empty
            // strings.
            bundle = config.GetString("bundle", null);
            audio = config.GetString("audio", null);
            starsToNext = config.GetInt("stars_to_next");
            price = config.CheckKey("price") ? new PriceDef(config.GetNode("price")) : PriceDef.NewNone();
            levels = config.GetArray("levels", c => new LevelDef(c));
        }

    }

    public class LevelsRepoDef
    {
        public ChapterDef[] chapters;
        public LevelsRepoDef(RawNode config)
        {
            chapters = config.GetArray("chapters", c => new ChapterDef(c));
        }
    }
}
