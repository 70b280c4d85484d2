/*
 * Moves the object between two transforms with a sine ease, and each leg takes 2/speed seconds.
 * FixedUpdate advances a timer from 0 to 2 and turns it into a 0–1 blend that starts and ends
 * slowly. The object is placed on the line toward the current target. Each finished leg swaps the
 * target, and OneWay then clears active.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

// таймер платформы
public class PhysMovingPlatform : MonoBehaviour
{
    [Header("Тип движения платформы?")]
    public MotionType motion = MotionType.PingPong; // какой тип движения?
    public enum MotionType
    {
        PingPong,   // туда-сюда
        OneWay,     // в одну сторону
    }
    [Header("К какой точке начать движение?")]
    public TargetType target = TargetType.target_A; // к какой точке начать?
    public enum TargetType
    {
        target_A,   // к А
        target_B,   // к Б
    }

    [Header("Вкл/выкл")]
    public bool active;  // активна ли платформа?
    [Header("Скорость движения")]
    public float speed = 1f; //скорость полета
    public Transform targ_A;
    public Transform targ_B;        
    
    /// <summary>
    /// Progress through the current leg, from 0 to 2; reset to 0 when the leg ends.
    /// </summary>
    float timer = 0f;   // таймер для определения точки

    private void FixedUpdate()
    {
        if (active == true)
        {
            if (timer <= 2f)
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step. The timer can overshoot 2
                // by one step, and Mathf.Lerp clamps that to 1.
                timer += Time.deltaTime * speed;
            }
            var waveLength = timer / 2f;
            waveLength = Mathf.Lerp(-1f, 1f, waveLength);   
            // Timer 0 gives sin(-90°) = -1, so res is 0 (the start point). Timer 1 gives sin 0, so
            // res is 0.5 (the midpoint). Timer 2 gives res 1 (the target).
            var res = Mathf.Sin(waveLength * 90f * Mathf.Deg2Rad);
            res++;
            res /= 2f;

            // какую цель ищем?
            switch (target)
            {
                case TargetType.target_A:
                    // target_A means travel from B to A, so a newly activated platform jumps to
                    // the start point of its leg.
                    transform.position = Vector3.Lerp(targ_B.position, targ_A.position, res);
                    break;
                case TargetType.target_B:
                    transform.position = Vector3.Lerp(targ_A.position, targ_B.position, res);
                    break;
            }

            // если достигли конечной точки
            if (timer >= 2f)
            {                               
                timer = 0f;
                switch (target)         // меняем цель
                {
                    case TargetType.target_A:
                        target = TargetType.target_B;
                        break;
                    case TargetType.target_B:
                        target = TargetType.target_A;
                        break;
                }
                // если нужно двигаться туда-сюда
                switch (motion)
                {
                    case MotionType.PingPong:                        
                        break;
                    case MotionType.OneWay:     // если нужно двигаться в одну сторону
                        // The target is already swapped at this point, so setting active again
                        // sends the platform back the other way.
                        active = false;
                        break;
                }
            }
        }        
    }      
}
