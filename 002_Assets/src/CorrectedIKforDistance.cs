/*
 * Each frame, maps the hammer controller's distance to a 0–1 factor that moves an IK target and
 * shifts hand and look-at weights between two poses.
 */
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using RootMotion.FinalIK;
using UnityEngine;

public class CorrectedIKforDistance : MonoBehaviour
{
    public float curDistance;
    public Transform target;
    public FullBodyBipedIK fbbik;
    public LookAtIK lookAtHead, lookAtNeck;
    public _GetOverIt.Content._Programmers.Scripts.Character.HammerController hammerController;

    void Start()
    {
        
    }

    void Update()
    {
        curDistance = hammerController.curDistance;

        Vector3 targetPos = Vector3.zero;
        // Distance 2.1 gives factor 1, distance 0.8 gives 0, and 1.45 gives 0.5; the Lerp calls
        // clamp anything outside that range.
        float factor = 1 - ((2.1f - curDistance) / 1.3f);

        targetPos = Vector3.Lerp(new Vector3(0, 2.7f, 6.0f), new Vector3(0f, 0f, 1.35f), factor);
        target.localPosition = targetPos;
        float hands = Mathf.Lerp(0.5f, 1, factor);
        float leg = Mathf.Lerp(0.75f, 1f, factor);
        fbbik.solver.leftHandEffector.positionWeight = hands;
        fbbik.solver.rightHandEffector.positionWeight = hands;

        lookAtHead.solver.bodyWeight = 1.0f - factor;
        lookAtNeck.solver.bodyWeight = factor;
    }
}
