using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// 멘토 발동 이벤트
    /// </summary>
    public class UIMentorActivation : MonoBehaviour
    {
        // 멘토 이미지
        public Image image;

        // 멘토 이름 텍스트
        public Text text;

        // 프레임
        public GameObject[] frame;
        
        /// <summary>
        /// 시작
        /// </summary>
        void Awake() 
        {
            // 비활성화
            SetActive (false);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public bool Initialize(Sprite sprite, string name, bool isHomeTeam) 
        {
            // Never changes, so this always returns true.
            bool isSuccess = true;

            // All frames are turned off first so only one team frame shows. frame needs at least
            // two entries: 0 is home, 1 is away.
            for (int i = 0; i < frame.Length; i++) 
            {
                frame [i].SetActive (false);
            }

            // 이미지 적용
            image.sprite = sprite;

            // 멘토 이름 표시
            text.text = name;

            // 프레임 바꾸기
            frame [isHomeTeam ? 0 : 1].SetActive (true);

            return isSuccess;
        }

        /// <summary>
        /// 활성화 여부 설정
        /// </summary>
        /// <param name="value">활성화 여부</param>
        public void SetActive(bool value) 
        {
            gameObject.SetActive (value);
        }
    }
}
