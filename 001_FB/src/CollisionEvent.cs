using UnityEngine;
using UnityEngine.Events;

/// <summary>A serializable event that hands on a collision (ColliderHandler).</summary>
[System.Serializable]
public class CollisionEvent : UnityEvent<Collision>
{
}
