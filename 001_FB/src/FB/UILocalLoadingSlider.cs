/*
 * Shows single-play loading progress. UpdateProgressbar sets a target fraction and a five-second
 * deadline, and Update eases the slider toward it each frame while showing the value times 100,
 * rounded.
 */
namespace FB
{
	using UnityEngine;
	using UnityEngine.UI;
	using LuaInterface;

	public class UILocalLoadingSlider : MonoBehaviour
	{
		public Slider slider;
		public Text text;

		float startTime;
		float currentTime;
		float targetTime;

		float targetProgress;

		const float DELAY_TIME = 5f;

		static LuaFunction m_Hook_Awake = null;
		static LuaFunction m_Fix_Awake;
		static LuaFunction m_Hook_Update;
		static LuaFunction m_Fix_Update;
		static LuaFunction m_Hook_UpdateProgressbar;
		static LuaFunction m_Fix_UpdateProgressbar;

		void Awake ()
		{
			if (m_Hook_Awake != null) {
				m_Hook_Awake.Call (new object[] { this });
				return;
			}
			if (m_Fix_Awake != null) {
				m_Fix_Awake.Call (new object[] { this });
			}
			
			startTime = 0;
			currentTime = startTime;
		}

		void Update ()
		{
			if (m_Hook_Update != null) {
				m_Hook_Update.Call (new object[] { this });
				return;
			}
			if (m_Fix_Update != null) {
				m_Fix_Update.Call (new object[] { this });
			}

			currentTime += Time.deltaTime;

			// startTime stays 0, so t is currentTime divided by targetTime. Lerp clamps t to the
			// range 0 to 1.
			float t = (currentTime - startTime) / (targetTime - startTime);
			slider.value = Mathf.Lerp (slider.value, targetProgress, t);
			text.text = Mathf.Round (slider.value * 100).ToString ();
		}

		public void UpdateProgressbar (LoadingComplete loadingComplete)
		{
			if (m_Hook_UpdateProgressbar != null) {
				m_Hook_UpdateProgressbar.Call (new object[] { this, loadingComplete });
				return;
			}
			if (m_Fix_UpdateProgressbar != null) {
				m_Fix_UpdateProgressbar.Call (new object[] { this, loadingComplete });
			}

			targetTime = GameTime.local + DELAY_TIME;
			// Adds 20 points before scaling to a fraction. For example, progress 30 gives 0.5, and
			// the label moves toward 50.
			targetProgress = ((float)loadingComplete.progress + 20) / 100;
		}
	}
}
