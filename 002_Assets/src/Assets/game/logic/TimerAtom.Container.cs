namespace Assets.game.logic
{
    /// <summary>
    /// The other half of TimerAtom: the counted value lives in a TimeContainer, which the base
    /// PropAtom reads and writes, so it is created before the base constructor runs.
    /// </summary>
    partial class TimerAtom
    {
        private TimerAtom(float intervalSeconds, TimeContainer container)
            : base(() => container.time, time => container.time = time)
        {
            m_intervalSeconds = intervalSeconds;
        }
    }
}
