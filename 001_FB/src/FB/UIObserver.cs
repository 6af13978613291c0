/*
 * Coordinates the spectator screen: it sets up the per-team character menus, the stats panel, the
 * score and skill popups and the in-match options window, then marks characters relative to the
 * one being watched. Clicking a menu entry clears every menu's highlight, hands observer control
 * to the clicked character, refreshes the stats panel and re-marks all characters against the new
 * target. Score changes refresh the score popup and re-read the stats for the panel's current
 * character. The main observer character is looked up once in Initialize and exposed read-only.
 */
using UnityEngine;


namespace FB
{
    public class UIObserver : MonoBehaviour
    {
        [Header("UI Character Menu")]
        /// <summary>
        /// The character menus.
        /// </summary>
        public UIObserverCharacterMenu[] characterMenus;

        [Header("UI Character Infomation")]
        /// <summary>
        /// The character infomation.
        /// </summary>
        public UIObserverCharacterInfomation characterInfomation;

        [Header("UI Observer Popup Score")]
        /// <summary>
        /// The score popup.
        /// </summary>
        public UIObserverPopupScore popupScore;

        [Header("UI Observer Popup Skill")]
        public UIObserverPopupSkill popupSkill;

        [Header("UI In Match Options")]
        public Transform inMatchOptionsRoot;

        /// <summary>
        /// The in match options.
        /// </summary>
        private UIInMatchOptions inMatchOptions;

        /// <summary>
        /// The IN match options path.
        /// </summary>
        private const string IN_MATCH_OPTIONS_PATH = "assets/fbgame/res/uiresources/prefabs/inmatchoptions.prefab";

        private Character _mainObserverCharacter;
        public Character mainObseverCharacter    {
            get{
                return _mainObserverCharacter;
            }
        }

        public void Initialize()
        {
            // Set before the menus initialize because each UIObserverCharacterElement reads
            // mainObseverCharacter through GameManager's ui.observer to decide whether to show its
            // own marker.
            _mainObserverCharacter = Character.GetByID( Singleton<CharacterManager>.Instance.m_uMainObserverID );

            for (int i = 0; i < characterMenus.Length; i++) 
            {
                if (characterMenus [i] != null) 
                {
                    characterMenus [i].Initialize ();
                }
            }

            if (characterInfomation != null) 
            {
                characterInfomation.Initialize ();	
            }

            if (popupScore != null) 
            {
                popupScore.Initialize ();
            }

            if (popupSkill != null) 
            {
                popupSkill.Initialize ();
                popupSkill.InitializeToolTip ();
            }

            InitializeInMatchOptions ();

            // Characters are first marked relative to the main observer character.
            InitializeCharacterUI (_mainObserverCharacter);
        }

        /// <summary>
        /// Raises the character element click event.
        /// </summary>
        /// <param name="observerCharacterElement">Observer character element.</param>
        public void OnCharacterElementClick(UIObserverCharacterElement observerCharacterElement)
        {
            // 모든 활성화 객체 비활성화

            for (int i = 0; i < characterMenus.Length; i++) 
            {
                characterMenus [i].SetElementActivationObject (false);
            }
            // After the highlights are cleared, control moves to the character held by the clicked
            // element.
            OnTargetChanged (observerCharacterElement);
        }

        /// <summary>
        /// Raises the setting button click event.
        /// </summary>
        public void OnSettingButtonClick()
        {
            // 세팅UI가 있다면 표시
            if (inMatchOptions != null) 
            {
                inMatchOptions.gameObject.SetActive (true);
            }
        }

        /// <summary>
        /// 경기중 설정 UI 초기화
        /// </summary>
        void InitializeInMatchOptions()
        {
            // 경기중 설정 창
            GameObject temp = AssetBundleLoader.LoadPrefab (IN_MATCH_OPTIONS_PATH).Instantiate<GameObject> ();

            // When the prefab loads, the window is parented with worldPositionStays false so its
            // local layout is kept, and it stays hidden until OnSettingButtonClick shows it.
            if (temp != null) 
            {
                inMatchOptions = temp.GetComponent <UIInMatchOptions> ();

                // 초기화
                if (inMatchOptions != null) 
                {
                    inMatchOptions.Initialize (Singleton<GameManager>.Instance.ui);
                }

                if (inMatchOptionsRoot != null) 
                {
                    temp.transform.SetParent(inMatchOptionsRoot, false);
                }

                temp.SetActive (false);
            }
        }

        /// <summary>
        /// Initializes the character UI.
        /// </summary>
        void InitializeCharacterUI(Character character)
        {
            System.Collections.Generic.List<Character> characters = Character.GetAll ();

            for (int i = 0; i < characters.Count; i++) 
            {
                // A character on another team gets None, a teammate of the given character gets
                // TeamMate, and the given character itself gets User; e.g. watching a player on
                // team 1 marks that player User, the rest of team 1 TeamMate and team 2 None.
                UICharacterMark.Mode mode = UICharacterMark.Mode.None;

                if (characters [i].team == character.team) 
                {
                    mode = UICharacterMark.Mode.TeamMate;

                    if (characters [i] == character) 
                    {
                        mode = UICharacterMark.Mode.User;
                    }
                }

                characters [i].mark.SetImmediately (mode);
                // Each nametag's text color is reapplied after its mark changes.
                characters [i].ui.nametag.SetTextColor ();
            }
        }

        /// <summary>
        /// Raises the target changed event.
        /// </summary>
        /// <param name="observerCharacterElement">Observer character element.</param>
        void OnTargetChanged(UIObserverCharacterElement observerCharacterElement)
        {
            // The character is looked up again by the element's charID; if none is found, nothing
            // changes.
            Character character = Character.GetByID (observerCharacterElement.character.charID);

            if (character != null) 
            {
                // 제어권을 넘겨줌
                Singleton<CharacterManager>.Instance.SetObserverTarget (character.charID);

                if (characterInfomation != null) 
                {
                    characterInfomation.OnTargetChanged (character);
                }

                InitializeCharacterUI (character);
            }
        }

        /// <summary>
        /// Raises the score changed event.
        /// </summary>
        public void OnScoreChanged()
        {
            if (popupScore != null) 
            {
                popupScore.OnScoreChanged ();
            }

            if (characterInfomation != null) 
            {
                // The parameterless overload re-reads the stats of the character the panel last
                // showed.
                characterInfomation.OnTargetChanged ();
            }

        }
    }
}
