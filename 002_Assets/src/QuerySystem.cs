/*
 * Animates every registered Query body together: each keeps its own start position, but all share
 * one rotation and one offset along moveOffset, computed once per frame. Start sets the base
 * rotation, the per-second turn and each origin; Update advances the shared values and moves each
 * rigidbody with MoveRotation and MovePosition.
 */
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;

public class QuerySystem : MonoSystem<Query>
{
    [Header("Rotate")]
    public Vector3 startRotation = new Vector3(0f, 0f, 0f);
    public Vector3 rotationAxis = Vector3.up;
    public float rotationSpeed = 180f;

    [Header("Move")]
    public float moveSpeed = 1f;
    public Vector3 moveOffset = Vector3.up * 0.2f;

    private Quaternion m_deltaRotation;
    private Quaternion m_rotation;
    private Vector3 m_position;

    void Start()
    {
        m_rotation = Quaternion.Euler(startRotation);
        m_deltaRotation = Quaternion.AngleAxis(rotationSpeed, rotationAxis);
        foreach (Query query in components)
        {
            query.moveOrigin = query.body.position;
        }
    }

    void Update()
    {
        // Slerp from identity by the frame time gives that fraction of the per-second turn: at 60
        // fps about 0.0167 of 180 degrees, roughly 3 degrees per frame.
        m_rotation *= Quaternion.Slerp(Quaternion.identity, m_deltaRotation, Time.smoothDeltaTime);
        // With the defaults the offset swings between -0.2 and +0.2 on Y, one full cycle about
        // every 6.28 seconds.
        m_position = Mathf.Sin(Time.time * moveSpeed) * moveOffset;
        foreach (Query query in components)
        {
            query.body.MoveRotation(m_rotation);
            query.body.MovePosition(query.moveOrigin + m_position);
        }
    }
}
