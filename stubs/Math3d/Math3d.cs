// Stand-in for the Math3d helper script (3D geometry): the line-segment and capsule tests the game calls.
using UnityEngine;

public static class Math3d
{
	/// <summary>The point of segment [linePoint1, linePoint2] nearest to point.</summary>
	public static Vector3 ProjectPointOnLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
	{
		Vector3 line = linePoint2 - linePoint1;
		float lengthSq = Vector3.Dot(line, line);
		if (lengthSq <= 0f)
			return linePoint1;
		float t = Mathf.Clamp01(Vector3.Dot(point - linePoint1, line) / lengthSq);
		return linePoint1 + line * t;
	}

	public static float DistancePointFromLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
	{
		return Vector3.Distance(point, ProjectPointOnLineSegment(linePoint1, linePoint2, point));
	}

	/// <summary>Whether point lies in the capsule of the given radius around segment [p1, p2]; distance is
	/// set to the point's distance from that segment.</summary>
	public static bool CapsulePointIntersectionWithCapsuleEndPoints(Vector3 p1, Vector3 p2, float radius, Vector3 point, ref float distance)
	{
		distance = DistancePointFromLineSegment(p1, p2, point);
		return distance <= radius;
	}
}
