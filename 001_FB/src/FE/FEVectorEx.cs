/*
 * Gives vectors one extension method that projects them onto the ground plane.
 */
using UnityEngine;

namespace FE
{
    public static class FEVectorEx
    {
        /// <summary>
        /// 去掉高度（y 置 0），用于地面上的距离与方向
        /// </summary>
        public static Vector3 Y_Zero(this Vector3 v)
        {
            // For example, (1, 5, 2) becomes (1, 0, 2).
            return new Vector3(v.x, 0f, v.z);
        }
    }
}
