/*
 * Drives a launch progress display. Init sets the label font and empties the fill image.
 * SetProgress then maps a 0–1 value to the fill amount and a whole-percent label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLaunchProgressBar : MonoBehaviour
{
	[SerializeField] private Image		m_Mask;
	[SerializeField] private Text		m_ProgressText;

	public void Init(Font m_Font)
	{
		m_ProgressText.font = m_Font;
		m_Mask.fillAmount = 0f;
	}

	public void SetProgress(float value)
	{
		m_Mask.fillAmount = value;
		// The cast truncates, so 0.999 shows 99%, not 100%.
		m_ProgressText.text = string.Format("{0}%", (int)(value * 100));
	}

    void OnDestroy()
    {
        if (m_ProgressText != null)
        {
            m_ProgressText.font = null;
        }
    }
}
