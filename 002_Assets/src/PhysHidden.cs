using UnityEngine;

/// <summary>
/// An object that a button shows while active and hides while not. Polls active so it can be set
/// from anywhere, as PhysJumper does.
/// </summary>
public class PhysHidden : MonoBehaviour
{
    [Header("Вкл/выкл")]
    public bool active;

    [Header("Скрываемый объект")]
    public GameObject hiddenObject;

    bool prewActive;

    void Start()
    {
        prewActive = active;
        hiddenObject.SetActive(active);
    }

    void Update()
    {
        if (active != prewActive)
        {
            prewActive = active;
            hiddenObject.SetActive(active);
        }
    }
}
