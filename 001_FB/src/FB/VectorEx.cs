using UnityEngine;

namespace FB
{
    /// <summary>
    /// Vector helpers on the ground plane. Yaw is in degrees, 0 along +z, growing toward +x.
    /// </summary>
    public static class VectorEx
    {
        public static Vector3 YZero(this Vector3 v)
        {
            return new Vector3(v.x, 0.0f, v.z);
        }

        public static Vector3 Y_Zero(this Vector3 v)
        {
            return YZero(v);
        }

        public static float Yaw(this Vector3 v)
        {
            return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
        }

        public static Vector3 FromYaw(this float yaw)
        {
            return Quaternion.Euler(0.0f, yaw, 0.0f) * Vector3.forward;
        }

        public static float SignedAngle(this Vector3 from, Vector3 to)
        {
            return SignedAngle(from, to, Vector3.up);
        }

        public static float SignedAngle(this Vector3 from, Vector3 to, Vector3 axis)
        {
            float angle = Vector3.Angle(from, to);
            return Vector3.Dot(axis, Vector3.Cross(from, to)) < 0.0f ? -angle : angle;
        }

        public static Vector3 LocalToWorldVector(this float yaw, Vector3 local)
        {
            return Quaternion.Euler(0.0f, yaw, 0.0f) * local;
        }

        /// <summary>The local vector turned by the yaw (the origin it is taken at does not matter).</summary>
        public static Vector3 LocalToWorldVector(this Vector3 origin, float yaw, Vector3 local)
        {
            return LocalToWorldVector(yaw, local);
        }

        public static Vector3 LocalToWorldPoint(this Vector3 origin, float yaw, Vector3 local)
        {
            return origin + LocalToWorldVector(yaw, local);
        }

        public static Vector3 WorldToLocalPoint(this Vector3 origin, float yaw, Vector3 world)
        {
            return Quaternion.Euler(0.0f, -yaw, 0.0f) * (world - origin);
        }

        /// <summary>Angle from one direction to the other on the ground, clockwise seen from above, in [0, 360).</summary>
        public static float Angle0to360(this Vector3 from, Vector3 to)
        {
            return (SignedAngle(from.YZero(), to.YZero(), Vector3.up) + 360.0f) % 360.0f;
        }

        /// <summary>True when point lies within radius of center and within angle/2 of the yaw.</summary>
        public static bool PointInArc(this Vector3 center, float radius, float angle, float yaw, Vector3 point)
        {
            Vector3 offset = (point - center).YZero();
            if (offset.magnitude > radius)
            {
                return false;
            }
            return offset == Vector3.zero || Mathf.Abs(Mathf.DeltaAngle(yaw, offset.Yaw())) <= angle * 0.5f;
        }

        /// <summary>Snaps a direction onto the nearest of the given number of ground directions, keeping its length.</summary>
        public static Vector3 ToXZDir(this Vector3 v, uint directions)
        {
            Vector3 flat = v.YZero();
            if (directions == 0 || flat == Vector3.zero)
            {
                return flat;
            }
            float step = 360.0f / directions;
            return FromYaw(Mathf.Round(flat.Yaw() / step) * step) * flat.magnitude;
        }
    
        public static Vector3 To8Dir(this Vector3 v)
        {
            return ToXZDir(v, 8);
        }
    }
}
