/*
 * Ties one toggle to a single fever style id for the character at index in
 * FBLobby2Game.Instance.characters. UpdateUI copies whether that character's feverStyles contains
 * id into the toggle, and OnToggleChanged writes the toggle state back, so the list holds id
 * exactly while the toggle is on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class UISkillToggle : MonoBehaviour
    {
        /// <summary>
        ///
        /// 컴포넌트 연결
        ///
        /// 1. UISkillView.skillToggles
        ///
        /// </summary>

        public int index;
        public uint id;
        public Toggle toggle;
        public Text label;

        // 유아이갱신 (char에서 호출)
        public void UpdateUI()
        {
            // An index past the end of the list, a null entry or a null feverStyles list leaves
            // the toggle unchanged.
            FBLobby2Game.CharacterInfo character = (FBLobby2Game.Instance.characters.Count > index) ? FBLobby2Game.Instance.characters[index] : null;
            if (character == null)
                return;
            if (character.feverStyles == null)
                return;

            if (character.feverStyles.Contains(id))
                toggle.isOn = true;
            else
                toggle.isOn = false;
        }

        // 토글갱신
        public void OnToggleChanged()
        {
            FBLobby2Game.CharacterInfo character = (FBLobby2Game.Instance.characters.Count > index) ? FBLobby2Game.Instance.characters[index] : null;
            if (character == null)
                return;
            // Created on demand so that the first toggle turned on has a list to add to.
            if (character.feverStyles == null)
                character.feverStyles = new List<uint>();

            if (toggle.isOn == true) {
                // ON인데 스킬이 있으면 할 것이 없는 상태니까 콕 집는 조건 걸어도 ok
                if (character.feverStyles.Contains(id))
                    return;
                // Reached only after the Contains check, so an id is never added twice.
                character.feverStyles.Add(id);
            }
            else {
                // OFF인데 스킬이 있으면 삭제, 없으면 할 필요 없다
                if (character.feverStyles.Contains(id))
                    character.feverStyles.Remove(id);
                else
                    return;
            }
        }
    }
}
