/*
 * Inspector-edited level thresholds for unlocking PvP and showing ads, plus a repeating level
 * schedule for the starterpack promo. Each is exposed through a read-only property over a
 * serialized private field.
 */
using System;
using UnityEngine;

namespace Assets.game {
  /// <summary>
  /// Данные для управления игрой
  /// </summary>
  public class GameSettings : ScriptableObject {
    
    [Serializable]
    public class RepeatedInt {
      [SerializeField, Tooltip("Первое появление")]
      private int first;
      [SerializeField, Tooltip("Каждые N после первого появления")]
      private int thenEach;

      /// <summary>
      /// Returns true for first and for every thenEach-th value after it: with first 3 and thenEach
      /// 5, it matches 3, 8 and 13 but not 2 or 4. thenEach must not be zero, or the modulo throws
      /// DivideByZeroException once value reaches first.
      /// </summary>
      public bool FitsCondition(int value) =>
        value >= first && (value - first) % thenEach == 0;
    }
    
    [SerializeField, Tooltip("Количество уровней, которые нужно пройти для открытия PvP")]
    private int pvpLevelsRequired;

    public int PvpLevelsRequired => pvpLevelsRequired;

    [SerializeField, Tooltip("Количество уровней, которые нужно пройти для появления баннера")]
    private int bannerLevelsRequired;
    
    public int BannerLevelsRequired => bannerLevelsRequired;

    [SerializeField, Tooltip("Количество уровней, которые нужно пройти для появления межстраничной рекламы")]
    private int gameInterstitialLevelsRequired;
    
    public int GameInterstitialLevelsRequired => gameInterstitialLevelsRequired;
    
    [SerializeField, Tooltip("Количество уровней, которые нужно пройти для появления награждаемой рекламы на экране завершения одиночной игры")]
    private int gameDoubleRewardedLevelsRequired;
    
    public int GameDoubleRewardedLevelsRequired => gameDoubleRewardedLevelsRequired;
    
    [SerializeField, Tooltip("Уровни, после которых будет показано окно стартерпака")]
    private RepeatedInt starterpackPromo;

    public RepeatedInt StarterpackPromo => starterpackPromo;

  }
}
