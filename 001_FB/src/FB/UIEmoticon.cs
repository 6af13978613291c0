/*
 * Spawns short-lived emoticon bubbles above characters by cloning a template UICharacterEmoticon.
 * It keeps at most one tracked bubble per character ID in EmoticonList. A normal emoticon replaces
 * the character's previous bubble. A pass icon is dropped while an earlier bubble for that
 * character is still active. Per-icon position offsets come from offsetGroups, indexed in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class UIEmoticon : MonoBehaviour
    {
        public string PassIconName = string.Empty;
        public int DefaultIconSize = 40;
        public int PassIconSize = 65;
        public UICharacterEmoticon Emoticon;
        public float duration = 1.5f;

        private Animator animator;
        /// <summary>
        /// Each entry is the last bubble spawned for a character ID. After its delayed Destroy
        /// runs, the entry compares equal to null and is simply removed on the next call.
        /// </summary>
        private Dictionary<uint, GameObject> EmoticonList = new Dictionary<uint, GameObject>();

        [System.Serializable]
        public struct OffsetGroup
        {
            public string iconName;
            public Vector3 positionOffset;
        }

        public OffsetGroup[] offsetGroups;
        private Dictionary<string, Vector3> offsetDictionary;

        private static LuaInterface.LuaFunction m_Hook_Awake = null;

		private static LuaInterface.LuaFunction m_Fix_Awake;

		private void Awake()
        {
			
            if(m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
			
			if(m_Fix_Awake != null)
			{
				m_Fix_Awake.Call( this );
			}
			offsetDictionary = new Dictionary<string, Vector3>();
            // Dictionary.Add throws on a duplicate iconName, and a null offsetGroups array also
            // throws here.
            for (int i = 0; i < offsetGroups.Length; ++i)
                offsetDictionary.Add(offsetGroups[i].iconName, offsetGroups[i].positionOffset);
        }

        public void SetEmoticon(Character character, string iconName, bool isPass = false)
        {
            if (ReplayManager.isReplayingMode)
                return;

            if (Emoticon == null)
                return;

            //pass 아이콘인 경우, 1.5초 동안 1개만 보여질 수 있도록
            if (EmoticonList.ContainsKey(character.charID))
            {
                if (EmoticonList[character.charID] != null)
                {
                    if (isPass)
                    {
                        // An active bubble blocks a new pass icon, which gives the at most one
                        // pass per duration behaviour with the default 1.5 seconds.
                        if(EmoticonList[character.charID].activeSelf == true)
                            return;
                    }
                    else
                    {
                        Destroy(EmoticonList[character.charID]);
                    }
                }

                // The entry is removed in every path that gets here, so the new bubble is recorded
                // below.
                EmoticonList.Remove(character.charID);
            }

            var emoticon = Instantiate(Emoticon.gameObject).GetComponent<UICharacterEmoticon>();
            if (emoticon != null)
            {
                string iconNameToUse = isPass ? PassIconName : iconName;
                // The size is PassIconSize for a pass icon and DefaultIconSize otherwise, 65 and
                // 40 by default.
                emoticon.SetCharacter(character, iconNameToUse, isPass ? PassIconSize : DefaultIconSize);
                emoticon.duration = duration;
                if (offsetDictionary.ContainsKey(iconNameToUse))
                    emoticon.offset = offsetDictionary[iconNameToUse];
                emoticon.gameObject.SetActive(true);

                // The animator is taken from the template's children on each call, not from the
                // clone.
                animator = Emoticon.GetComponentInChildren<Animator>();
                if (animator != null)
                {
                    Animator spriteImageAnimator = emoticon.Emoticon.gameObject.GetComponent<Animator>();
                    if (spriteImageAnimator != null)
                    {
                        // The chatting row is looked up by iconName even when a pass icon is
                        // shown.
                        ChattingTable.Row chattingData = ChattingTable.Find_chattingKey(iconName);
                        if (chattingData != null && chattingData.isBubbleAnimated == false)
                        {
                            spriteImageAnimator.enabled = false;
                        }
                    }
                }

                emoticon.transform.SetParent(Emoticon.transform.parent);
                emoticon.transform.Reset();
                // The bubble removes itself after duration seconds. This is what eventually clears
                // the activeSelf block above.
                Destroy(emoticon.gameObject, duration);

                if (EmoticonList.ContainsKey(character.charID) == false)
                {
                    EmoticonList.Add(character.charID, emoticon.gameObject);
                }
            }
        }
    }
}
