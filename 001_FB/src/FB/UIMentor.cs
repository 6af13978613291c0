/*
 * Builds one mentor thread row per character from a template object, splitting them between the
 * home and away timelines, and later toggles one character's mentor indicators. Initialize must
 * run first: it clones and then destroys the template, fills the charID lookup, sets isInitialized
 * and leaves the panel hidden. Until then, OnEnable hides the panel again and SetActive returns
 * without doing anything. The home side is the main observer's team in observer mode and the
 * controlled character's team otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/***
 *  UIMentor.cs
 *  멘토 UI 관련 스크립트
 *
 */

namespace FB
{
    public class UIMentor : MonoBehaviour
    {
        public enum LabelColor
        {
            Blue,
            Red,
            Yellow
        }

        // 멘토 스레드 프리팹
        public GameObject mentorThread;
        
        // 홈팀 타임라인
        public GameObject    home;
        
        // 어웨이팀 타임라인
        public GameObject    away;
        
        // 멘토 발동 알림
        public UIMentorActivation mentorActivation;

        // 멘토스레드 메인콤포넌트
        private Dictionary<uint, UIMentorThread> mentorThreadDictionary;

        // 스레드 초기화 수행 여부
        private bool        isInitialized = false;

        /// <summary>
        /// 초기화되지 않았으면 비활성화
        /// </summary>
        void OnEnable()
        {
            if (!isInitialized) 
            {
                gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// UI를 팀속성에 맞추어 생성/초기화
        /// </summary>
        public bool Initialize()
        {
            isInitialized = true;

            int team = Singleton<CharacterManager>.Instance.m_nMainObserverTeam;

            if (!Singleton<GameManager>.Instance.m_bMyObserverMode) 
            {
                team = Character.user.team;
            }

            List<Character> characters = Character.GetAll ();

            mentorThreadDictionary = new Dictionary<uint, UIMentorThread> ();

            Vector3 originalScale = mentorThread.transform.localScale;

            // 원본 이미지는 끄기
            mentorThread.SetActive (false);

            // 캐릭터만큼 반복
            for (int i = 0; i < characters.Count; i++) 
            {
                // 생성
                GameObject newObject = Instantiate <GameObject> (mentorThread);

                // 실패시
                if (newObject == null) 
                {
                    isInitialized = false;
                }

                Transform parent;
                if (characters[i].team == team) 
                {
                    parent = home.transform;
                } 
                else 
                {
                    parent = away.transform;
                }
                // Each clone is activated and parented under its timeline before
                // UIMentorThread.Initialize runs, so the controlled character's row can find this
                // UIMentor through GetComponentInParent and set up mentorActivation.
                newObject.SetActive (true);
                // 부모 지정
                newObject.transform.SetParent (parent);
                // 위치 초기화
                newObject.transform.Reset ();
                // The template's scale, captured before cloning, is reapplied after reparenting
                // and Reset.
                newObject.transform.localScale = originalScale;

                // 초기화
                if (newObject.GetComponent <UIMentorThread> ().Initialize (characters [i], characters[i].team == team)) 
                {
                    // Only rows whose Initialize returns true are registered; Add throws if two
                    // characters share a charID.
                    mentorThreadDictionary.Add(characters[i].charID, newObject.GetComponent <UIMentorThread> ());
                }
            }

            // Once the template is destroyed, Initialize cannot build the rows a second time.
            Destroy (mentorThread);

            this.gameObject.SetActive (false);

            return isInitialized;
        }

        /// <summary>
        /// 멘토 활성화 여부 설정
        /// </summary>
        /// <param name="character">Character.</param>
        /// <param name="value">활성화 여부</param>
        public void SetActive(Character character, bool value)
        {
            if (!isInitialized) 
            {
                return;
            }

            // The character's charID must have been registered during Initialize; an unknown ID
            // throws KeyNotFoundException.
            mentorThreadDictionary[character.charID].SetActive (value);
            character.ui.nametag.mentor.SetActive (value);

            // 조작 캐릭터일 경우 멘토발동 팝업 활성화
            if (character == Character.user) 
            {
                mentorActivation.SetActive (value);
            }
        }
    }
}
