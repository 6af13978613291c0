/*
 * Gives fixed colours as static readonly fields. Each is built from 8-bit channels with full alpha
 * and converted once, at type initialization, from Color32 to the float Color.
 */
using UnityEngine;

namespace FB
{
    /// <summary>Named web colours for the debug drawings.</summary>
    public static class ColorEx
    {
        /// <summary>
        /// The implicit Color32 to Color conversion divides each channel by 255. For example, 176
        /// becomes about 0.69.
        /// </summary>
        public static readonly Color LightSteelBlue = new Color32(176, 196, 222, 255);
        public static readonly Color Thistle = new Color32(216, 191, 216, 255);
        public static readonly Color RebeccaPurple = new Color32(102, 51, 153, 255);
        public static readonly Color Olive = new Color32(128, 128, 0, 255);
        public static readonly Color Navy = new Color32(0, 0, 128, 255);
        public static readonly Color MediumOrchid = new Color32(186, 85, 211, 255);
        public static readonly Color Gold = new Color32(255, 215, 0, 255);
        public static readonly Color DeepPink = new Color32(255, 20, 147, 255);
    }
}
