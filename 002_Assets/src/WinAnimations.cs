/*
 * Plays the win pose. Start freezes the Animator at speed 0; Win hides the original hammer and its
 * collision, puts an active copy under the right hand, moves the box under m_Root and starts the
 * "Def" state. Update then fades the LookAtIK and FullBodyBipedIK weights from timer's 1 toward 0
 * while pinning the copy to a fixed hand pose, switches those IK components off once timer drops
 * below zero, and clears win on the following frame.
 */
using DraneTro;
using RootMotion.FinalIK;
using UnityEngine;

public class WinAnimations : MonoBehaviour
{
    [NotNull]
    public Animator anim;
    public Transform m_handR;
    public Transform m_Root;

    [Header("Hammer")]
    public HammerGO m_hammer;
    public GameObject m_hammerCollision;

    [Header("Box")]
    public GameObject m_box;

    [Header("Adding parameters")]
    [HideInInspector]
    public bool win = false;
    [HideInInspector]
    public bool softSwap = false;
    /// <summary>
    /// Fade amount, counted down by factor per second: with factor 2 the IK fade lasts about half a
    /// second.
    /// </summary>
    private float timer = 1f;
    public float factor = 2f;

    private Vector3 prevPosHammer;
    private Vector3 prevRotHammer;
    private GameObject new_hammer;

    void Awake()
    {
        transform.localScale = new Vector3(0.511811f, 0.511811f, 0.511811f);
    }

    void Start()
    {
        // Keeps the character still until Win sets the speed back to 1.
        anim.speed = 0f;
    }

    public void Win()
    {
        win = true;
        softSwap = true;
        m_hammerCollision.SetActive(false);
        m_hammer.handL.SetActive(false);
        m_hammer.handR.SetActive(false);
        // The copy made next inherits this inactive state, which is why it is activated right
        // after being instantiated.
        m_hammer.gameObject.SetActive(false);

        // The position and rotation passed here are world values, so the copy keeps the hammer's
        // world pose while parented to the right hand until Update sets its local pose.
        new_hammer = Instantiate(m_hammer.gameObject, m_hammer.transform.position, Quaternion.Euler(m_hammer.transform.rotation.eulerAngles), m_handR);
        new_hammer.SetActive(true);
        new_hammer.transform.localScale = new Vector3(21.15f, 22.3f, 19.23f);

        m_box.transform.parent = m_Root;
        m_box.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
        m_box.transform.localPosition = new Vector3(0f, 71.8f, -8.7f);

        anim.speed = 1f;
        anim.Play("Def");
    }

    void Update()
    {
        if (win)
        {
            timer -= Time.deltaTime * factor;
            if (softSwap)
            {
                if (timer >= 0f)
                {
                    foreach (LookAtIK lookAt in GetComponents<LookAtIK>())
                    {
                        // Weights follow timer directly, e.g. 0.5 after 0.25 seconds at factor 2.
                        lookAt.solver.IKPositionWeight = timer;
                    }
                    GetComponent<FullBodyBipedIK>().solver.IKPositionWeight = timer;
                    new_hammer.transform.localPosition = new Vector3(35f, 4f, -94f);
                    new_hammer.transform.localRotation = Quaternion.Euler(new Vector3(-270f, 110f, 125f));
                }
                else
                {
                    // Reached on the first frame with timer below zero: IK is switched off instead
                    // of being left at a small weight, and clearing softSwap ends the fade.
                    foreach (LookAtIK lookAt in GetComponents<LookAtIK>())
                    {
                        lookAt.enabled = false;
                    }
                    GetComponent<FullBodyBipedIK>().enabled = false;
                    new_hammer.transform.localPosition = new Vector3(35f, 4f, -94f);
                    new_hammer.transform.localRotation = Quaternion.Euler(new Vector3(-270f, 110f, 125f));
                    softSwap = false;
                }
            }
            else
            {
                // Runs one frame after the fade ends, so from then on Update does nothing.
                win = false;
            }
        }
    }
}
