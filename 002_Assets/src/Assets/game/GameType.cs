/*
 * Lists the three kinds of game session: Race, DeadRace and Offline.
 */
namespace Assets.game
{
  public enum GameType
  {
    Race,
    DeadRace,
    Offline
  }
}
