/*
 * A repeating flame trap. It waits delay seconds with particles off, then plays them and, for
 * timer seconds, sets its Y scale from the animation curve before resetting both countdowns.
 * delayS and timerS keep the inspector values, because delay and timer themselves are consumed as
 * countdowns.
 */
using UnityEngine;

public class TrapFlameThrowerAuto : MonoBehaviour
{
    public float delay = 3f;
    public float timer = 3f;
    bool attack = false;
    public AnimationCurve anima;

    Vector3 baseScale;
    float delayS;
    float timerS;

    public ParticleSystem PS;

    void Start()
    {
        baseScale = transform.localScale;
        delayS = delay;
        timerS = timer;

        // The trap is hidden at Y scale 0 only when there is an initial wait.
        if (delay > 0)
        {
            PS.Stop();
            transform.localScale = new Vector3(baseScale.x, 0, baseScale.z);
        }
    }

    void Update()
    {
        if (delay >= 0)
        {
            delay -= Time.deltaTime;

            if (delay < 0)
            {
                attack = true;
                PS.Play();
            }
        }

        if (attack)
        {
            if (timer >= 0)
            {
                timer -= Time.deltaTime;
                // The curve is sampled from 1 down to 0; with timer 3, after 1.5 s it is read at
                // 0.5.
                transform.localScale = new Vector3(baseScale.x, anima.Evaluate(timer / timerS), baseScale.z);

                if (timer <= 0)
                {
                    timer = timerS;
                    delay = delayS;

                    attack = false;
                    PS.Stop();
                }
            }
        }
    }
}
