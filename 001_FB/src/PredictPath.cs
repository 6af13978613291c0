/*
 * Predicts the flight of the attached Rigidbody from its current position and velocity.
 * CalculatePath advances the velocity under gravity in steps of fixed distance, not fixed time.
 * Each step is raycast so that the path reflects off colliders and records whether a ground-tagged
 * collider was hit. GetPosition recalculates the path, interpolates a point at a given time and
 * caches the path in trajectoryPoints. GetMaximumHeightTime reads only that cache, so it returns 0
 * until GetPosition has run. Each method defers to an assigned Lua hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PredictPath : MonoBehaviour
{
    public LayerMask CollisionLayerMask;
    public string GroundTag;
    /// <summary>
    /// Total number of points returned, the starting point included.
    /// </summary>
    public int SegmentCount = 20;
    /// <summary>
    /// World distance covered per step; the time step is derived from it.
    /// </summary>
    public float SegmentScale = 1f;
    public int PastPointThreshold = 3;
    public bool DrawGizmos;
    public bool DrawGizmoTimes;
    public Color GizmoColor = Color.gray;

    private Rigidbody rigidbody;
    private List<TrajectoryPoint> trajectoryPoints = new List<TrajectoryPoint>();
    /// <summary>
    /// Exposes the list cached by the last GetPosition call that produced points.
    /// </summary>
    public List<TrajectoryPoint> TrajectoryPoints
    {
        get { return trajectoryPoints; }
    }

	private bool _dirty = true;

    private static LuaInterface.LuaFunction m_Fix_Awake;
    private static LuaInterface.LuaFunction m_Hook_CalculatePath;
    private static LuaInterface.LuaFunction m_Fix_CalculatePath;
    private static LuaInterface.LuaFunction m_Hook_GetMaximumHeightTime;
    private static LuaInterface.LuaFunction m_Fix_GetMaximumHeightTime;
    private static LuaInterface.LuaFunction m_Hook_GetPosition;
    private static LuaInterface.LuaFunction m_Fix_GetPosition;

	void Awake()
	{
        // A hook replaces Awake entirely and leaves rigidbody unset, so CalculatePath would then
        // depend on the hook having set it.
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(this);
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(this);
        }

        // CalculatePath reads the velocity and position of this body, so a missing Rigidbody fails
        // here at startup instead of later.
        rigidbody = GetComponent<Rigidbody>();
		if ( rigidbody == null )
			throw new UnityException("PredictPath.Awake(): no rigidbody found on attached GameObject");
	}

	/// <summary>
	/// Builds a fresh list on each call and does not touch the cached trajectoryPoints.
	/// </summary>
	public List<TrajectoryPoint> CalculatePath ()
	{
        if (m_Hook_CalculatePath != null)
        {
            return m_Hook_CalculatePath.Call(this)[0] as List<TrajectoryPoint>;
        }
        if (m_Fix_CalculatePath != null)
        {
            m_Fix_CalculatePath.Call(this);
        }

        bool bouncedGround = false;
	    float reachTime = 0.0f;

	    var result = new List<TrajectoryPoint>();
	    Vector3 velocity = rigidbody.velocity;
        // The first point is the current state at time 0.
        result.Add(new TrajectoryPoint(rigidbody.position, velocity, reachTime, bouncedGround));

	    // Calculate subsequent points
	    for(int i=1; i<SegmentCount; i++)
	    {
	        // Calculate velocity after SegmentScale
            float scale = velocity.sqrMagnitude != 0 ? (SegmentScale / velocity.magnitude) : 0;
	        // The time step is the distance divided by the speed; at speed 10 with SegmentScale 1
	        // it is 0.1 s, so gravity (0, -9.81, 0) adds (0, -0.981, 0). At zero speed the step is
	        // 0, and every later point repeats the start.
	        velocity += Physics.gravity * scale;

	        // Check for collisions between current point and the next
	        RaycastHit hit;
	        Vector3 t = result[i-1].Position;
            // The cast uses the velocity after gravity has been applied and only reaches
            // SegmentScale, which matches one step of travel.
            if (Physics.Raycast(t, velocity, out hit, SegmentScale, CollisionLayerMask.value))
            {
                // Once set, the flag stays true for every later point of this path.
                if (hit.collider.CompareTag(GroundTag))
                    bouncedGround = true;

                // Set position to collision point
                Vector3 newPosition = t + velocity.normalized * hit.distance;

                // Scale time step to ratio of hit.distance / SegmentScale
                scale *= (hit.distance / SegmentScale);

                // Adjust gravity effect on leftover velocity after collision
                velocity -= Physics.gravity * (SegmentScale - hit.distance) / velocity.magnitude;

                // Reflect velocity off of normal
                velocity = Vector3.Reflect(velocity, hit.normal);

                reachTime += scale;
                result.Add(new TrajectoryPoint(newPosition, velocity, reachTime, bouncedGround));
            }
            else
            {
                // New position
                Vector3 newPosition = result[i - 1].Position + (velocity * scale);

                reachTime += scale;
                result.Add(new TrajectoryPoint(newPosition, velocity, reachTime, bouncedGround));
            }
	    }
        return result;
	}

    /// <summary>
    /// Scans from the start only while height strictly rises and returns the ReachTime of the last
    /// rising point. height starts at 0, so a first point at or below y = 0 stops the scan at once
    /// and yields 0.
    /// </summary>
    public float GetMaximumHeightTime()
    {
        if (m_Hook_GetMaximumHeightTime != null)
        {
            return Convert.ToSingle(m_Hook_GetMaximumHeightTime.Call(this)[0]);
        }
        if (m_Fix_GetMaximumHeightTime != null)
        {
            m_Fix_GetMaximumHeightTime.Call(this);
        }

        float maximumHeight = 0;
        if (trajectoryPoints.Count > 0)
        {
            float height = 0f;
            int index = -1;
            for (int i = 0; i < trajectoryPoints.Count; i++)
            {
                if (height < trajectoryPoints[i].Position.y)
                {
                    height = trajectoryPoints[i].Position.y;
                    index = i;
                }
                else
                {
                    break;
                }
            }

            if (index >= 0)
                maximumHeight = trajectoryPoints[index].ReachTime;
        }
        return maximumHeight;
    }

    /// <summary>
    /// Returns Vector3.zero when no point lies within 100 s of time.
    /// </summary>
    public Vector3 GetPosition(float time)
    {
        if (m_Hook_GetPosition != null)
        {
            return (Vector3)m_Hook_GetPosition.Call(this, time)[0];
        }
        if (m_Fix_GetPosition != null)
        {
            m_Fix_GetPosition.Call(this, time);
        }

        // This local shadows the field until it is stored below.
        List<TrajectoryPoint> trajectoryPoints = CalculatePath();

        Vector3 position = Vector3.zero;
        if (trajectoryPoints.Count > 0)
        {
            int index = -1;
            // Starting at 100 makes points more than 100 s away from time never qualify.
            float offset = 100f;

            for (int i = 0; i < trajectoryPoints.Count; i++)
            {
                float temp = trajectoryPoints[i].ReachTime - time;
                if (Mathf.Abs(offset) > Mathf.Abs(temp))
                {
                    offset = temp;
                    index = i;
                }
            }


            if (index >= 0)
            {
                int a;
                int b;

                // Picks the pair around time; at either end the clamp makes a equal b, and
                // InverseLerp then yields that point itself.
                if (trajectoryPoints[index].ReachTime < time)
                {
                    a = index;
                    b = Mathf.Clamp(index + 1, 0, trajectoryPoints.Count - 1);
                }
                else
                {
                    a = Mathf.Clamp(index - 1, 0, trajectoryPoints.Count - 1);
                    b = index;
                }

                // With points at 0.1 s and 0.2 s and time 0.13, the nearest point is at 0.1 s, so
                // a is that point, b is the next one and the blend factor is 0.3.
                position.x = Mathf.Lerp(trajectoryPoints[a].Position.x, trajectoryPoints[b].Position.x,
                    Mathf.InverseLerp(trajectoryPoints[a].ReachTime, trajectoryPoints[b].ReachTime, time));
                position.y = Mathf.Lerp(trajectoryPoints[a].Position.y, trajectoryPoints[b].Position.y,
    Mathf.InverseLerp(trajectoryPoints[a].ReachTime, trajectoryPoints[b].ReachTime, time));
                position.z = Mathf.Lerp(trajectoryPoints[a].Position.z, trajectoryPoints[b].Position.z,
    Mathf.InverseLerp(trajectoryPoints[a].ReachTime, trajectoryPoints[b].ReachTime, time));
            }

            // Cached even when no point qualified, so GetMaximumHeightTime sees this latest path.
            this.trajectoryPoints = trajectoryPoints;
        }
        return position;
    }


    private static LuaInterface.LuaFunction m_Hook_Awake = null;
}
