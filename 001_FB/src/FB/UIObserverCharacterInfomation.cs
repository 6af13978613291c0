/*
 * Shows a stat sheet for one character: a portrait and one labeled value row per configured
 * ResultGroup. Initialize clones the row template once per group, maps each ResultType to that
 * row's value Text, then destroys the template, so later calls build nothing. SetValues writes
 * each stat from a PlayerResult into its row when such a row exists, and it records the character.
 * This lets the parameterless OnTargetChanged re-read the same character's results after a score
 * change. Results come from GameManager's analyzer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// UI 관전 캐릭터 정보
    /// </summary>
    public class UIObserverCharacterInfomation : MonoBehaviour
    {
        /// <summary>
        /// Pairs a stat with the localization key for its row label; an empty key leaves the
        /// template's label text as it is.
        /// </summary>
        [Serializable]
        public struct ResultGroup
        {
            public ResultType resultType;
            public string localizationKey;
        }

        /// <summary>
        /// 결과 종류
        /// </summary>
        public enum ResultType
        {
            /// <summary>
            /// Each value has a matching PlayerResult field that SetValues copies into the row of
            /// the same type.
            /// </summary>
            points,
            pointstry,
            threepoints,
            threepointstry,
            block,
            steal,
            intercept,
            assist,
            rebound,
            score,
            dribble,
            loose,
            pass,
            dunk
        }

        /// <summary>
        /// 초상화
        /// </summary>
        public Image characterImage;

        /// <summary>
        /// 결과 그룹
        /// </summary>
        public ResultGroup[] resultGroups;

        #region Prefab

        /// <summary>
        /// 생성 타겟 부모 트랜스폼
        /// </summary>
        [Header("Prefab")]
        public Transform parent;

        /// <summary>
        /// 인스턴시에이트 타겟 오브젝트
        /// </summary>
        public GameObject original;

        #endregion

        /// <summary>
        /// The current character.
        /// </summary>
        private Character currentCharacter;

        /// <summary>
        /// 값 오브젝트 리스트
        /// </summary>
        private Dictionary<ResultType, Text> resultDictionary = new Dictionary<ResultType, Text>();

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // 원본이 있을 경우
            if (original != null) 
            {
                for (int i = 0; i < resultGroups.Length; i++) 
                {
                    // One row is made per group even when the clone has no UIObserverResult; such
                    // a row gets no mapping and no label.
                    GameObject resultObject = Instantiate (original) as GameObject;
                    UIObserverResult result = resultObject.GetComponent <UIObserverResult> ();

                    if (result != null) 
                    {
                        // Add throws if two groups use the same ResultType, which stops the
                        // remaining rows from being built.
                        resultDictionary.Add (resultGroups [i].resultType, result.value);

                        if (!string.IsNullOrEmpty (resultGroups [i].localizationKey)) 
                        {
                            result.label.text = Localization.Localize (resultGroups [i].localizationKey);
                        }
                    }

                    if (parent != null) 
                    {
                        // worldPositionStays false keeps the template's local layout under the
                        // parent.
                        resultObject.transform.SetParent (parent, false);
                    }
                }

                Destroy (original);
                // Clearing the reference makes a second Initialize skip this whole block.
                original = null;

                Character character = null;

                // Values are filled in at once only in own observer mode, for the current observer
                // target; otherwise the rows keep the template's text until OnTargetChanged runs.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    character = Character.GetByID (Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                } 
                    
                if (character != null) 
                {
                    SetValues (character, Singleton<GameManager>.Instance.analyzer.GetCharacterResult(character));
                }
            }
        }

        /// <summary>
        /// Raises the target changed event.
        /// </summary>
        public void OnTargetChanged()
        {
            // currentCharacter is the character from the last SetValues call.
            SetValues (currentCharacter, Singleton<GameManager>.Instance.analyzer.GetCharacterResult (currentCharacter));
        }

        /// <summary>
        /// Raises the target changed event.
        /// </summary>
        public void OnTargetChanged(Character character)
        {
            SetValues (character, Singleton<GameManager>.Instance.analyzer.GetCharacterResult(character));
        }

        /// <summary>
        /// 값 변경
        /// </summary>
        public void SetValues(Character character, FBLobby2Game.PlayerResult playerResult)
        {
            // The portrait is reloaded only when the character differs from the last one shown;
            // e.g. a character whose table id is 7 loads Player_1007.png.
            if (currentCharacter != character) 
            {
                if (characterImage != null) 
                {
                    characterImage.sprite = AssetBundleLoader.LoadSprite (string.Format ("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id));
                }
            }

            // A null result leaves every row unchanged, but the character is still recorded below.
            if (playerResult != null) 
            {
                // Each stat is written only when Initialize created a row for its type, so types
                // left out of resultGroups are skipped.
                if (resultDictionary.ContainsKey (ResultType.assist)) 
                {
                    resultDictionary [ResultType.assist].text = playerResult.assist.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.block)) 
                {
                    resultDictionary [ResultType.block].text = playerResult.block.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.dribble)) 
                {
                    resultDictionary [ResultType.dribble].text = playerResult.dribble.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.dunk)) 
                {
                    resultDictionary [ResultType.dunk].text = playerResult.dunk.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.intercept)) 
                {
                    resultDictionary [ResultType.intercept].text = playerResult.intercept.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.loose)) 
                {
                    resultDictionary [ResultType.loose].text = playerResult.loose.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.pass)) 
                {
                    resultDictionary [ResultType.pass].text = playerResult.pass.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.points)) 
                {
                    resultDictionary [ResultType.points].text = playerResult.points.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.pointstry)) 
                {
                    resultDictionary [ResultType.pointstry].text = playerResult.pointstry.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.rebound)) 
                {
                    resultDictionary [ResultType.rebound].text = playerResult.rebound.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.score)) 
                {
                    resultDictionary [ResultType.score].text = playerResult.score.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.steal)) 
                {
                    resultDictionary [ResultType.steal].text = playerResult.steal.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.threepoints)) 
                {
                    resultDictionary [ResultType.threepoints].text = playerResult.threepoints.ToString ();
                }

                if (resultDictionary.ContainsKey (ResultType.threepointstry)) 
                {
                    resultDictionary [ResultType.threepointstry].text = playerResult.threepointstry.ToString ();
                }
            }

            // Recorded last so that the portrait check above compares against the character shown
            // before.
            currentCharacter = character;
        }
    }
}
