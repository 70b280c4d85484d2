namespace DraneTro.Tweens
{
    /// <summary>
    /// What starting a tween on a game object does to the tweens already running there.
    /// </summary>
    public enum TweenStartMode
    {
        /// <summary>They keep running; the tween, if already running there, goes on as it is.</summary>
        NONE,
        /// <summary>The others are cancelled; the tween, if already running there, goes on.</summary>
        CANCEL,
        /// <summary>The others are cancelled and the tween starts over from its beginning.</summary>
        CANCEL_AND_RESTART
    }
}
