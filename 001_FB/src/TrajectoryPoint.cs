using UnityEngine;

public class TrajectoryPoint
{
	
	public Vector3 Position;
	public Vector3 Velocity;
	public float ReachTime;
	public bool BouncedGround;
	
	public TrajectoryPoint ( Vector3 position, Vector3 velocity, float reachTime, bool bouncedGround )
	{
		Position = position;
		Velocity = velocity;
		ReachTime = reachTime;
		BouncedGround = bouncedGround;
	}
	
	/// <summary>
	/// True once the current Time.time is later than ReachTime.
	/// </summary>
	public bool IsPast
	{
		get { return Time.time - ReachTime > 0; }
	}
}
