/*
 * Saves screenshots whose file name records a screen proportion and diagonal, logging the name
 * before the capture request.
 */
using UnityEngine;

public class ScreenShoter : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftControl))
        {
        }
    }

    public static void ScreenShot(string proportion, string diagonal)
    {
        // For example, "16x9" and "5.5" give "PR_16x9____DG_5.5.png".
        string fileName = "PR_" + proportion + "____DG_" + diagonal + ".png";
        Debug.Log("Screenshot captured! " + fileName);
        ScreenCapture.CaptureScreenshot(fileName);
    }
}
