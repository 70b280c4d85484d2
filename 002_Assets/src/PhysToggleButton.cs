/*
 * Physical push button. Each frame it reads its local Y position to detect presses, switches its
 * active flag and copies that flag into the first supported component found on controlObject.
 * While it is on, the button's SpringJoint uses minimalDistance as its minDistance, and 0 while it
 * is off. OneClick reacts to a single press only, MultiClick switches on every press, and
 * TimerClick switches on with a press and back off after timer seconds. Start caches the joint and
 * picks the target component, and Update and SendActivity rely on both.
 */
using DraneTro;
using UnityEngine;

public class PhysToggleButton : MonoBehaviour
{
    

    [Header("Вкл/выкл")] 
    public bool active;

    [Header("Тип кнопки")]
    public ToggleType ButtonType = ToggleType.OneClick;

    [Header("Таймер")]
    public float timer = 5f;
    
    [NotNull, Header("Объект для управления")] public GameObject controlObject;

    [Header("Параметры для создания кнопки")]
    public float minimalDistance = 0.2f;
    public float minimalPositionY = -0.64f;
    public float maximumPositionY = -0.44f;

    /// <summary>
    /// Countdown for TimerClick, which runs while timerGate is true.
    /// </summary>
    private float deltatimer;
    private bool timerGate;
    
    private SpringJoint sj;
    /// <summary>
    /// After a switch, checkDw or checkUp blocks new presses until the button rises back to
    /// minimalPositionY (after switching on) or maximumPositionY (after switching off).
    /// </summary>
    private bool checkDw;
    private bool checkUp;
    private int numClick = 0;
    /// <summary>
    /// 0 means none was found, 1 PhysJumper, 2 PhysHidden, 3 PhysMovingPlatform, 4 TrapArrow;
    /// SendActivity reads this value.
    /// </summary>
    private int IDcontrolObject = 0;

    public enum ToggleType
    {
        OneClick,
        MultiClick,
        TimerClick,
    }
    
    
    void Start ()
	{
		sj = GetComponent<SpringJoint>();

		// The joint's starting minDistance follows the inspector value of active. OneClick and
		// TimerClick then set active to false without changing the joint.
		if (active)
		{
		    sj.minDistance = minimalDistance;
		}
		else
		{
		    sj.minDistance = 0;
		}

		switch (ButtonType)
		{
		    case ToggleType.OneClick:
		        active = false;
		        break;
		    case ToggleType.TimerClick:
		        active = false;
		        break;
		}

		// Components are checked in this order and the first match wins, so an object that has
		// several of them is driven only through the earliest one.
		if (controlObject.GetComponent<PhysJumper>() != null)
		{
		    IDcontrolObject = 1;
		}
        else if (controlObject.GetComponent<PhysHidden>() != null)
		{
		    IDcontrolObject = 2;
		}
		else
		    if (controlObject.GetComponent<PhysMovingPlatform>() != null)
		{
		    IDcontrolObject = 3;
		}
		else
		    if (controlObject.GetComponent<TrapArrow>() != null)
		{
		    IDcontrolObject = 4;
		}
		else
		{
            Debug.LogError("Не найден объект управления для кнопки! - " + transform.parent.name);	
		}
		
	}

    void Update () {
        switch (ButtonType)
        {
            case ToggleType.OneClick:
                // numClick counts both on and off presses. After the first press turns a OneClick
                // button on, TapButton is no longer called, so the button stays on.
                if (numClick < 1)
                {
                    TapButton();
                }
                break;
            case ToggleType.MultiClick:
                TapButton();
                break;
            case ToggleType.TimerClick:
                TapButton(true);
                break;
        }

    }

    private void TapButton(bool useTimer = false)
    {
        // Timer expiry runs before press detection in the same frame. It clears minDistance, wakes
        // this Rigidbody so the spring can move it, and switches the target off.
        if (timerGate)
        {
            deltatimer -= Time.deltaTime;
            if (deltatimer <= 0)
            {
                timerGate = false;
                sj.minDistance = 0;
                sj.GetComponent<Rigidbody>().WakeUp();
                active = false;
                SendActivity();
            }
        }
        
        if (!checkDw && !checkUp)
        {
            if (!active)
            {
                float checkPos = minimalPositionY - 0.01f;
                if (transform.localPosition.y <= checkPos)
                {
                    sj.minDistance = minimalDistance;
                    active = true;
                    SendActivity();
                    checkDw = true;
                    numClick += 1;
                    if (useTimer)
                    {
                        deltatimer = timer;
                        timerGate = true;
                    }
                }
            }
            else
            {
                // A TimerClick button can't be switched off by pressing; only the countdown turns
                // it off.
                if(useTimer) return;
                float checkPos = minimalPositionY - 0.06f;
                if (transform.localPosition.y <= checkPos)
                {
                    sj.minDistance = 0;
                    active = false;
                    SendActivity();
                    checkUp = true;
                    numClick += 1;
                }
            }
        }

        // Detection rearms only after the button has risen back past the threshold.
        if (checkDw)
        {
            if (transform.localPosition.y >= minimalPositionY)
            {                
                checkDw = false;
            }
        }

        if (checkUp)
        {
            if (transform.localPosition.y >= maximumPositionY)
            {
                checkUp = false;
            }
        }
    }

    private void SendActivity()
    {
        switch (IDcontrolObject)
        {
            // Start found none of the supported components on controlObject.
            case 0:
                Debug.LogError("Не найден объект управления для кнопки! - " + transform.parent.name);
                break;
            case 1:
                controlObject.GetComponent<PhysJumper>().active = active;
                break;
            case 2:
                controlObject.GetComponent<PhysHidden>().active = active;
                break;
            case 3:
                controlObject.GetComponent<PhysMovingPlatform>().active = active;
                break;
            case 4:
                controlObject.GetComponent<TrapArrow>().active = active;
                break;
        }
    }
}
