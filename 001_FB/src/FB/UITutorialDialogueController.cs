using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>The tutorial's description box: shows the localized text of a key.</summary>
    public class UITutorialDialogueController : MonoBehaviour
    {
        public Text descriptionText;

        public void ShowDescription(string key)
        {
            gameObject.SetActive(true);
            if (descriptionText != null)
            {
                descriptionText.text = Localization.Localize(key);
            }
        }
    }
}
