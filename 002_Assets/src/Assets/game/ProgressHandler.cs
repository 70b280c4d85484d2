/*
 * Callback signature that reports a float progress value together with a message.
 */
namespace Assets.game
{
  public delegate void ProgressHandler(float progress, string message);
}
