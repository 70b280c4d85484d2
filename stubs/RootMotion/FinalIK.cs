// Stand-in for RootMotion FinalIK: the IK components and the solver weights the game sets; no IK is solved.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>An end effector of the full-body solver: how strongly its position target pulls.</summary>
    [Serializable]
    public class IKEffector
    {
        public float positionWeight;
    }

    /// <summary>The full-body biped solver's master weight and the two hand effectors.</summary>
    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public float IKPositionWeight = 1f;
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
    }

    /// <summary>The look-at solver's master weight and how much the body turns with it.</summary>
    [Serializable]
    public class IKSolverLookAt
    {
        public float IKPositionWeight = 1f;
        public float bodyWeight = 0.5f;
    }

    /// <summary>Full-body biped IK component; holds its solver.</summary>
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    /// <summary>Look-at IK component; holds its solver.</summary>
    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
    }
}
