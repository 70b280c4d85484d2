/*
 * Converts a world position into a point relative to the canvas centre, in the canvas's own units.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UiExtension
{
    public static Vector3 WorldToCanvasPoint(this Vector3 position, Canvas canvas, Camera camera = null)
    {
        var canvasSize = Vector2.one;
        // A missing canvas falls back to a 1×1 size, and a missing camera falls back to
        // Camera.main.
        canvasSize = canvas ? (canvas.transform as RectTransform).sizeDelta : canvasSize;
        var canvasCenter = new Vector2(canvasSize.x / 2f, canvasSize.y / 2f);
        var MainCamera = camera == null ? Camera.main : camera;
        var viewportPoint = MainCamera.WorldToViewportPoint(position);
        // On a 1920×1080 canvas, viewport (1, 1) gives (1920, 1080); subtracting the centre gives
        // (960, 540), returned as a Vector3 with z 0.
        var worldObjectScreenPosition = new Vector2((viewportPoint.x * canvasSize.x), (viewportPoint.y * canvasSize.y));
        return worldObjectScreenPosition - canvasCenter;
    }
}
