/*
 * Fills the observer score popup with one row per character. Rows are keyed by Character, so later
 * mentor and score updates reach the right row.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    public class UIObserverPopupScore : UIObserverPopup
    {

        private Dictionary<Character, UIObserverPopupScoreElement> popupScoreElementDictionary = new Dictionary<Character, UIObserverPopupScoreElement>();

        /// <summary>
        /// Clones the template once for each member of the team, initializes the clone with that
        /// character and parents it without keeping its world position. A clone without a score
        /// element is still parented but is not tracked.
        /// </summary>
        protected override void CreateElements(int team, GameObject original, Transform parent)
        {

            var list = Character.GetAllByTeam(team);
            for (int i = 0; i < list.Count; i++)
            {
                if (original != null)
                {
                    GameObject go = GameObject.Instantiate(original) as GameObject;
                    UIObserverPopupScoreElement popupScoreElement = go.GetComponent<UIObserverPopupScoreElement>();
                    if (popupScoreElement != null)
                    {
                        popupScoreElement.Initialize(list[i]);
                        popupScoreElementDictionary.Add(list[i], popupScoreElement);
                    }
                    go.transform.SetParent(parent, false);
                }
            }

            // Destroys the template after the loop, so each team's template is used only by this
            // one call.
            GameObject.Destroy(original);
            original = null;

        }

        public void SetActivateMentor(Character character, bool value)
        {
            if (popupScoreElementDictionary.ContainsKey(character))
            {
                popupScoreElementDictionary[character].MentorActivate(value);
            }
        }

        public void OnScoreChanged()
        {
            // Skips the update when no rows have been built yet, for example before Initialize.
            if (popupScoreElementDictionary.Count == 0) return;

            var list = Character.GetAll();
            for (int i = 0; i < list.Count; i++)
            {
                // Uses the indexer directly, so every character from GetAll must already have a
                // row built from the team lists, or the lookup throws KeyNotFoundException.
                popupScoreElementDictionary[list[i]].OnScoreChanged(list[i]);
            }
        }

    }

}
