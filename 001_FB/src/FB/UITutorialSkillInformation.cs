/*
 * Fills a tutorial popup with one character's head icon, position icon and localized name, plus a
 * localized skill description, then hides itself. The character comes from the CharacterTable row
 * for characterID. If no row is found, the character fields keep their prefab values, while the
 * description text is still set. Initialize can be replaced by a set m_Hook_ Lua function, or
 * preceded by m_Fix_.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
    public class UITutorialSkillInformation : MonoBehaviour
    {
        [Header("Settings")]
        [Tooltip("Enter id column to use in the character.csv file.")]
        public int characterID;
        public string skillInformationLocalizationKey;
        private const string POSITION_PATH = "Assets/FBGame/Res/UIResources/PositionIcons/position_{0}.png";
        private const string PLAYERNAME = "playername_";
        public float popupDuration = 3;

        [Header("Components")]
        public Image characterImage;
        public Image characterPositionImage;
        public Text characterNameText;
        public Text skillInformationText;

        public void Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(this);
                return;
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            CharacterTable.Row characterRow = CharacterTable.Find_id(this.characterID);
            if (characterRow != null)
            {
                //Image
                if (characterImage != null)
                {
                    // The head icon file number is 1000 plus the row id, e.g. id 5 loads
                    // Player_1005.png.
                    Sprite characterSprite = AssetBundleLoader.LoadSprite(string.Format ("assets/fbshare/images/headicon/Player_{0}.png", 1000 + characterRow.id));
                    // A failed load keeps the sprite already on the Image.
                    if (characterSprite != null)
                        characterImage.sprite = characterSprite;
                }

                if (characterPositionImage != null)
                {
                    Sprite positionSprite = AssetBundleLoader.LoadSprite(string.Format(POSITION_PATH, characterRow.positionStr));
                    if (positionSprite != null)
                        characterPositionImage.sprite = positionSprite;
                }

                if (characterNameText != null)
                {
                    // The name key is the prefix plus the row's characterid, e.g. playername_7.
                    string characterName = Localization.Localize(PLAYERNAME + characterRow.characterid);
                    characterNameText.text = characterName;
                }
            }

            //Text
            if (skillInformationText != null)
            {
                string skillInformationString = Localization.Localize(skillInformationLocalizationKey);
                // Turns literal backslash-n pairs in the localized text into real line breaks.
                skillInformationString = skillInformationString.Replace("\\n", "\n");

                skillInformationText.text = skillInformationString;
            }

            // The popup starts hidden once setup is done.
            this.gameObject.SetActive(false);
        }

        #region Auto Generated Code
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize = null;
        #endregion
    }
}
