using UnityEngine;
using UnityEngine.Events;

/// <summary>A serializable event that hands on the collider of a trigger contact (ColliderHandler).</summary>
[System.Serializable]
public class TriggerEvent : UnityEvent<Collider>
{
}
