/*
 * Holds public static tuning values for AI play; they are fields rather than constants, so code
 * can change them at runtime.
 */
namespace FB
{
    using UnityEngine;

    public class AIConstant
    {
        public static float REBOUND_KNIFE_REBOUND_BIOS = 0.5f;
        public static float BALL_TECH_PROB = 80f;
        public static float FaceUpPlaceMin = 4f;
        public static float FaceUpPlaceMax = 8f;
        public static float CharacterCapsuleRadius = 8f;
    }
}
