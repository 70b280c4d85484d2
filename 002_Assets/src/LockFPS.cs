/*
 * Applies the serialized target frame rate to Application.targetFrameRate once, at Start.
 */
using UnityEngine;

public class LockFPS : MonoBehaviour
{
    [SerializeField][DelayedAttribute] private int m_targetFrameRate = 60;

    void Start()
    {
        SetTargetFrameRate(m_targetFrameRate);
    }

    void SetTargetFrameRate(int fps)
    {
        Application.targetFrameRate = fps;
    }
}
