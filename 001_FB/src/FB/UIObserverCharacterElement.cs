using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// UI observer 캐릭터 요소.
    /// </summary>
    public class UIObserverCharacterElement : MonoBehaviour
    {
        /// <summary>
        /// 캐릭터 이미지.
        /// </summary>
        public Image characterImage;

        /// <summary>
        /// 포지션 이미지.
        /// </summary>
        public Image positionImage;	

        /// <summary>
        /// 캐릭터 이름 텍스트.
        /// </summary>
        public Text nameText;


        public GameObject activationObject;  // 활성화 객체


        /// <summary>
        /// 나에게.
        /// </summary>
        public Image targetImage;


        private const string POSITION_PATH = "Assets/FBGame/Res/UIResources/PositionIcons/position_{0}.png";

        /// <summary>
        /// <see cref="UIObserverCharacterElement"/> character.
        /// </summary>

        [HideInInspector]
        public Character character;

        /// <summary>
        /// Initialize the specified character.
        /// </summary>
        /// <param name="character">Character.</param>
        public void Initialize (Character character)
        {
            // 초상화
            if (characterImage != null) 
            {
                // Head icons are numbered from 1000, so table.id 7 loads Player_1007.png.
                characterImage.sprite = AssetBundleLoader.LoadSprite ( string.Format ("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id) );
            }

            // 포지션
            if (positionImage != null) 
            {
                positionImage.sprite = AssetBundleLoader.LoadSprite (string.Format (POSITION_PATH, character.gamePosition.ToString ()));		
            }

            // 이름
            if (nameText != null) 
            {
                nameText.text = character.nickName;
            }

            bool isOn = false;

            // The highlight starts on the character currently being observed.
            if (character == Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID)) 
            {
                isOn = true;		
            }

            activationObject.SetActive (isOn);

            // 내게 은 표시 여부
            bool isMe = false;
            // targetImage marks the main observer character and must be assigned.
            if (character == Singleton<GameManager>.Instance.ui.observer.mainObseverCharacter) 
            {
                isMe = true;
            }
            targetImage.gameObject.SetActive (isMe);
            // Stored last; UIObserver reads it on click to resolve the new target.
            this.character = character;

        }

        /// <summary>
        /// Raises the character element click event.
        /// </summary>
        public void OnCharacterElementClick()
        {

            // 현재 활성화 오브젝트가 꺼져있을 경우만 활성화
            if((activationObject != null)  && (activationObject.activeSelf == false))
            {
                // This only switches the highlight on. Other highlights are cleared by
                // UIObserver.OnCharacterElementClick.
                activationObject.SetActive (true);                
            }
        }
    }
}
