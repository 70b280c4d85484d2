/*
 * Bloom blend and HDR mode enums, each with explicit zero-based codes.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public enum BloomScreenBlendMode {
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode {
        Auto = 0,
        On = 1,
        Off = 2,
    }
}
