/*
 * A repeating spear trap. After a one-time startDelay, it loops: it waits delay seconds, then for
 * timer seconds shifts along local X from its starting position by the curve value. The inspector
 * fields stay unchanged while the underscored copies do the counting.
 */
using UnityEngine;

public class TrapSpearAuto : MonoBehaviour
{
    public float startDelay = 3f;
    public float delay = 3f;
    public float timer = 2f;
    bool attack = false;
    public AnimationCurve anima;

    Vector3 curPos;
    float _delay;
    float _timer;

    void Start()
    {
        curPos = transform.localPosition;

        _delay = delay;
        _timer = timer;
    }

    void Update()
    {
        if (startDelay > 0) { startDelay -= Time.deltaTime; }
        else
        {
            if (_delay >= 0)
            {
                _delay-= Time.deltaTime;

                if (_delay < 0)
                {
                    attack = true;
                }
            }

            if (attack)
            {
                if (_timer >= 0)
                {
                    _timer-= Time.deltaTime;
                    // The curve is read from 0 up to 1 and its value is subtracted from the
                    // starting X; with timer 2, after 0.5 s it is read at 0.25.
                    transform.localPosition = new Vector3(curPos.x - anima.Evaluate(1 - (_timer / timer)), curPos.y, curPos.z);

                    if (_timer <= 0)
                    {
                        _timer = timer;
                        _delay = delay;

                        attack = false;
                    }
                }
            }
        }
        
    }
}
