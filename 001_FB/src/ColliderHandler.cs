/*
 * Re-raises Unity's 3D collision and trigger callbacks on this object through public event fields.
 * Each callback passes its Collision or Collider argument unchanged to the matching field. Only 3D
 * messages are handled here, and 2D physics callbacks are not forwarded.
 */
using UnityEngine;

public class ColliderHandler : MonoBehaviour
{

    /// <summary>
    /// The collision fields receive the Collision data. The trigger fields below receive the other
    /// object's Collider.
    /// </summary>
    public CollisionEvent onCollisionEnter;
    public CollisionEvent onCollisionStay;
    public CollisionEvent onCollisionExit;
    public TriggerEvent onTriggerEnter;
    public TriggerEvent onTriggerStay;
    public TriggerEvent onTriggerExit;

    /// <summary>
    /// Each handler checks for null first, so an unassigned field makes the callback a no-op
    /// instead of a NullReferenceException.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (onCollisionEnter != null)
        {
            onCollisionEnter.Invoke(collision);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (onCollisionStay != null)
        {
            onCollisionStay.Invoke(collision);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (onCollisionExit != null)
        {
            onCollisionExit.Invoke(collision);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (onTriggerEnter != null)
        {
            onTriggerEnter.Invoke(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (onTriggerStay != null)
        {
            onTriggerStay.Invoke(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (onTriggerExit != null)
        {
            onTriggerExit.Invoke(other);
        }
    }
}
