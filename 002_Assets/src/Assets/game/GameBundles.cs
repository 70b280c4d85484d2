/*
 * Holds the starting data of a game session: a base bundle with the level definition and a
 * single-player variant that adds a level number. The PvP variant also picks one PvP level during
 * construction, filtering the mode's levels by the account's started-PvP count before a weighted
 * random draw.
 */
using System;
using System.Linq;
using _GetOverIt.Content._Programmers.Scripts.Character.Bot;
using Assets.game.logic.account;
using Assets.game.model.levels;
using UnityEngine;

namespace Assets.game {
  /// <summary>
  ///   Базовый контейнер данных необходимых для запуска и работы игрового процесса
  /// </summary>
  public abstract class GameBundle {
    /// <summary>
    ///   Текущий выбранный доступный уровень
    /// </summary>
    public LevelDef levelDef;

    public GameBundle(LevelDef levelDef) {
      this.levelDef = levelDef;
    }
  }

  /// <summary>
  ///   Контейнер данных для игрового процесса в одиночной игре
  /// </summary>
  internal class SingleGameBundle : GameBundle {
    public int levelNum;

    public SingleGameBundle(LevelDef levelDef, int levelNum) : base(levelDef) {
      this.levelNum = levelNum;
    }
  }

  /// <summary>
  ///   Контейнер данных для игрового процесса онлайн
  /// </summary>
  public class PvpGameBundle : GameBundle {
    public readonly PvPLevelDef[] PvPLevelDef;
    private readonly IAccount _user;
    private readonly BotConfiguration _botConfiguration;
    public readonly GameType Type;
    public PvPLevelDef SelectedLevel { get; protected set; }

    public GameModeDefinition SelectedMode { get; protected set; }

    public BotConfiguration BotConfiguration => _botConfiguration;

    /// <summary>
    /// SelectLevel runs last because it reads _user and PvPLevelDef, which must already be
    /// assigned.
    /// </summary>
    public PvpGameBundle(IAccount user, LevelDef levelDef, GameModeDefinition gameMode, BotConfiguration botConfiguration, GameType type) : base(levelDef) {
      _user = user;
      _botConfiguration = botConfiguration;
      SelectedMode = gameMode;
      PvPLevelDef = gameMode.Levels;
      Type = type;
      SelectLevel();
    }

    private void SelectLevel() {
      var availableLevels = PvPLevelDef
        .Where(x => {
          var levelsPlayed = _user.pvpLevelsStarted.value;
          // A MaxPlayerTimes of zero or less means the level has no upper limit.
          return x.Enabled && levelsPlayed >= x.MinPlayedTimes && (x.MaxPlayerTimes <= 0 || levelsPlayed < x.MaxPlayerTimes);
        })
        .ToArray();
      
      // This builds a cumulative distribution: probabilities 1, 1 and 2 give a sum of 4 and ranges
      // 0.25, 0.5 and 1.0.
      float probabilitySum = availableLevels.Sum(x => x.Probability);
      var ranges = new float[availableLevels.Length];
      for (var i = 0; i < availableLevels.Length; i++) {
        float normed = availableLevels[i].Probability / probabilitySum;
        ranges[i] = i == 0 ? normed : normed + ranges[i - 1];
      }

      var rolledProbability = UnityEngine.Random.Range(0f, 1f);

      var index = 0;
      
      // Finds the highest bound not above the roll and takes the next level. With ranges 0.25, 0.5
      // and 1.0, a roll of 0.3 stops at 0.25 and picks index 1, a roll below 0.25 leaves index 0,
      // and a roll equal to the last bound keeps the last index.
      for (var i = ranges.Length - 1; i >= 0; i--) {
        var probability = ranges[i];
        
        if (probability <= rolledProbability) {
          index = i == ranges.Length - 1 ? i : i + 1;
          break;
        }
      }
      
      // At least one level must pass the filter; with none, this indexing throws
      // IndexOutOfRangeException.
      SelectedLevel = availableLevels[index];
    }

  }
}
