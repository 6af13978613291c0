/*
 * Sorts toDir into one of four 90-degree sectors around fromDir, from their signed angle: negative
 * angles give left, positive give right.
 */
using UnityEngine;
using FB;

namespace FB
{
    public static class Direction4
    {
        public enum Side
        {
            front = 0,
            left,
            right,
            back
            
        }
        
        public static Side DirSide ( Vector3 fromDir , Vector3 toDir )
        {
            float angle = VectorEx.SignedAngle(fromDir, toDir);
            // Borders are inclusive for the sides, so 45 gives right, -135 gives left and 136
            // gives back.
            if(angle < 45f && angle > -45f)
                return Side.front;
            else if(angle <= -45f && angle >= -135f)
                return Side.left;
            else if(angle >= 45f && angle <= 135f)
                return Side.right;
            else
                return Side.back;
        }  
    }
}
