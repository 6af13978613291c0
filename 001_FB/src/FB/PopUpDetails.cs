/*
 * Holds the title, body text, OK-button label and OK callback that a popup shows. The three
 * constructors differ only in how many of these fields they set, and any field not set stays null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FB
{
    public class PopUpDetails
    {

        public string textTitle;
        public string textContent;
        public string okButtonTitle;

        public UnityAction unityAction;

        public PopUpDetails(string textTitle, string textContent)
        {
            this.textTitle = textTitle;
            // Turns each literal backslash-n pair from stored text into a real line break.
            // textContent must not be null, because Replace is called on it.
            this.textContent = textContent.Replace("\\n", "\n");
        }

        public PopUpDetails(string textTitle, string textContent, string okButtonTitle)
        {
            this.textTitle = textTitle;
            this.textContent = textContent.Replace("\\n", "\n");
            this.okButtonTitle = okButtonTitle;
        }


        public PopUpDetails(string textTitle, string textContent, string okButtonTitle, UnityAction unityAction)
        {
            this.textTitle = textTitle;
            this.textContent = textContent.Replace("\\n", "\n");
            this.okButtonTitle = okButtonTitle;
            this.unityAction = unityAction;
        }

    }
}
