/*
 * Drives the camera's field of view from an animation curve over the time since the component was
 * last enabled, restarting at zero on each enable.
 */
using UnityEngine;

public class FOVController : MonoBehaviour
{
    public AnimationCurve curve;

    private float elapsed;

    void OnEnable()
    {
        elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;

        Camera c = GetComponent<Camera>();
        c.fieldOfView = curve.Evaluate(elapsed);
    }
}
