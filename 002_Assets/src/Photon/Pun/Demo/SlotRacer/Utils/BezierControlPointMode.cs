/*
 * Three modes for a Bezier control point: Free, Aligned, Mirrored.
 */
using UnityEngine;


namespace Photon.Pun.Demo.SlotRacer.Utils
{
    public enum BezierControlPointMode
    {
        Free, Aligned, Mirrored
    }
}
