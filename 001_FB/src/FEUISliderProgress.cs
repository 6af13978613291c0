/*
 * Turns an integer percentage into a 0–1 slider value and applies it at once, e.g. 45 becomes
 * 0.45.
 */
using UnityEngine;
using UnityEngine.UI;

public class FEUISliderProgress : MonoBehaviour 
{
	public Slider slider;
	private float startTime;
	private float currentTime;
	private float targetTime;
	private float targetProgress;
	private const float DELAY_TIME = 0.2f;
	private void Awake()
	{
		startTime = 0.0f;
		currentTime = startTime;
	}

	public void UpdateProgressbar(int progress)
	{
		targetProgress = progress / 100f;
		slider.value = targetProgress;
	}
}
