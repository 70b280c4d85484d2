/*
 * Starts, advances, completes or cancels all of its child tweens together, giving each child the
 * same frame time.
 */
using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Runs its tweens side by side and ends when the last one ends.
    /// </summary>
    public class TweenParallel : TweenBase
    {
        private readonly TweenBase[] m_tweens;

        public TweenParallel(params TweenBase[] tweens)
        {
            m_tweens = tweens;
        }

        protected override void OnStart()
        {
            foreach (var tween in m_tweens) tween.Start();
        }

        protected override bool OnUpdate(ref float deltaTime)
        {
            var done = true;
            var left = deltaTime;
            foreach (var tween in m_tweens)
            {
                // Children that ended in an earlier frame are skipped, so their time does not
                // count toward this frame's leftover.
                if (tween.isFinished) continue;

                var time = deltaTime;
                if (tween.Update(ref time))
                    left = Math.Min(left, time);
                else
                    done = false;
            }

            // The leftover is the smallest time left by any child that ends this frame. For
            // example, with a 0.3 frame, children that end leaving 0.1 and 0.2 give 0.1. While any
            // child still runs, no time is left over.
            deltaTime = done ? left : 0;
            return done;
        }

        protected override void OnComplete()
        {
            foreach (var tween in m_tweens) tween.Complete();
        }

        protected override void OnCancel()
        {
            foreach (var tween in m_tweens) tween.Cancel();
        }
    }
}
