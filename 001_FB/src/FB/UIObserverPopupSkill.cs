/*
 * Builds the observer skill popup, with one skill row per character keyed by Character, and owns
 * the one shared tooltip. Skill slots reach the tooltip through this popup, so InitializeToolTip
 * must run before a slot can show one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    public class UIObserverPopupSkill : UIObserverPopup
    {

        [HideInInspector]
        public UGUIToolTip toolTip;

        private Dictionary<Character, UIObserverPopupSkillElement> popupSkillElementDictionary = new Dictionary<Character, UIObserverPopupSkillElement>();

        private const string UGUI_TOOL_TIP_PATH = "Assets/FBLobby/Res2/Prefabs/UGUIToolTip.prefab";

        /// <summary>
        /// Clones the template once for each member of the team, initializes it with that character
        /// and parents it without keeping world position. The template is destroyed afterward, so
        /// it serves only this call.
        /// </summary>
        protected override void CreateElements(int team, GameObject original, Transform parent)
        {

            var list = Character.GetAllByTeam(team);
            for (int i = 0; i < list.Count; i++)
            {
                if (original != null)
                {
                    GameObject go = GameObject.Instantiate(original) as GameObject;
                    UIObserverPopupSkillElement popupSkillElement = go.GetComponent<UIObserverPopupSkillElement>();
                    if (popupSkillElement != null)
                    {
                        popupSkillElement.Initialize(list[i]);
                        popupSkillElementDictionary.Add(list[i], popupSkillElement);
                    }
                    go.transform.SetParent(parent, false);
                }
            }

            GameObject.Destroy(original);
            original = null;

        }

        /// <summary>
        /// Instantiates the tooltip prefab, stores its UGUIToolTip component and parents it here
        /// inactive. If the load fails, toolTip stays null and slots show no tooltip.
        /// </summary>
        public void InitializeToolTip()
        {

            GameObject loaded = AssetBundleLoader.LoadPrefab(UGUI_TOOL_TIP_PATH).Instantiate<GameObject>();

            if (loaded != null)
            {
                toolTip = loaded.GetComponent<UGUIToolTip>();
                loaded.transform.SetParent(this.transform, false);
                loaded.SetActive(false);
            }

        }

    }
}
