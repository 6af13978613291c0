/*
 * Initialize wires the options pop-up's buttons: resume hides the pop-up, and quit calls
 * UIGame.OnQuitGame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>The in-match options pop-up: resume, or leave the match.</summary>
    public class UIInMatchOptions : MonoBehaviour
    {
        public Button resumeButton;
        public Button quitButton;
        private UIGame ui;

        public void Initialize(UIGame ui)
        {
            this.ui = ui;
            // Buttons left unassigned are skipped.
            if (resumeButton != null)
            {
                resumeButton.onClick.AddListener(() => gameObject.SetActive(false));
            }
            if (quitButton != null)
            {
                quitButton.onClick.AddListener(UIGame.OnQuitGame);
            }
        }
    }
}
