/*
 * The two control schemes the game can run with: Joystick and Finger.
 */
namespace Assets.game
{
  public enum GameControlMode
  {
    Joystick,
    Finger
  }
}
