/*
 * Drives a jetpack through a hold-to-use button with a limited burn time and a cooldown. Holding
 * the button lets timer run down while JetPack.use stays true; when it reaches zero a 3-second
 * cooldown begins, during which presses are ignored. At the end of each cooldown the next burn
 * length cycles through 5, 10 and 15 seconds. progressBar shows the remaining burn in red and
 * cooldown progress in blue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JetPackUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public float timer;
    private float timerMax;
    public float cooldown;
    public Image progressBar;
    public Text numberOfSec;

    private int id_timer = 1;

    private bool gate_timer = false;
    private bool gate_cooldown = false;

    private void Start()
    {
        // The first burn is 5 s, matching id_timer 1.
        timer = 5;
        timerMax = 5;
    }

    private void Update()
    {
        // уменьшает таймер
        if (gate_timer)
        {
                timer -= Time.deltaTime;
                if (timer>0)
                {
                    // Keeps JetPack.use set on every frame while burning.
                    JetPack.use = true;
                }
                else
                {
                    timer = 0;
                    cooldown = 3;
                    gate_timer = false;
                    JetPack.use = false;
                    gate_cooldown = true;
                    progressBar.color = new Color(0.0f, 0.0f, 1.0f, 1.0f);
                }
                // Fill shows the share of burn left: 2.5 s of 5 s gives 0.5.
                progressBar.fillAmount = timer / timerMax;
        }


        // если надо - уменьшает кулдаун, по его окончанию перенастраивает время(5,10,15 секунд)
        if (gate_cooldown)
        {
                cooldown -= Time.deltaTime;
                if (cooldown <= 0)
                {
                    gate_cooldown = false;
                    // Cycles 1, 2, 3, 1, so burns after successive cooldowns last 10, 15, 5, 10 s.
                    id_timer += 1;
                    if (id_timer >= 4)
                    {
                        id_timer = 1;
                    }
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
                    numberOfSec.text = ("" + timer);
                    timerMax = timer;
                    progressBar.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                }
                // Fill rises from 0 to 1 during the cooldown: 1.5 s remaining gives 1 - 1.5/3 =
                // 0.5.
                progressBar.fillAmount = 1.0f - (cooldown / 3);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses during the cooldown are ignored.
        if (gate_cooldown)
            return;
        gate_timer = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing stops the burn but keeps the remaining timer for the next press.
        gate_timer = false;
        JetPack.use = false;
    }
}
