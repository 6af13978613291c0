/*
 * Reveals a string one character at a time in the Text component on the same GameObject, hiding
 * continueIcon while the text runs and showing it once the last character appears. Awake clears
 * the text and hides the icon. Callers run DisplayString as a coroutine, and continueIcon must be
 * assigned before Awake runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace FB
{
    // Script must use with UnityEngine.UI Text component
    [RequireComponent(typeof(Text))]
    public class DialogueAnimation : MonoBehaviour
    {
        #region serialize field
        //In seconds
        public float seconds = 0.5f;
        public float characterRateMultiplier = 0.5f;
        #endregion

        #region private field
        private Text textComponent;
        #endregion

        #region public field
        [HideInInspector]
        public bool isStringBeingRevealed = false;
        public GameObject continueIcon;
        public Coroutine displayCoroutine;
        #endregion

        #region unity event
        void Awake()
        {
            textComponent = GetComponent<Text>();

            textComponent.text = string.Empty;

            HideIcon();
        }
        #endregion

        #region method
        /// <summary>
        /// A null or empty string ends the coroutine at once and leaves the previous text and the
        /// icon as they were.
        /// </summary>
        public IEnumerator DisplayString(string stringToDisplay, bool isEndOfDialogue = false)
        {

            if (string.IsNullOrEmpty(stringToDisplay))
                yield break;

            int textLength = stringToDisplay.Length;    //The length of the string
            int currentCharacterIndex = 0;    //The index of the current character

            HideIcon();

            //Reset the displayed text
            textComponent.text = string.Empty;

            while (currentCharacterIndex < textLength)
            {
                textComponent.text += stringToDisplay[currentCharacterIndex];
                currentCharacterIndex++;

                // The wait comes only between characters, so n characters take n-1 waits; "Hi" at
                // 0.5 seconds shows "H", waits 0.5 seconds, appends "i" and stops. WaitForSeconds
                // runs on scaled time.
                if (currentCharacterIndex < textLength)
                {
                    yield return new WaitForSeconds(seconds);
                }
                else
                {
                    break;
                }
            }
            // The icon appears only after a full reveal, so stopping the coroutine partway leaves
            // it hidden.
            ShowIcon(isEndOfDialogue);
            isStringBeingRevealed = false; 
        }

        void HideIcon()
        {
            continueIcon.SetActive(false);
        }

        public void ShowIcon(bool isEndOfDialogue)
        {
            continueIcon.SetActive(true);
        }
        #endregion
    }
}
