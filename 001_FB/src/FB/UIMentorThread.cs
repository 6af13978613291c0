using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// One row of the mentor timeline, showing the player label, portrait, position icon and mentor
    /// slot.
    /// </summary>
    public class UIMentorThread : MonoBehaviour
    {
        [Header("Label")]
        // 유저이름 텍스트
        public Text userNameText;
        
        // 라벨 갯수
        // 0: home, 1: away, 2 : control
        public GameObject[] labelImages;
        
        // 초상화
        public Image portrait;

        [Header("Mentor")]
        // 멘토 이미지 활성화 이미지
        public GameObject mentor;

        // 멘토 이름 텍스트
        public Text mentorNameText;
        
        // 멘토가 없어도 출력될 텍스트 텍스트
        public const string MENTOR_NAME_EMPTY = "mentor_name_empty";

        // 활성화 프레임
        public GameObject mentorActive;

        // 프레임
        // 0: home, 1: away
        public GameObject[] mentorImages;
        
        // 없음 텍스트
        public GameObject mentorEmpty;

        // 멘토 이미지
        public Image mentorPortrait;

        [Header("Position")]
        // 포지션
        public Image positionImage;

        // 포지션 이미지 경로
        private const string POSITION_PATH = "Assets/FBGame/Res/UIResources/PositionIcons/position_{0}.png";

        // 부모 스크립트
        private UIMentor uiMentor;

        /// <summary>
        /// 초기화
        /// </summary>
        public bool Initialize(Character character, bool isHomeTeam) 
        {
            // Never set to false, so Initialize always returns true and UIMentor registers every
            // row.
            bool isSuccess = true;

            // 포지션 적용
            positionImage.sprite = AssetBundleLoader.LoadSprite(string.Format(POSITION_PATH, character.gamePosition.ToString()));

            // 초기화
            for (int i = 0; i < labelImages.Length; i++) 
            {
                labelImages[i].gameObject.SetActive (false);
            }

            // 표시할 이미지 구하기
            GameObject image;

            // 조작 캐릭터 일 경우
            if (character == Character.user) 
            {
                // The controlled character's label takes precedence over the team label, so
                // labelImages needs three entries.
                image = labelImages[2];
            } 
            // home팀일 경우
            else if (isHomeTeam) 
            {
                image = labelImages[0];
            } 
            // away팀일 경우
            else 
            {
                image = labelImages[1];
            }

            // 적용
            image.SetActive (true);

            // 초상화 적용
            portrait.sprite = AssetBundleLoader.LoadSprite (string.Format ("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id));

            // 초기화
            for (int i = 0; i < mentorImages.Length; i++) 
            {
                mentorImages [i].gameObject.SetActive (false);
            }

            // 표시할 이미지 구하기
            GameObject mentorImage;

            // home팀일 경우
            if (isHomeTeam) 
            {
                // mentorImages needs two entries: 0 is home, 1 is away.
                mentorImage = mentorImages[0];
            } 
            // away팀일 경우
            else 
            {
                mentorImage = mentorImages[1];
            }

            // 적용
            mentorImage.SetActive (true);

            // 이름 입력
            userNameText.text = character.nickName;

            // 패시브 스킬 여부
            bool isPassiveSkill = character.helper.currentMento != null;

            // 패시브 스킬이 없을 경우
            if (!isPassiveSkill) 
            {
                // Without a current mentor, the slot shows the empty marker and a localized
                // placeholder name.
                mentorEmpty.SetActive (true);
                mentorNameText.text = Localization.Localize (MENTOR_NAME_EMPTY);
            } 
            // 패시브 스킬이 있을 경우
            else 
            {
                // 스킬 ID 찾기
                MentorTable.Row mentorTable = MentorTable.Find_rune_id (character.helper.currentMento.id);

                // 스킬 찾기
                if (mentorTable != null) 
                {
                    // 멘토 이름 입력
                    string name = Localization.Localize (mentorTable.name_string);
                    mentorNameText.text = name;
                    Sprite mentoSprite = AssetBundleLoader.LoadSprite (mentorTable.img_path);

                    // If the load fails, the portrait keeps whatever sprite it already had.
                    if (mentoSprite != null) 
                    {
                        // 이미지 로드
                        mentorPortrait.sprite = mentoSprite;
                    }

                    // 조작 캐릭터일 경우 멘토 이름 입력
                    if (character == Character.user) 
                    {
                        if (uiMentor == null) 
                        {
                            // Found by walking up the hierarchy, which works only because UIMentor
                            // parents this row under its home or away column before calling
                            // Initialize.
                            uiMentor = GetComponentInParent <UIMentor> ();
                        }

                        // 멘토 발동 알림체 초기화
                        if (uiMentor != null) 
                        {
                            // Only the controlled character's mentor fills the activation popup,
                            // so the popup always matches the user's own mentor.
                            uiMentor.mentorActivation.Initialize(mentoSprite, name, isHomeTeam);
                        }
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// 활성화 여부 설정
        /// </summary>
        /// <param name="value">활성화 여부</param>
        public void SetActive(bool value) 
        {
            // Toggles only this row's highlight frame; UIMentor.SetActive updates the nametag
            // separately.
            mentorActive.SetActive (value);
        }
    }
}
