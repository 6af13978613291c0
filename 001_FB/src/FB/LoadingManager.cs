/*
 * Fills the loading screen once, in Awake. It picks one entry from characterIds and looks up that
 * character's table row and fever row. From these it sets the character art, the name image, the
 * localized hero story, and the fever skill icon, name and description. It then shows a localized
 * tip picked from tipDescIds. Asset paths and localization keys come from formatting the constant
 * templates with the lowercased character name, skinID or charBehavID. A failed table lookup skips
 * only the character sections, while an empty characterIds array stops the whole method.
 */
using FB;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class LoadingManager : MonoBehaviour
    {
        /// <summary>
        ///
        /// 컴포넌트 연결
        ///
        /// 1. Utility.running - sceneName == "Loading"
        /// 2. self
        ///
        /// </summary>

        // ========================================
        // 컴포넌트
        // ========================================

        // 옵션
        [Header("Option")]
        [Tooltip("Type the ID column value on the character table.")]
        public int[] characterIds;

        // 캐릭터 섹션
        [Header("Character")]
        public Image charImage;

        // 다이빙 섹션
        [Header("Main")]
        public Image charName;
        public Text charDesc;

        // 피버 섹션
        [Header("Fever")]
        public Image feverSkillImage;
        public Text feverSkillName;
        public Text feverSkillDesc;

        // 팁 섹션
        [Header("Tip")]
        public Text tipDesc;
        /// <summary>
        /// Each entry is substituted into POST_TIP to form a tip key, so 7 gives MATCHRESULTTIP7.
        /// </summary>
        public int[] tipDescIds;

        // ========================================
        // 변수
        // ========================================

        // 캐릭터 포지션
        const string PATH_POSITION_IMAGE = "Assets/FBShare/Images/common/MetalUI/Position_{0}.png";

        // 캐릭터 섹션
        const string PATH_CHARACTER_IMAGE = "Assets/FBShare/Images/Load/sceneLoading_characterImg_{0}_00.png";

        // 다이빙 섹션
        const string PATH_SKIN_NAME = "Assets/FBShare/Images/Load/sceneLoading_skinName_{0}_00.png";
        const string PATH_CHARACTER_NAME = "Assets/FBShare/Images/Load/sceneLoading_characterName_{0}_00.png";

        // 피버 섹션
        const string PATH_SKILL_IMAGE = "Assets/FBGame/Res/UIResources/Fever_Icon/feverSkillIcon_{0}_00.png";

        const string POST_CHAR_NAME = "playername_{0}";
        /// <summary>
        /// Formatted with characterRow.skinID to build the hero story key.
        /// </summary>
        const string POST_HERO_STORY = "HeroStory{0}";

        /// <summary>
        /// Both skill keys are formatted with feverRow.charBehavID, not with the picked character
        /// id.
        /// </summary>
        const string POST_SKILL_NAME = "SKILLNAME{0}";
        const string POST_SKILL_DESC = "SKILLDESC{0}";

        const string POST_TIP = "MATCHRESULTTIP{0}";

        // ========================================
        // 함수
        // ========================================

        private void Awake()
        {
            // characterIds must hold at least one id for RandomEx.Select; returning here also
            // leaves the tip section unset.
            if (characterIds.Length <= 0)
            {
                TypeDebug.err(TypeDebug.LogType.Exception, new string[] { "No data entered. Check LoadingManager." });
                return;
            }

            // [캐릭터]

            int id = RandomEx.Select<int>(characterIds);
            CharacterTable.Row characterRow = CharacterTable.Find_id(id);
            if (characterRow == null)
            {
                TypeDebug.err(TypeDebug.LogType.Exception, new string[] { "Failed to load a character table record. Entered id is " + id });
            }
            else
            {
                // The fever row is matched on the row's characterid field, not on the id picked
                // from characterIds.
                FeverTable.Row feverRow = FeverTable.Find_characterID(characterRow.characterid);
                if (feverRow == null)
                {
                    TypeDebug.err(TypeDebug.LogType.Exception, new string[] { "Failed to load a fever table record. Entered id is " + characterRow.characterid });
                }
                else
                {
                    // 이미지 - 캐릭터

                    charImage.sprite = AssetBundleLoader.LoadSprite(string.Format(PATH_CHARACTER_IMAGE, characterRow.name.ToLower()));

                    // 다이빙

                    charName.sprite = AssetBundleLoader.LoadSprite(string.Format(PATH_CHARACTER_NAME, characterRow.name.ToLower()));

                    // For Korean, the two-character sequence backslash n becomes a real line break
                    // before the cut, so each break counts as one character.
                    string str = Localization.Localize(string.Format(POST_HERO_STORY, characterRow.skinID));
                    if (FE.LocalUserData.language == FE.LocalUserData.Language.korean)
                        str = str.Replace("\\n", "\n");
                    charDesc.text = CutStringByLength(str, 124);

                    // 피버 스킬

                    // 이미지
                    feverSkillImage.sprite = AssetBundleLoader.LoadSprite(string.Format(PATH_SKILL_IMAGE, characterRow.name.ToLower()));
                    // 이름
                    feverSkillName.text = Localization.Localize(string.Format(POST_SKILL_NAME, feverRow.charBehavID));
                    // 설명
                    string[] text = Localization.Localize(string.Format(POST_SKILL_DESC, feverRow.charBehavID)).Split('*');
                    // Only the part after the first '*' is shown, so 'A*B*C' shows 'B'; a string
                    // with no '*' clears the field.
                    feverSkillDesc.text = (text.Length > 1) ? text[1].Replace("\\n", "\n") : string.Empty;
                }
            }

            // 팁 설명

            if (tipDescIds.Length <= 0)
            {
                TypeDebug.err(TypeDebug.LogType.Exception, new string[] { "No data entered. Check LoadingManager." });
                return;
            }

            // Reached even when the character or fever lookup failed, so a tip still appears.
            int tipId = RandomEx.Select<int>(tipDescIds);
            tipDesc.text = Localization.Localize(string.Format(POST_TIP, tipId));
        }

        /// <summary>
        /// Null or empty input gives an empty string. The loop appends a character while the built
        /// string has at most len characters, so len + 1 characters are kept, and "..." is added
        /// only when the input was longer than len. For example, 'abcdef' with len 3 keeps 'abcd'
        /// and returns 'abcd...', while input of len characters or fewer comes back unchanged.
        /// </summary>
        private string CutStringByLength(string targetStr, int len)
        {
            if (string.IsNullOrEmpty(targetStr))
                return string.Empty;

            string str = string.Empty;
            char[] charArray = targetStr.ToCharArray();

            if (charArray.Length > 0)
            {
                string end = string.Empty;
                if (charArray.Length > len)
                    end = "...";

                for (int i = 0; i < charArray.Length; i++)
                {
                    char ch = charArray[i];
                    if (str.ToCharArray().Length <= len)
                        str += ch;
                }
                str += end;
            }

            return str;
        }
    }
}
