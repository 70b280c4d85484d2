/*
 * Moves and turns this transform to match the direction from origin to target in the XY plane,
 * blending between eight poses set in the inspector. Start turns the Euler angles into quaternions
 * and packs the poses into two parallel arrays, ordered by increasing angle. Each frame, Update
 * measures the angle, picks the two neighbouring poses 45 degrees apart and interpolates between
 * them. With debug on, the arrays are rebuilt every frame from the inspector fields, so edits show
 * live.
 */
using UnityEngine;

public class CharIK : MonoBehaviour
{
    public Transform origin; 
    public Transform target;

    [Header("Left")]
    public Vector3 leftRot;
    public Vector3 leftPos;

    [Header("Left-Down")]
    public Vector3 leftDownRot;
    public Vector3 leftDownPos;

    [Header("Down")]
    public Vector3 downRot;
    public Vector3 downPos;

    [Header("Down-Right")]
    public Vector3 downRightRot;
    public Vector3 downRightPos;

    [Header("Right")]
    public Vector3 rightRot;
    public Vector3 rightPos;

    [Header("Right-Up")]
    public Vector3 rightUpRot;
    public Vector3 rightUpPos;

    [Header("Up")]
    public Vector3 upRot;
    public Vector3 upPos;

    [Header("Up-Left")]
    public Vector3 upLeftRot;
    public Vector3 upLeftPos;

    /// <summary>
    /// Quaternion forms of the Rot fields, built in Start and, with debug on, again every frame.
    /// </summary>
    private Quaternion leftR;
    private Quaternion rightR;
    private Quaternion downR;
    private Quaternion upR;

    private Quaternion leftDownR;
    private Quaternion downRightR;
    private Quaternion rightUpR;
    private Quaternion upLeftR;

    /// <summary>
    /// Index order follows the angle from Update: 0 is left (0°), 2 is down (90°), 4 is right
    /// (180°) and 6 is up (270°). Positions and rotations must keep the same order and length.
    /// </summary>
    private Vector3[] positions;
    private Quaternion[] rotations;


    void Start()
    {
        //Load
        leftR = Quaternion.Euler(leftRot);
        rightR = Quaternion.Euler(rightRot);
        downR = Quaternion.Euler(downRot);
        upR = Quaternion.Euler(upRot);

        leftDownR = Quaternion.Euler(leftDownRot);
        downRightR = Quaternion.Euler(downRightRot);
        rightUpR = Quaternion.Euler(rightUpRot);
        upLeftR = Quaternion.Euler(upLeftRot);

        positions = new Vector3[]
        {
            leftPos,
            leftDownPos,
            downPos,
            downRightPos,
            rightPos,
            rightUpPos,
            upPos,
            upLeftPos,
        };

        rotations = new Quaternion[]
        {
            leftR,
            leftDownR,
            downR,
            downRightR,
            rightR,
            rightUpR,
            upR,
            upLeftR,
        };
    }

    [Header("Debug")]
    public bool debug;
    /// <summary>
    /// Written only in debug mode: the chosen segment index and the whole-degree angle into that
    /// segment.
    /// </summary>
    public int directionNum;
    public int lerpAngle;

    private void Update()
    {
        Vector3 dir = target.position - origin.position;//направление на цель
        // Projecting onto the plane whose normal is Vector3.forward drops the z component, so only
        // the XY direction counts.
        Vector3 myDir = Vector3.ProjectOnPlane(dir, Vector3.forward);//проецируем вектор на плоскость

        // Atan2 gives -180..180 with 0 pointing right. Adding 180 maps this to 0..360 with 0
        // pointing left, which matches positions[0].
        float rot_z = Mathf.Atan2(myDir.y, myDir.x) * Mathf.Rad2Deg+180;//определяем угол это вектора

        if (debug)
        {
            //Load
            leftR = Quaternion.Euler(leftRot);
            rightR = Quaternion.Euler(rightRot);
            downR = Quaternion.Euler(downRot);
            upR = Quaternion.Euler(upRot);

            leftDownR = Quaternion.Euler(leftDownRot);
            downRightR = Quaternion.Euler(downRightRot);
            rightUpR = Quaternion.Euler(rightUpRot);
            upLeftR = Quaternion.Euler(upLeftRot);

            //load
            positions[0] = leftPos;
            positions[1] = leftDownPos;
            positions[2] = downPos;
            positions[3] = downRightPos;
            positions[4] = rightPos;
            positions[5] = rightUpPos;
            positions[6] = upPos;
            positions[7] = upLeftPos;

            rotations[0] = leftR;
            rotations[1] = leftDownR;
            rotations[2] = downR;
            rotations[3] = downRightR;
            rotations[4] = rightR;
            rotations[5] = rightUpR;
            rotations[6] = upR;
            rotations[7] = upLeftR;
        }

        // Both operands are ints, so with eight poses the step is exactly 45 degrees.
        float step = 360 / positions.Length;

        // Finds the first boundary above the angle. For example, rot_z 100 fails 45 and 90 and
        // stops at i = 3 (135), blending down toward down-right with t = (100 - 90) / 45 ≈ 0.22.
        for (int i = 1; i < positions.Length; i++)
        {
            if (rot_z < i * step)
            {
                if (debug)
                {
                    directionNum = i;
                    lerpAngle = (int)(rot_z - ((i - 1) * step));
                }

                // Position is set relative to the parent, while rotation is set in world space.
                transform.localPosition = Vector3.Lerp(positions[i - 1], positions[i], (rot_z - ((i - 1) * step)) / step);
                transform.rotation = Quaternion.Slerp(rotations[i - 1], rotations[i], (rot_z - ((i - 1) * step)) / step);

                return;
            }
        }

        // Angles of 315 and above fall through to the wrap segment, from up-left back to left.
        // rot_z 360 gives t = 1, the same left pose that rot_z 0 gives.
        if (debug)
        {
            directionNum = 8;
            lerpAngle = (int)(rot_z - 360 + step);
        }

        transform.localPosition = Vector3.Lerp(positions[positions.Length - 1], positions[0], (rot_z - 360 + step) / step);
        transform.rotation = Quaternion.Slerp(rotations[rotations.Length - 1], rotations[0], (rot_z - 360 + step) / step);
    }
}
