using UnityEngine;

/// <summary>
/// A fired arrow: flies in a straight line from its start toward the aimed point and on past it,
/// then removes itself after lifeTime seconds.
/// </summary>
public class TrapArrowFly : MonoBehaviour
{
    [Header("Скорость стрелы")]
    public float speed = 20f;

    [Header("Время жизни (с)")]
    public float lifeTime = 3f;

    private Vector3 m_direction;
    private float m_age;

    /// <summary>
    /// Puts the arrow at from, turned to euler, heading for to.
    /// </summary>
    public void Init(Vector3 from, Vector3 to, Vector3 euler)
    {
        transform.position = from;
        transform.rotation = Quaternion.Euler(euler);
        m_direction = (to - from).normalized;
        m_age = 0f;
    }

    void Update()
    {
        transform.position += m_direction * speed * Time.deltaTime;

        m_age += Time.deltaTime;
        if (m_age >= lifeTime)
            Destroy(gameObject);
    }
}
