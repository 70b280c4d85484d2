/*
 * Explicit zero-based codes for tweak mode and lens flare style.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public enum TweakMode34 {
        Basic = 0,
        Complex = 1,
    }

    public enum LensflareStyle34 {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }
}
