/*
 * While LeftControl is held, saves a screenshot every frame at the screen size times the
 * multiplier, overwriting one PNG named after names.
 */
using System;
using UnityEngine;

public class ScreenShooter : MonoBehaviour
{
    public string names;
    [Range(0, 10)]
    public int SuperScreenMultiplier;

    [Header("read only")]
    public Vector2 screenshotResolution;

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftControl))
        {
            // For example, 1920x1080 with multiplier 2 shows 3840x2160.
            screenshotResolution = new Vector2(Camera.main.pixelRect.width * SuperScreenMultiplier, Camera.main.pixelRect.height * SuperScreenMultiplier);
            string screenShotname = "Assets/GetOverIt/Icons_GO/"+names+".png";
            Debug.Log("Screenshot captured! "+ screenShotname);
            ScreenCapture.CaptureScreenshot(screenShotname, SuperScreenMultiplier);
        }
    }
}
