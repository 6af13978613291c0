/*
 * iOS vibration backend. Initialize does nothing, and Vibrate ignores intensity and calls
 * Handheld.Vibrate when vibration is enabled.
 */
using UnityEngine;

public class IOSUtility : NativeUtility
{

	// Use this for initialization
	void Start () {
	}

    public override void Initialize()
    {

    }

    public override void Vibrate(int intensity)
    {
        if (enableVibrate)
        {
            Handheld.Vibrate();
        }
    }
}
