using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// The charge shot's gauge: the slider runs 0 to 1 and the bands (good, nice, perfect, nice)
    /// are laid along it with the widths given.
    /// </summary>
    public class UIFeverChargeShotGauge : MonoBehaviour
    {
        public Slider slider;
        public RectTransform[] bands = new RectTransform[0];

        public void Initialize(float[] widths)
        {
            float start = 0f;
            for (int i = 0; i < bands.Length && i < widths.Length; i++)
            {
                bands[i].anchorMin = new Vector2(start, bands[i].anchorMin.y);
                start += widths[i];
                bands[i].anchorMax = new Vector2(start, bands[i].anchorMax.y);
            }
            if (slider != null)
            {
                slider.value = 0f;
            }
        }
    }
}
