/*
 * Shows and edits one slot of FBLobby2Game.Instance.characters, chosen by index. Awake fills the
 * type, team and model dropdowns once. SetCharacterCreateCmd then stores the index, pushes the
 * character into the controls through UpdateUI, hooks the dropdowns to OnSlotUIChanged and builds
 * the skill view for the same index. OnSlotUIChanged writes the control values back into the
 * character, and isUpdatingUI stops UpdateUI's own value changes from being written back.
 */
using FB;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class UISlotInfo : MonoBehaviour
    {
        /// <summary>
        ///
        /// 컴포넌트 연결
        ///
        /// 1. UILobby.prefabInfo
        /// 2. self
        /// 3. self.skillView
        ///
        /// </summary>

        // 이 유아이가 셋팅이 되는 번호
        int index;

        // True while UpdateUI pushes character data into the controls.
        bool isUpdatingUI;

        // ========================================
        // 컴포넌트
        // ========================================

        public Dropdown typeDropdown;
        public Dropdown teamDropdown;
        public Text nickName;
        public Dropdown modelDropdown;

        public UISkillView skillView;

        // ========================================
        // 변수
        // ========================================

        // 아바타 기본 이미지
        public Sprite nullModelSprite;

        // ========================================
        // 함수
        // ========================================

        private void Awake()
        {
            // 드랍다운

            typeDropdown.ClearOptions();
            // Options follow the enum's declared name order, and the stored type is one more than
            // the option index.
            typeDropdown.AddOptions(System.Enum.GetNames(typeof(FBLobby2Game.CharacterType)).ToList());

            teamDropdown.ClearOptions();
            // Option 0 is Home and option 1 is Away, which matches the character's team value
            // directly.
            teamDropdown.AddOptions(new string[] { "Home", "Away" }.ToList());

            nickName.text = string.Empty;

            modelDropdown.ClearOptions();
            List<Sprite> modelSprites = new List<Sprite>();
            // Option i stands for CharacterTable id i, so the character's model value equals the
            // dropdown index.
            for (int i = 0, count = CharacterTable.NumRows(); i < count; ++i)
            {
                CharacterTable.Row row = CharacterTable.Find_id(i);

                // The icon number is 1000 plus the index, so id 3 loads Player_1003.png. A missing
                // row or sprite falls back to nullModelSprite, which keeps one option per row.
                Sprite sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000 + i));
                if (row == null || sprite == null)
                    sprite = nullModelSprite;

                modelSprites.Add(sprite);
            }
            modelDropdown.AddOptions(modelSprites);
        }

        // 유아이 갱신
        public void UpdateUI()
        {
            FBLobby2Game.CharacterInfo character = (FBLobby2Game.Instance.characters.Count > index) ? FBLobby2Game.Instance.characters[index] : null;
            if (character == null)
            {
                // With no character at index, every control, the skill view included, is hidden
                // and no values are pushed.
                typeDropdown.gameObject.SetActive(false);
                teamDropdown.gameObject.SetActive(false);
                nickName.gameObject.SetActive(false);
                modelDropdown.gameObject.SetActive(false);
                skillView.gameObject.SetActive(false);
                return;
            }
            else
            {
                typeDropdown.gameObject.SetActive(true);
                teamDropdown.gameObject.SetActive(true);
                nickName.gameObject.SetActive(true);
                modelDropdown.gameObject.SetActive(true);
                skillView.gameObject.SetActive(true);
            }

            // Setting a dropdown value fires onValueChanged when the value changes; while
            // isUpdatingUI is set, OnSlotUIChanged ignores it.
            isUpdatingUI = true;
            try
            {
                // Type 1 selects option 0, and OnSlotUIChanged adds the one back.
                typeDropdown.value = (int)(character.type) - 1;
                teamDropdown.value = (int)character.team;
                nickName.text = character.nickName;
                modelDropdown.value = (int)character.model;
            }
            finally
            {
                // Cleared in finally so that an exception while setting values cannot leave the
                // slot ignoring all later edits.
                isUpdatingUI = false;
            }
        }

        // 캐릭터 생성 리스너
        public void SetCharacterCreateCmd(int _index)
        {
            // UpdateUI and OnSlotUIChanged read this field, so it is set first. The listeners
            // below are added only after the first UpdateUI, so that initial fill never reaches
            // OnSlotUIChanged.
            index = _index;
            FBLobby2Game.CharacterInfo character = (FBLobby2Game.Instance.characters.Count > index) ? FBLobby2Game.Instance.characters[index] : null;

            // 갱신
            UpdateUI();

            // 리스너
            typeDropdown.onValueChanged.AddListener((a) => { OnSlotUIChanged(); });
            teamDropdown.onValueChanged.AddListener((a) => { OnSlotUIChanged(); });
            modelDropdown.onValueChanged.AddListener((a) => { OnSlotUIChanged(); });

            // 스킬뷰

            skillView.Initialize(index);
        }

        void OnSlotUIChanged()
        {
            if (isUpdatingUI)
                return;
            FBLobby2Game.CharacterInfo character = (FBLobby2Game.Instance.characters.Count > index) ? FBLobby2Game.Instance.characters[index] : null;
            if (character == null)
                return;

            character.type = (FBLobby2Game.CharacterType)(typeDropdown.value + 1);
            character.team = (uint)teamDropdown.value;
            // The nickname is copied back from the Text label, which in this code only UpdateUI
            // sets.
            character.nickName = nickName.text;
            character.model = (uint)modelDropdown.value;
        }
    }
}
