/*
 * Creates a UIObject under this controller for a given character, returning null when no prefab is
 * set.
 */
using UnityEngine;

namespace FB
{
    public class UIObjectController : MonoBehaviour
    {
        public GameObject uiObject;


        /// <summary>
        /// Initialize the specified character.
        /// </summary>
        /// <param name="character">Character.</param>
        public UIObject Initialize(Character character)
        {
            if (uiObject != null) 
            {
                GameObject temp = Instantiate (uiObject) as GameObject;
                temp.transform.SetParent (this.transform);
                temp.transform.Reset ();

                UIObject ui = temp.GetComponent <UIObject> ();
                ui.character = character;

                // If the prefab is active, UIObject.Awake already ran during Instantiate with no
                // character and hid the copy; activating it after assigning the character shows it
                // again.
                temp.SetActive (true);

                return ui;
            }

            return null;
        }
    }
}
