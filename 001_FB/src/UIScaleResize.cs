/*
 * On Awake, compares the display's width/height ratio with a threshold and applies a preset local
 * scale when the chosen condition holds.
 */
using UnityEngine;

public class UIScaleResize : MonoBehaviour {
	public enum Condition {
		OverThan,
		LessThan
	}
	public float ratio;
	public Condition condition;
	public Vector3 scale;

	void Awake () {
		// For example, 1920x1080 gives about 1.78.
		float res = (float)Screen.currentResolution.width / (float)Screen.currentResolution.height;
		bool on = false;

		switch (condition) {
		case Condition.OverThan:
			if (res > ratio) {
				on = true;
			}
			break;
		case Condition.LessThan:
			if (res < ratio) {
				on = true;
			}
			break;
		default :
			break;
		}

		// A ratio equal to the threshold matches neither condition, so the scale stays unchanged.
		if (on) {
			transform.localScale = scale;
		}
	}
}
