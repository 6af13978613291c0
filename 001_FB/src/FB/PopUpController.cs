using UnityEngine;
using System;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// 팝업 컨트롤러를 통해 원하는 컨텐츠에 원하는 타입의 팝업 창을 불러와 보여준다.
    /// </summary>
	public class PopUpController : MonoBehaviour
    {
        [Serializable]
        public struct PopUpStruct
        {
            public PopUpType popUpType;
            [Tooltip("확장자를 제외한 파일 이름을 입력하세요.")]
            public string fileName;
        }

        public enum PopUpType
        {
            type0,
            type1
        }
        private Dictionary<PopUpType, UIPopUp> popUpDictionary = new Dictionary<PopUpType, UIPopUp>();

        public PopUpStruct[] popUps;

        [HideInInspector]
        public UIPopUp currentPopUp;

        /// <summary>
        /// fileName has no extension. Example: "PopUpA" loads Prefabs/PopUpA.prefab.
        /// </summary>
        private string PATH = "Assets/FBGame/Res/UIResources/Prefabs/{0}.prefab";

        public bool isPopUpActive
        {
            get
            {
                 // False until any popup has been shown.
                 return currentPopUp != null ? currentPopUp.gameObject.activeSelf : false;
            }
        }
        /// <summary>
        /// 팝업을 생성하며 이는 게임 처음 로드될 때 호출한다.
        /// </summary>
        public void Initialize()
        {
            if (popUps != null)
            {
                for (int i = 0; i < popUps.Length; i++)
                {
                    // Each prefab is instantiated once, parented here, and left inactive.
                    GameObject loaded = AssetBundleLoader.LoadPrefab(string.Format(PATH, popUps[i].fileName)).Instantiate<GameObject>();
                    if (loaded != null)
                    {
                        loaded.transform.SetParent(this.transform, false);
                        loaded.SetActive(false);
                        UIPopUp popUp = loaded.GetComponent<UIPopUp>();
                        if (popUp != null)
                        {
                            // A popUpType listed twice throws here. Prefabs without UIPopUp stay
                            // as inactive children but can't be reached.
                            popUpDictionary.Add(popUps[i].popUpType, popUp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 원하는 컨텐츠에 원하는 팝업을 보여준다.
        /// </summary>
        /// <param name="popUpType">팝업창 타입</param>
        /// <param name="isControlRestricted">컨트롤 제어를 허용할지의 여부</param>
        /// <param name="popUpDetails">화면에 내용을 뿌려줄 때 추가 옵션</param>
        /// <param name="isActive">팝업창의 타입이 0일 때만 해당하는 여부로서, 다시 돌아오라의 여부</param>
        public void PopUp(PopUpType popUpType, bool isControlRestricted, PopUpDetails popUpDetails = null, bool isActive = true)
        {
            // An unregistered type is ignored and currentPopUp stays the same.
            if (popUpDictionary.ContainsKey(popUpType))
            {
                currentPopUp = popUpDictionary[popUpType];
                Action action = null;
                // 타입이 팝업 타입 1일 때는 닫힐 때 마지막으로 끝낸 시간을 체크하여 게임 매니저 용병 변경 AI에 알려준다.
                if (popUpType == PopUpType.type1)
                {
                    action = PopupType1OnClose;
                }
                currentPopUp.PopUp(isControlRestricted, popUpDetails, isActive, action);
            }
        }

        /// <summary>
        /// 모든 팝업창을 닫는다. 이는 게임 팝업창 컨트롤러를 통해서만 관리하기 위함이다.
        /// </summary>
        public void CloseAll()
        {
            if (popUpDictionary != null)
            {
                foreach (var item in popUpDictionary)
                {
                    // No close action is passed, and currentPopUp is not cleared.
                    item.Value.PopUp(false, null, false);
                }
            }
        }

        /// <summary>
        /// 팝업창의 타입이 1 이며 닫히면 호출된다. 마지막으로 닫혔던 시간을 캐릭터 매니저에 기록한다.
        /// </summary>
        public void PopupType1OnClose()
        {
            // The time is not recorded when there is no CharacterManager instance.
            if (CharacterManager.Instance != null)
            {
                CharacterManager.Instance.lastTimeCloseSwitchAIPopup = GameTime.local;
            }
        }

    }
}
