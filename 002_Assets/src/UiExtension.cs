using UnityEngine;
using UnityEngine.UI;

public static class UiExtension
{
    /// <summary>
    /// The result is an offset from the canvas centre: on a 1920x1080 canvas, viewport (1,1) gives
    /// (960,540). Without a canvas the size is taken as 1x1.
    /// </summary>
    public static Vector3 WorldToCanvasPoint(this Vector3 position, Canvas canvas, Camera camera = null)
    {
        var Uiscale = Vector2.one;
        Uiscale = canvas ? (canvas.transform as RectTransform).sizeDelta : Uiscale;
        var newPos = new Vector2(Uiscale.x / 2f, Uiscale.y / 2f);
        var MainCamera = camera == null ? Camera.main : camera;
        var temp = MainCamera.WorldToViewportPoint(position);
        var worldObjectScreenPosition = new Vector2((temp.x * Uiscale.x), (temp.y * Uiscale.y));
        return worldObjectScreenPosition - newPos;
    }
}
