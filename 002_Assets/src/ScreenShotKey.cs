using UnityEngine;

public class ScreenShotKey : MonoBehaviour
{
    public string namePath = "ScreenShot";
    public int IDnamePath = 1;
    [Range(1, 10)]
    public int multiply; //размер scrennShot (* Width, * Height)


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P)) //Выбранная клавиша
        {

            print("Press - Key Code : P");
            // IDnamePath is not changed here, so every press overwrites the same file, e.g.
            // ScreenShot_1.png.
            var path = namePath + "_" + IDnamePath + ".png"; //указанное название и путь, куда сохранится ScreenShot 
            Debug.Log("Screenshot captured! " + path);
            // multiply scales both dimensions, so 2 on a 1280x720 screen saves 2560x1440.
            ScreenCapture.CaptureScreenshot(path, multiply);
        }
    }
}
