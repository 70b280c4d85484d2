/*
 * Animates all registered Chest components from one place: every chest shares a single rotation
 * and a sine-wave vertical offset computed once per frame. Start records each chest's starting
 * body position as the centre of its bobbing. UnlockById finds a chest by id and deactivates it.
 */
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;

public class ChestSystem : MonoSystem<Chest>
{
    [Header("Rotate")]
    public Vector3 startRotation = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 rotationAxis = Vector3.up;
    public float rotationSpeed = 180.0f;

    [Header("Move")]
    public float moveSpeed = 1.0f;
    public Vector3 moveOffset = Vector3.up * 0.2f;

    private Quaternion m_deltaRotation;
    private Quaternion m_rotation;

    private Vector3 m_position;

    private void Start()
    {
        m_rotation = Quaternion.Euler(startRotation);
        // Rotation applied over one second; Update scales it by the frame time.
        m_deltaRotation = Quaternion.AngleAxis(rotationSpeed, rotationAxis);

        foreach (var component in components)
        {
            // Recorded here so the bobbing in Update stays centred on each chest's start position.
            component.moveOrigin = component.body.position;
        }
    }

    private void Update()
    {
        // Slerp from identity takes the frame's fraction of the per-second rotation: with 180
        // degrees per second and a 0.02 s frame, the shared rotation turns 3.6 degrees.
        m_rotation *= Quaternion.Slerp(Quaternion.identity, m_deltaRotation, Time.smoothDeltaTime);

        // Swings between -moveOffset and +moveOffset, repeating every 2π/moveSpeed seconds.
        m_position = Mathf.Sin(Time.time * moveSpeed) * moveOffset;
        
        foreach (var component in components)
        {
            // Chests with rotate off neither spin nor bob.
            if (!component.rotate) continue;

            component.body.MoveRotation(m_rotation);
            component.body.MovePosition(component.moveOrigin + m_position);
        }
    }

    public void UnlockById(int id)
    {
        foreach (var component in components)
        {
            if (component.id == id)
            {
                if (component.cheastType == Chest.Kind.Urn) // Ваза
                {
                    Debug.LogError("Urns not implemented");
                }
                else // Если Сундук - деактивируем его
                {
                    component.Deactivate();
                    Debug.LogFormat(component, "Unlock chest {0}", component.name);
                }
                // Only the first chest with a matching id is handled; later duplicates are left
                // alone.
                return;
            }
        }

        Debug.LogWarningFormat("Chest with id={0} not exist!", id);
    }
}
