/*
 * Builds one clickable element from a prefab for each character on the team given by teamNumber,
 * keyed by Character, and can switch every element's highlight on or off together. The prefab is
 * destroyed after use, so Initialize builds the list once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    public class UIObserverCharacterMenu : MonoBehaviour
    {
        /// <summary>
        /// The team number.
        /// </summary>
        public int teamNumber;

        /// <summary>
        /// 캐릭터의 인스턴시에이트 타겟
        /// </summary>
        public GameObject elementPrefab;

        /// <summary>
        /// 엘리먼트(요소) 객체들 검색용 집합.
        /// </summary>
        public Dictionary<Character, UIObserverCharacterElement> elementDictionary = new Dictionary<Character, UIObserverCharacterElement>();


        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public void Initialize()
        {
            System.Collections.Generic.List<Character> characters = Character.GetAllByTeam (teamNumber);

            for (int i = 0; i < characters.Count; i++) 
            {
                if (elementPrefab != null) 
                {
                    // Each clone is parented with its local layout kept and is initialized with
                    // its character before it is registered; a clone without
                    // UIObserverCharacterElement stays in the hierarchy unregistered.
                    GameObject temp = Instantiate (elementPrefab) as GameObject;
                    temp.transform.SetParent (this.transform, false);
                    temp.transform.Reset ();

                    UIObserverCharacterElement elementUI = temp.GetComponent <UIObserverCharacterElement> ();

                    if (elementUI != null) 
                    {
                        elementUI.Initialize (characters [i]);

                        // Add throws if the same Character appears twice.
                        elementDictionary.Add (characters [i], elementUI);
                    }
                }
            }

            Destroy (elementPrefab);
            elementPrefab = null;
        }

        /// <summary>
        /// 엘리먼트(Element):원소 오브젝트 활성/비활성화.
        /// </summary>
        /// <param name="value">選手エレメントの表示/非表示を切り替えます.</param>
        public void SetElementActivationObject(bool value)
        {
            foreach (UIObserverCharacterElement element in elementDictionary.Values) 
            {
                if (element.activationObject != null) 
                {
                    // Only elements whose highlight differs from value are changed, and elements
                    // without an activation object are skipped.
                    if (element.activationObject.activeSelf != value) 
                    {
                        element.activationObject.SetActive (value);
                    }
                }
            }
        }
    }
}
