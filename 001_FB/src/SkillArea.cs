/*
 * Holds serializable asset data for a skill area: one rectangle with X and Y bounds, plus an array
 * of circular sectors bounded by angle and radius ranges.
 */
using System;
using UnityEngine;

public class SkillArea : ScriptableObject
{
	[Serializable]
	public struct Rect
	{
		public Vector2 position;
		public float minX;
		public float maxX;
		public float minY;
		public float maxY;
	}

	[Serializable]
	public struct Circle
	{
		public Vector2 position;
		public float minAngle;
		public float maxAngle;
		public float minRadius;
		public float maxRadius;
	}

	[Serializable]
	public struct AreaGroup
	{
		public Rect rect;
		public Circle[] circles;	
	}

	public AreaGroup areaGroup;
}
