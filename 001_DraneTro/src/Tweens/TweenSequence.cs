namespace DraneTro.Tweens
{
    /// <summary>
    /// Runs its tweens one after another; time left over by one goes to the next.
    /// </summary>
    public class TweenSequence : TweenBase
    {
        private readonly TweenBase[] m_tweens;
        private int m_index;

        public TweenSequence(params TweenBase[] tweens)
        {
            m_tweens = tweens;
        }

        protected override void OnStart()
        {
            m_index = 0;
            if (m_tweens.Length > 0) m_tweens[0].Start();
        }

        protected override bool OnUpdate(ref float deltaTime)
        {
            while (m_index < m_tweens.Length)
            {
                if (!m_tweens[m_index].Update(ref deltaTime)) return false;

                m_index++;
                if (m_index < m_tweens.Length) m_tweens[m_index].Start();
            }
            return true;
        }

        /// <summary>
        /// The remaining tweens complete in order, so each lands on its end state.
        /// </summary>
        protected override void OnComplete()
        {
            for (; m_index < m_tweens.Length; m_index++)
                m_tweens[m_index].Complete();
        }

        protected override void OnCancel()
        {
            if (m_index < m_tweens.Length) m_tweens[m_index].Cancel();
        }
    }
}
