/*
 * Drives the in-match game UI: it initializes the child controllers, then switches the play,
 * common, replay, observer and loading panels on or off for loading, observer mode, replays and
 * cinematics. It also builds per-character UI widgets, opens the in-match options, and handles
 * leaving the match. Each method first checks a static Lua function pair: when the m_Hook_ one is
 * set, it runs in place of the body and the method returns; when only the m_Fix_ one is set, it
 * runs first and the body then continues. Initialize must run before PlayUIAnimation, because it
 * caches the animator.
 */
using System;
using System.Collections;
using UnityEngine;
using LuaInterface;
using static SceneLoading;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace FB{
	public class UIGame : MonoBehaviour {
		public UIScreenTransition screenTransition;
        public PlayUIController plays;
        public CommonUIController commons;
		/// <summary>
		/// Every entry is shown or hidden together by EnableDebugUI, according to the debug log
		/// setting.
		/// </summary>
		public GameObject[] debugs;
		public GameObject replayRoot;
		public UILoading loading;
		public UIHighlight highlight;
		public Transform uiCharacterRoot;
		public GameObject uiCharacterOriginal;
		public GameObject inMatchOptionsRoot;
		public GameObject chatList;
		public GameObject chatView; //textChatUi 들어있음

		/// <summary>
		/// Stays null unless InitializeObserver builds it in observer mode, so every use below
		/// checks it for null first.
		/// </summary>
		public UIObserver observer;
		public const string OBSERVER_PATH = "Assets/FBGame/Res/UIResources/Prefabs/Observer.prefab";

		public PopUpController popUp;

		public GameObject cheerLeaderNametagObj;

		public CameraDirectSwitch cameraDirectSwitch;

		Animator animator;

		/// <summary>
		/// Each m_Hook_/m_Fix_ pair below belongs to the method with the matching suffix and is
		/// called with the instance and that method's arguments. OnQuitGame is the exception, since
		/// it is static and calls its pair with no arguments.
		/// </summary>
		private static LuaFunction m_Hook_InitializeObserver = null;
		private static LuaFunction m_Fix_InitializeObserver;
		private static LuaFunction m_Hook_SetActiveLoading;
		private static LuaFunction m_Fix_SetActiveLoading;
		private static LuaFunction m_Hook_SetLoadingUI;
		private static LuaFunction m_Fix_SetLoadingUI;
		private static LuaFunction m_Hook_EnableDebugUI;
		private static LuaFunction m_Fix_EnableDebugUI;
		private static LuaFunction m_Hook_PlayUIAnimation;
		private static LuaFunction m_Fix_PlayUIAnimation;
		private static LuaFunction m_Hook_SetControlUI;
		private static LuaFunction m_Fix_SetControlUI;
		private static LuaFunction m_Hook_SetCommonUI;
		private static LuaFunction m_Fix_SetCommonUI;
		private static LuaFunction m_Hook_SetCinematicUI;
		private static LuaFunction m_Fix_SetCinematicUI;
		private static LuaFunction m_Hook_DelayedUISetting;
		private static LuaFunction m_Fix_DelayedUISetting;
		private static LuaFunction m_Hook_SetDelayedCinematicUI;
		private static LuaFunction m_Fix_SetDelayedCinematicUI;
		private static LuaFunction m_Hook_SetupTeamUI;
		private static LuaFunction m_Fix_SetupTeamUI;
		private static LuaFunction m_Hook_AddUICharacter;
		private static LuaFunction m_Fix_AddUICharacter;
		private static LuaFunction m_Hook_OnReplayQuitGame;
		private static LuaFunction m_Fix_OnReplayQuitGame;
		private static LuaFunction m_Hook_OnQuitGame;
		private static LuaFunction m_Fix_OnQuitGame;
		private static LuaFunction m_Hook_OnInMatchOptionsClick;
		private static LuaFunction m_Fix_OnInMatchOptionsClick;
		
		/// <summary>
		/// Loading is initialized first so that SetLoadingUI(true) can show it while hiding the
		/// play, replay, observer and common panels. The results of plays.Initialize and
		/// popUp.Initialize are not counted in the return value.
		/// </summary>
		public bool Initialize(){
			this.animator = this.GetComponent<Animator>();
            bool result = loading.Initialize();
			this.SetLoadingUI(true);
			plays.Initialize();
			this.EnableDebugUI();
			result &= this.screenTransition.Initialize();
            // Because of short-circuit &&, a false result from highlight.Initialize skips
            // commons.Initialize entirely.
            result &= this.highlight.Initialize() && this.commons.Initialize();

            //popUp
            if (this.popUp != null)
            {
                this.popUp.Initialize();
            }

            loading.UpdateInfo ("UI Setting Complete");

			return result;
		}

		/// <summary>
		/// Returns false when not in observer mode, when the prefab fails to instantiate, or when
		/// it has no UIObserver component. The observer starts hidden and is shown later by
		/// SetLoadingUI(false).
		/// </summary>
		public bool InitializeObserver(){
			if (m_Hook_InitializeObserver != null)
				return Convert.ToBoolean(m_Hook_InitializeObserver.Call(new object[]{ this })[0]);
			if (m_Fix_InitializeObserver != null)
				m_Fix_InitializeObserver.Call(new object[]{ this });

            // 옵져버 모드일때만 구성하게 합니다.
            bool result = false;
			if(Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
                GameObject observerUIObject = ObjectExtension.Instantiate<GameObject>( AssetBundleLoader.LoadPrefab(UIGame.OBSERVER_PATH) );
				if(observerUIObject != null)
				{
					observerUIObject.SetActive(false);
					observerUIObject.transform.SetParent(this.transform, false);
                    // Placing the observer as the sibling right after the common root makes it
                    // draw above the common UI, since later siblings render on top in Unity UI.
                    observerUIObject.transform.SetSiblingIndex(commons.root.transform.GetSiblingIndex() + 1);
                    this.observer = observerUIObject.GetComponent<UIObserver>();
					if(this.observer != null){
						observer.Initialize();
						result = true;
					}
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Unlike SetLoadingUI, this toggles only the loading object and each of its direct
		/// children, leaving every other panel as it is.
		/// </summary>
		public void SetActiveLoading(bool value){
			if (m_Hook_SetActiveLoading != null){
				m_Hook_SetActiveLoading.Call(new object[]{ this, value });
				return;
			}
			if (m_Fix_SetActiveLoading != null)
				m_Fix_SetActiveLoading.Call(new object[]{ this, value });

			loading.gameObject.SetActive(value);
			
			for(int i = 0; i < loading.transform.childCount; i++){
				loading.transform.GetChild(i).gameObject.SetActive(value);
			}
		}
		
		/// <summary>
		/// With true, only loading stays visible. With false, the panels are arranged for one of
		/// three cases: observer mode, replay, or normal play.
		/// </summary>
		public void SetLoadingUI(bool isLoading){
			if (m_Hook_SetLoadingUI != null){
				m_Hook_SetLoadingUI.Call(new object[]{ this, isLoading });
				return;
			}
			if (m_Fix_SetLoadingUI != null)
				m_Fix_SetLoadingUI.Call(new object[]{ this, isLoading });

			loading.gameObject.SetActive(isLoading);
			if(isLoading){
				plays.root.SetActive(false);
				this.replayRoot.SetActive(false);
				if(this.observer != null)
					this.observer.gameObject.SetActive(false);
				this.SetCommonUI(false);
            }
            else
            {
                // Observer mode keeps the play root active for the chat view, but hides every
                // control, the joystick and the story quest so the spectator cannot act.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    this.SetCommonUI(true);
                    replayRoot.SetActive(false);
                    plays.root.SetActive(true);

                    // 각 구성 요소들 활성 비활성 처리.
                    plays.antenna.SetActive(false);
                    plays.buttonRoot.SetActive(false);
                    UIJoystick.Instance.gameObject.SetActive(false);
                    plays.chatView.gameObject.SetActive(true);
                    plays.controls.gameObject.SetActive(false);
                    plays.emoticon.gameObject.SetActive(false);
                    plays.playHelper.gameObject.SetActive(false);
                    plays.storyQuest.gameObject.SetActive(false);

                    if (this.observer != null)
                        this.observer.gameObject.SetActive(true);

                    commons.presentCondition.gameObject.SetActive(false);
                    commons.combinedButton.SetActive(false);
                }
                else
                {
                    // In replay the play root is hidden. replayRoot needs both the replay flag and
                    // ReplayManager.IsReplaying(), so a replay flag without an active replay hides
                    // both roots.
                    plays.root.SetActive(!FBLobby2Game.Instance.replay);
                    if (ReplayManager.IsReplaying())
                    {
                        replayRoot.SetActive(FBLobby2Game.Instance.replay);
                    }
                    else
                    {
                        replayRoot.SetActive(false);
                    }
                    SetCommonUI(!FBLobby2Game.Instance.replay);
                }

                // When not networked, the chat list is hidden; this applies in both branches
                // above.
                if (MessengerManager.Instance.IsNet == false)
                {
                    plays.controls.chatList.gameObject.SetActive(false);
                }
            }
        }
		
		public void EnableDebugUI(){
			if (m_Hook_EnableDebugUI != null){
				m_Hook_EnableDebugUI.Call(new object[]{ this });
				return;
			}
			if (m_Fix_EnableDebugUI != null)
				m_Fix_EnableDebugUI.Call(new object[]{ this });

			for(int i = 0; i < debugs.Length; i++){
				debugs[i].SetActive(GlobalConfigureManager.OPEN_DEBUG_LOG);
			}
		}

		public void PlayUIAnimation(string stateName){
			if (m_Hook_PlayUIAnimation != null){
				m_Hook_PlayUIAnimation.Call(new object[]{ this, stateName });
				return;
			}
			if (m_Fix_PlayUIAnimation != null)
				m_Fix_PlayUIAnimation.Call(new object[]{ this, stateName });

			// animator is set only in Initialize, so this fails if Initialize has not run or the
			// object has no Animator.
			this.animator.Play(stateName);
		}

		public void SetControlUI(bool value){
			if (m_Hook_SetControlUI != null){
				m_Hook_SetControlUI.Call(new object[]{ this, value });
				return;
			}
			if (m_Fix_SetControlUI != null)
				m_Fix_SetControlUI.Call(new object[]{ this, value });

			plays.root.SetActive(value);
		}

		public void SetCommonUI(bool value){
			if (m_Hook_SetCommonUI != null){
				m_Hook_SetCommonUI.Call(new object[]{ this, value });
				return;
			}
			if (m_Fix_SetCommonUI != null)
				m_Fix_SetCommonUI.Call(new object[]{ this, value });

			commons.root.SetActive(value);
		}
		
		/// <summary>
		/// Panels switch immediately, while the in-match indicator and team marks switch after time
		/// seconds. For example, active=true with time=1.5 hides the play and common UI now, and
		/// hides the indicator and character marks 1.5 s later.
		/// </summary>
		public void SetCinematicUI(bool active, float time)
		{
			if (m_Hook_SetCinematicUI != null){
				m_Hook_SetCinematicUI.Call(new object[]{ this, active, time });
				return;
			}
			if (m_Fix_SetCinematicUI != null)
				m_Fix_SetCinematicUI.Call(new object[]{ this, active, time });

            if ( this.observer != null )
			    this.observer.gameObject.SetActive(!active && !ReplayManager.isReplayingMode);
            plays.root.SetActive(!active && !ReplayManager.isReplayingMode);
            replayRoot.SetActive(!active && ReplayManager.IsReplaying());
			SetCommonUI(!active);
			this.StartCoroutine(DelayedUISetting( SetDelayedCinematicUI, active, time));
		}

		/// <summary>
		/// When the hook is set, the coroutine ends at once and func is never called. A null func
		/// makes the wait do nothing.
		/// </summary>
		IEnumerator DelayedUISetting( BoolAction func, bool active, float time )
		{
			if (m_Hook_DelayedUISetting != null){
				m_Hook_DelayedUISetting.Call(new object[]{ this, func, active, time });
				yield break;
			}
			if (m_Fix_DelayedUISetting != null)
				m_Fix_DelayedUISetting.Call(new object[]{ this, func, active, time });

			yield return new WaitForSeconds(time);
			if(func != null) func(active);
		}
		
		delegate void BoolAction(bool active);

		/// <summary>
		/// Runs only through DelayedUISetting, after SetCinematicUI's delay.
		/// </summary>
		private void SetDelayedCinematicUI( bool active )
		{
			if (m_Hook_SetDelayedCinematicUI != null){
				m_Hook_SetDelayedCinematicUI.Call(new object[]{ this, active });
				return;
			}
			if (m_Fix_SetDelayedCinematicUI != null)
				m_Fix_SetDelayedCinematicUI.Call(new object[]{ this, active });

			UIInMatchIndicator.Instance.gameObject.SetActive(!active);
			SetupTeamUI(active);
		}

		public void SetupTeamUI(bool active)
		{
			if (m_Hook_SetupTeamUI != null){
				m_Hook_SetupTeamUI.Call(new object[]{ this, active });
				return;
			}
			if (m_Fix_SetupTeamUI != null)
				m_Fix_SetupTeamUI.Call(new object[]{ this, active });

            // true hides the mark of every character from Character.GetAll; false leaves restoring
            // the team UI to CharacterManager.
            if (active)
            {
                List<Character> charList = Character.GetAll();
                for(int i = 0; i < charList.Count; i++)
                    charList[i].mark.gameObject.SetActive(false);
            }
            else
            {
                Singleton<CharacterManager>.Instance.UpdateTeamUI();
            }
		}

		/// <summary>
		/// Each call clones the template as a new sibling under the template's parent, activates
		/// the clone, resets its transform and binds the character. The caller receives the
		/// UICharacter, which is null if the clone lacks that component.
		/// </summary>
		public UICharacter AddUICharacter(Character character){
			if (m_Hook_AddUICharacter != null)
				return m_Hook_AddUICharacter.Call(new object[]{ this, character })[0] as UICharacter;
			if (m_Fix_AddUICharacter != null)
				m_Fix_AddUICharacter.Call(new object[]{ this, character });

            GameObject obj = GameObject.Instantiate (uiCharacterOriginal);
			obj.SetActive(true);
			obj.transform.SetParent(uiCharacterOriginal.transform.parent);
			obj.transform.Reset();
			UICharacter uiCharacter = obj.GetComponent<UICharacter> ();
			uiCharacter.SetCharacter (character);

            return uiCharacter;
		}

		public void OnReplayQuitGame(){
			if (m_Hook_OnReplayQuitGame != null){
				m_Hook_OnReplayQuitGame.Call(new object[]{ this });
				return;
			}
			if (m_Fix_OnReplayQuitGame != null)
				m_Fix_OnReplayQuitGame.Call(new object[]{ this });

            // Offline, this marks the quit, shuts down sound and fades into the gameMain scene,
            // then forces a garbage collection. Online, it defers to GameManager.ForceMainMenu.
            if (MessengerManager.Instance.IsNet == false)
            {
                Singleton<GameManager>.Instance.onQuitGame = true;
                Singleton<SoundManager>.Instance.Uninitialize();
                UISceneMgr.instance.LoadSceneAsync("gameMain", LoadingType.FadeInOut);
                System.GC.Collect();
            }
            else
            {
                GameManager.ForceMainMenu();
            }
        }

		/// <summary>
		/// Static so it can be called without a UIGame instance. Watch mode is cleared on every
		/// path. Observers take the same local scene-load path as offline play, even when
		/// networked.
		/// </summary>
		public static void OnQuitGame(){
			if (m_Hook_OnQuitGame != null){
				m_Hook_OnQuitGame.Call();
				return;
			}
			if (m_Fix_OnQuitGame != null)
				m_Fix_OnQuitGame.Call();

            Singleton<GameManager>.Instance.onQuitGame = true;
			PublicMatchData.Watch_Mode = false;
            if (MessengerManager.Instance.IsNet == false || Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Singleton<SoundManager>.Instance.Uninitialize();
                UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/gametempgomain", "gameTempGoMain", LoadSceneMode.Single);
                System.GC.Collect();
                
            }
            else
            {
                GameManager.ForceMainMenu();
                
            }
        }

        /// <summary>
        /// Holds the options panel after the first click, so later clicks just reactivate it. A
        /// destroyed panel tests false in Unity, which leads to a fresh instance.
        /// </summary>
        GameObject inMatchOptionsCache;
        public void OnInMatchOptionsClick(){
			if (m_Hook_OnInMatchOptionsClick != null){
				m_Hook_OnInMatchOptionsClick.Call(new object[]{ this });
				return;
			}
			if (m_Fix_OnInMatchOptionsClick != null)
				m_Fix_OnInMatchOptionsClick.Call(new object[]{ this });

			if(inMatchOptionsCache){
				inMatchOptionsCache.SetActive(true);
				return;
			}
			GameObject go = ObjectExtension.Instantiate<GameObject>(AssetBundleLoader.LoadPrefab("assets/fbgame/res/uiresources/prefabs/inmatchoptions.prefab"));
			inMatchOptionsCache = go;
			// The scale and position are reset after parenting so the panel sits at the root's
			// origin at unit scale.
			go.transform.SetParent(inMatchOptionsRoot.transform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.GetComponent<UIInMatchOptions>().Initialize(this);
		}
		
		/// <summary>
		/// Looks up the character by ID and forwards to the overload below.
		/// </summary>
		public void UpdateStoryQuestUI_StorymodeOnly (uint charID, UIStoryQuest.QuestType questType, int questValue) {
			this.UpdateStoryQuestUI_StorymodeOnly(Character.GetByID(charID), questType, questValue);
		}
		/// <summary>
		/// Does nothing outside story mode. Updates for characters other than the user are ignored,
		/// while a null character, for example from a failed ID lookup, still updates the display.
		/// </summary>
		public void UpdateStoryQuestUI_StorymodeOnly (Character character, UIStoryQuest.QuestType questType, int questValue) {
			if (GameModeHelper.isStoryMode == true) {
				if( character && character.charID != Character.user.charID) return;
				Singleton<GameManager>.Instance.ui.plays.storyQuest.UpdateDisplay(questType, questValue);
			}
		}
	}
}
