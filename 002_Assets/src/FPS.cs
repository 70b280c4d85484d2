/*
 * Shows a frame-rate readout in a Text on the same object. Update counts frames and, once more
 * than updateInterval real seconds have passed, turns the count into frames per second. A
 * coroutine started in OnEnable writes that value to the text every interval until the component
 * is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    int frames = 0;
    double lastInterval;
    float fps;

    private Text _text;

    void Awake()
    {
        _text = gameObject.GetComponent<Text>();
        frames = 0;
    }

    void OnEnable()
    {
        lastInterval = Time.realtimeSinceStartup;
        StartCoroutine(UpdateInfo());
    }

    void Update()
    {
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Example: 30 frames over 0.5 s gives 60.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }

    IEnumerator UpdateInfo()
    {
        while (isActiveAndEnabled)
        {
            _text.text = string.Format("{0:f2}", fps);
            yield return new WaitForSecondsRealtime(updateInterval);
            yield return new WaitForEndOfFrame();
        }
    }
}
