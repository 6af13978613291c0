/*
 * Applies a short random yaw shake to the attached camera that fades out over time. ShakeCamera
 * loads the inspector values into working fields and starts the Shake coroutine. That coroutine
 * reads those fields every frame until the remaining duration runs out, then resets the rotation.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
   	public float initShakeAmount;
	public float initShakeDuration;

    private float shakeAmount = 0.0f;
    private float shakeDuration = 0.0f;
    private float shakePercentage = 0.0f;
    private float startAmount = 0.0f;
    private float startDuration = 0.0f;
	private bool isRunning = false;

	public float smoothAmount = 5.0f;
	public bool smooth = false; 

	private Camera arcadeCamera;

	void Start () 
	{
		arcadeCamera = GetComponent<Camera>();
	}
	
    void ShakeCamera()
	{
		shakeAmount = initShakeAmount;
		shakeDuration = initShakeDuration;
		startAmount = shakeAmount;
		startDuration = shakeDuration;

		StopCoroutine(Shake());
		// If a shake is already running, the fields set above are picked up by the running loop,
		// so calling again restarts the fade from full strength instead of starting a second loop.
		if(!isRunning)
			StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		isRunning = true;
		// If initShakeDuration is 0.01 or less, the loop never runs and the camera is only reset
		// to identity.
		while(shakeDuration > 0.01f)
		{
			Vector3 rotationAmount = Random.insideUnitSphere * shakeAmount;
			// Only the Y component is kept, so the camera yaws from side to side and never pitches
			// or rolls.
			rotationAmount.x = 0;
			rotationAmount.z = 0;

			shakePercentage = shakeDuration / startDuration;

			// The strength falls linearly with the time left. With amount 2 and duration 0.5, at
			// 0.25 seconds left the strength is 2 * 0.5 = 1.
			shakeAmount = startAmount * shakePercentage;
			shakeDuration -= Time.deltaTime;
		
			if(smooth)
				arcadeCamera.transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotationAmount), Time.deltaTime * smoothAmount);
			else 
				arcadeCamera.transform.localRotation = Quaternion.Euler(rotationAmount);
			yield return null;
		}

		arcadeCamera.transform.localRotation = Quaternion.identity;
		isRunning = false;
	}
}
