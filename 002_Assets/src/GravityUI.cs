/*
 * Drives a low-gravity perk and its UI. OffGravity is accepted only when neither phase is running;
 * it lowers global Physics.gravity to -6 and starts a countdown. When the countdown ends, gravity
 * returns to -21 and a fixed 3-second cooldown runs. After each cooldown, the next active duration
 * cycles through 5, 10 and 15 seconds. The bar drains during the effect and refills in blue during
 * the cooldown, turning red once the perk is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class GravityUI : MonoBehaviour
{
    public float timer;
    //Таймер

    private float timerMax; 
    //Максимальное время

    public float cooldown; 
    //Перезарядка

    public Image progressBar;
    //Прогресс-бар

    public Text numberOfSec;
    //Текст, показывающий выбранное время

    private int id_timer = 1;
    //Для перебора вариантов доступной продолжительности

    bool gate_timer = false;
    //Запущен таймер

    bool gate_cooldown = false;
    //Запущен кулдаун

    public GameObject label;
    //Текст в середине окна - индикатор работы перка

    void Start ()
    {
        
        // Forces the first duration to 5 seconds, matching id_timer = 1, whatever value was set in
        // the inspector.
        timer = 5; 
        timerMax = 5;
    }

    void Update()
    {
        if (gate_timer)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = 0;
                cooldown = 3;
                gate_timer = false;
                gate_cooldown = true;

                progressBar.color = new Color(0, 0, 1, 1);
                label.SetActive(false);

                // Physics.gravity is global, so this change affects every rigidbody in the scene.
                Physics.gravity = new Vector3(0, -21, 0);
            }

            progressBar.fillAmount = timer / timerMax;
        }

        if (gate_cooldown) //Производится перебор времени
        {
            cooldown -= Time.deltaTime;

            if (cooldown <= 0)
            {
                gate_cooldown = false;
                id_timer++;
                // Example: after a 15-second run, id_timer goes from 3 to 4 and wraps to 1, so the
                // next run lasts 5 seconds.
                if (id_timer >= 4) { id_timer = 1; } 
                //Циклическое перемещение по доступным значениям продолжительности

                switch (id_timer)
                {
                    case 1:
                        timer = 5;
                        break;

                    case 2:
                        timer = 10;
                        break;

                    case 3:
                        timer = 15;
                        break;
                }

                numberOfSec.text = "" + timer;
                timerMax = timer;

                progressBar.color = new Color(1, 0, 0, 1);
            }

            // Fills from 0 to 1 across the cooldown; the divisor must match the 3 seconds set when
            // the cooldown starts.
            progressBar.fillAmount = 1 - (cooldown / 3);
        }

    }

    public void OffGravity()
    {
        if ((!gate_timer) && (!gate_cooldown))
        {
            gate_timer = true;
            label.SetActive(true);
            Physics.gravity = new Vector3(0, -6, 0);
        }
    }
}
