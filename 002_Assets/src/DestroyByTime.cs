using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    public float lifetime;
    // Start is called before the first frame update
    void Start()
    {
        // Lifetime is in seconds from Start; 0 destroys the object at the end of the frame.
        Destroy(gameObject,lifetime);
    }

}
