/*
 * Drives the match-loading screen. Initialize hides every character slot and both mode groups,
 * then turns on the group for the current mode, fills slots from FBLobby2Game.Instance.characters
 * and sets the scale, team labels and a tip. After that, FeedLoadingStates routes each player's
 * progress to the slot whose user name matches, SetLoadingCharacterSlot marks AI slots as loaded,
 * and FeedLocalProgressBar forwards single-play progress to the local slider. Every method first
 * checks its static Lua pair. A non-null hook runs instead of the C# body and returns. A non-null
 * fix runs first with the same arguments, and then the C# body continues.
 */
namespace FB
{
	using UnityEngine;
	using UnityEngine.UI;
	using static FBLobby2Game;
	using LuaInterface;
	using System.Collections;
	using System;
	using System.Collections.Generic;

	public class UILoading : MonoBehaviour
	{
		/// <summary>
		/// GetPositionColor indexes this array by the integer value of a Character.GamePosition
		/// member, so its order must follow that enum.
		/// </summary>
		public Color[] positionColors;
		/// <summary>
		/// LoadPlayerData fills slots only when exactly six are assigned. It uses fixed indices: 1
		/// and 4 for 1on1, 0, 2, 3 and 5 for 2on2, and all six for 3on3. FeedLoadingStates reads
		/// the same indices.
		/// </summary>
		public UILoadingCharacterSlot[] loadingCharacterSlot;
		public Text loadingInfoLabel;
		public Sprite[] loadingSprites;

		[Header("Group")]
		public GameObject singlePlayer;
		public GameObject multiPlayer;
		public GameObject homeUser;
		public GameObject awayUser;
		public Text homeUserIdentity;
		public Text awayUserIdentity;
		/// <summary>
		/// Fed only while the singlePlayer group is active in the hierarchy.
		/// </summary>
		public UILocalLoadingSlider localLoadingSlider;

		LoadingStates loadingStates;

		[Header("Tip")]
		public int[] tipDescIds;

		/// <summary>
		/// Each hook, when non-null, replaces its method's C# body. Each fix, when non-null, runs
		/// with the same arguments before that body.
		/// </summary>
		static LuaFunction m_Hook_Initialize = null;
		static LuaFunction m_Fix_Initialize;
		static LuaFunction m_Hook_Start;
		static LuaFunction m_Fix_Start;
		static LuaFunction m_Hook_DisableLoadingObjects;
		static LuaFunction m_Fix_DisableLoadingObjects;
		static LuaFunction m_Hook_LoadPlayerData;
		static LuaFunction m_Fix_LoadPlayerData;
		static LuaFunction m_Hook_UpdateUI;
		static LuaFunction m_Fix_UpdateUI;
		static LuaFunction m_Hook_UpdateInfo;
		static LuaFunction m_Fix_UpdateInfo;
		static LuaFunction m_Hook_SetLoadingCharacterSlot;
		static LuaFunction m_Fix_SetLoadingCharacterSlot;
		static LuaFunction m_Hook_FeedLoadingStates;
		static LuaFunction m_Fix_FeedLoadingStates;
		static LuaFunction m_Hook_GetPositionColor;
		static LuaFunction m_Fix_GetPositionColor;
		static LuaFunction m_Hook_FeedLocalProgressBar;
		static LuaFunction m_Fix_FeedLocalProgressBar;
		static LuaFunction m_Hook_DisableAllCharacterSlots;
		static LuaFunction m_Fix_DisableAllCharacterSlots;

		/// <summary>
		/// With a hook set, the result is the hook's first return value converted to bool;
		/// otherwise the method returns true.
		/// </summary>
		public bool Initialize ()
		{
			if (m_Hook_Initialize != null) {
				return Convert.ToBoolean (m_Hook_Initialize.Call (new object[] { this }) [0]);
			}
			if (m_Fix_Initialize != null) {
				m_Fix_Initialize.Call (new object[] { this });
			}

			// Order matters: DisableLoadingObjects must come before LoadPlayerData, which
			// re-enables one mode group, or both groups would end up hidden. UpdateUI runs last
			// because it scales the multiPlayer group and reads the characters.
			DisableAllCharacterSlots ();
			DisableLoadingObjects ();
			LoadPlayerData ();
			UpdateUI (); 

			return true;
		}

		/// <summary>
		/// Has no C# work of its own; only the Lua hook or fix does anything here.
		/// </summary>
		public void Start ()
		{
			if (m_Hook_Start != null) {
				m_Hook_Start.Call (new object[] { this });
				return;
			}
			if (m_Fix_Start != null) {
				m_Fix_Start.Call (new object[] { this });
			}
		}

		/// <summary>
		/// Disable every loading ui character slot.
		/// </summary>
		void DisableAllCharacterSlots ()
		{
			if (m_Hook_DisableAllCharacterSlots != null) {
				m_Hook_DisableAllCharacterSlots.Call (new object[] { this });
				return;
			}
			if (m_Fix_DisableAllCharacterSlots != null) {
				m_Fix_DisableAllCharacterSlots.Call (new object[] { this });
			}

			// Slots the current mode does not use stay hidden, because LoadPlayerData re-enables
			// only the indices it fills.
			for (int i = 0; i < loadingCharacterSlot.Length; i++) {
				loadingCharacterSlot [i].gameObject.SetActive (false);
			}
		}

		void DisableLoadingObjects ()
		{
			if (m_Hook_DisableLoadingObjects != null) {
				m_Hook_DisableLoadingObjects.Call (new object[] { this });
				return;
			}
			if (m_Fix_DisableLoadingObjects != null) {
				m_Fix_DisableLoadingObjects.Call (new object[] { this });
			}

			if (singlePlayer != null) {
				singlePlayer.SetActive (false);
			}
			if (multiPlayer != null) {
				multiPlayer.SetActive (false);
			}
		}

		void LoadPlayerData ()
		{
			if (m_Hook_LoadPlayerData != null) {
				m_Hook_LoadPlayerData.Call (new object[] { this });
				return;
			}
			if (m_Fix_LoadPlayerData != null) {
				m_Fix_LoadPlayerData.Call (new object[] { this });
			}

			if (GameModeHelper.singlePlay) {
				singlePlayer.SetActive (true);
			} else {
				multiPlayer.SetActive (true);
			}
			if (loadingCharacterSlot == null) {
				return;
			}
			// Any slot count other than six leaves every slot hidden, since the fixed indices
			// below assume the six-slot layout.
			if (loadingCharacterSlot.Length != 6) {
				return;
			}

			// Characters are assigned by list order. In 1on1, characters[0] goes to slot 1 and
			// characters[1] to slot 4. In 2on2, characters 0 to 3 go to slots 0, 2, 3 and 5. Modes
			// not listed fill no slot.
			switch (FBLobby2Game.Instance.gameMode) {
			case FBLobby2Game.GameMode.MULTI_1ON1:
				loadingCharacterSlot [1].gameObject.SetActive (true);
				loadingCharacterSlot [1].SetData (FBLobby2Game.Instance.characters [0]);
				loadingCharacterSlot [4].gameObject.SetActive (true);
				loadingCharacterSlot [4].SetData (FBLobby2Game.Instance.characters [1]);
				break;
			case FBLobby2Game.GameMode.MULTI_2ON2:
			case FBLobby2Game.GameMode.MULTI_2ON2_AI2:
				loadingCharacterSlot [0].gameObject.SetActive (true);
				loadingCharacterSlot [0].SetData (FBLobby2Game.Instance.characters [0]);
				loadingCharacterSlot [2].gameObject.SetActive (true);
				loadingCharacterSlot [2].SetData (FBLobby2Game.Instance.characters [1]);
				loadingCharacterSlot [3].gameObject.SetActive (true);
				loadingCharacterSlot [3].SetData (FBLobby2Game.Instance.characters [2]);
				loadingCharacterSlot [5].gameObject.SetActive (true);
				loadingCharacterSlot [5].SetData (FBLobby2Game.Instance.characters [3]);
				break;
			case FBLobby2Game.GameMode.MULTI_3ON3_AI0:
			case FBLobby2Game.GameMode.MULTI_3ON3_AI4:
				// Character i goes to slot i, so the characters list needs at least six entries
				// here.
				for (int i = 0; i < loadingCharacterSlot.Length; i++) {
					loadingCharacterSlot [i].gameObject.SetActive (true);
					loadingCharacterSlot [i].SetData (FBLobby2Game.Instance.characters [i]);
				}
				break;
			}
		}

		void UpdateUI ()
		{
			if (m_Hook_UpdateUI != null) {
				m_Hook_UpdateUI.Call (new object[] { this });
				return;
			}
			if (m_Fix_UpdateUI != null) {
				m_Fix_UpdateUI.Call (new object[] { this });
			}

			// Single play keeps the default scale and skips the team labels and the tip.
			if (GameModeHelper.singlePlay) {
				return;
			}

			// The scale stays 1 when there is no Lua manager or the call returns nothing. It is
			// applied uniformly on all three axes of the multiPlayer group.
			float scale = 1;
			if (LuaScriptMgr.Instance != null) {
				object[] ret = LuaScriptMgr.Instance.CallLuaFunction ("ResolutionResizable.GetLoadingScale");
				if (ret.Length > 0) {
					scale = Convert.ToSingle (ret [0]);
				}
			}
			if (multiPlayer != null) {
				multiPlayer.transform.localScale = new Vector3 (scale, scale, scale);
			}

			// The local player is matched by nickname. A connectlevel of 2 turns on observer mode,
			// and this method never turns it off.
			FBLobby2Game.CharacterInfo character = FBLobby2Game.Instance.characters.Find ((FBLobby2Game.CharacterInfo x) => {
				return x.nickName == UsersDataManager.instance.playUserData.userName;
			});
			if (character != null) {
				if (character.connectlevel == 2) {
					Singleton<GameManager>.Instance.m_bMyObserverMode = true;
				}
			}

			// 如果我是观战，需要通过watch_uid去找观战对象昵称
			if (Singleton<GameManager>.Instance.m_bMyObserverMode) {
				FBLobby2Game.CharacterInfo img_viewer = FBLobby2Game.Instance.characters.Find ((FBLobby2Game.CharacterInfo x) => {
					return x.uid == PublicMatchData.watch_uid;
				});
				Singleton<CharacterManager> .Instance.m_StrMainObserverName = img_viewer.nickName;
			}

			FBLobby2Game.CharacterInfo c;
            
			// 如果是观战状态，那么需要让UI上面的昵称是观战昵称
			if (Singleton<GameManager>.Instance.m_bMyObserverMode) {
				c = FBLobby2Game.Instance.characters.Find ((FBLobby2Game.CharacterInfo x) => {
					return x.nickName == Singleton<CharacterManager> .Instance.m_StrMainObserverName;
				});
			} else {
				c = FBLobby2Game.Instance.characters.Find ((FBLobby2Game.CharacterInfo x) => {
					return x.nickName == UsersDataManager.instance.playUserData.userName;
				});
			}

			// c is the character whose view the labels follow: the watched player in observer
			// mode, otherwise the local player. Team 0 puts "my team" on the home label. Any other
			// team, or no match, puts it on the away label. Both user groups are shown either way.
			bool team0 = c != null && c.team == 0 ? true : false;

			if (team0) {
				homeUser.SetActive (true);
				awayUser.SetActive (true);

				homeUserIdentity.text = Localization.Localize ("INGAME_MYTEAM");
				awayUserIdentity.text = Localization.Localize ("storyinfo03");
			} else {
				homeUser.SetActive (true);
				awayUser.SetActive (true);

				homeUserIdentity.text = Localization.Localize ("storyinfo03");
				awayUserIdentity.text = Localization.Localize ("INGAME_MYTEAM");
			}

			if (tipDescIds.Length <= 0) {
				TypeDebug.err (TypeDebug.LogType.Exception, "No data entered. Check UILoading.");
				return;
			}

			// For example, a returned value of 3 gives the key MATCHRESULTTIP3.
			int idx = RandomEx.Select (tipDescIds);
			loadingInfoLabel.text = Localization.Localize (string.Format ("MATCHRESULTTIP{0}", idx));
		}

		/// <summary>
		/// Outside the Lua hook or fix, this does nothing and text is ignored.
		/// </summary>
		public void UpdateInfo (string text)
		{
			if (m_Hook_UpdateInfo != null) {
				m_Hook_UpdateInfo.Call (new object[] { this, text });
				return;
			}
			if (m_Fix_UpdateInfo != null) {
				m_Fix_UpdateInfo.Call (new object[] { this, text });
			}
		}

		/// <summary>
		/// Runs as a coroutine. Slots and charInfos are compared index by index, so charInfos needs
		/// at least as many entries as there are slots. Only slots whose charID matches are
		/// touched. Only AI_ORIGINAL and AI_REMOTE are forced to 100%, not AI_TRAINING. The C# path
		/// ends after one frame; the hook path ends at once.
		/// </summary>
		public IEnumerator SetLoadingCharacterSlot (CharacterInfos characterInfos)
		{
			if (m_Hook_SetLoadingCharacterSlot != null) {
				m_Hook_SetLoadingCharacterSlot.Call (new object[] { this, characterInfos });
				yield break;
			}
			if (m_Fix_SetLoadingCharacterSlot != null) {
				m_Fix_SetLoadingCharacterSlot.Call (new object[] { this, characterInfos });
			}

			List<CharacterInfo> characterInfoList = characterInfos.charInfos;

			for (int i = 0; i < loadingCharacterSlot.Length; i++) {
				if (loadingCharacterSlot [i].charID != characterInfoList [i].charID) {
					continue;
				}

				// if AI, make progress to 100%.
				if (characterInfos.charInfos [i].type == CharacterType.AI_ORIGINAL || 
					characterInfos.charInfos [i].type == CharacterType.AI_REMOTE) {
					loadingCharacterSlot [i].SetAI (true);
				}
			}

			yield return null;
		}

		/// <summary>
		/// Each slot the mode uses receives the LoadingState whose nickName equals the slot's
		/// userName from SetData. With no match it gets null, and UpdateProgress then only resets
		/// its deadline. The 1on1 and 2on2 branches keep the default maxPlayerProgress of 100, so
		/// AI entries there target 100.
		/// </summary>
		public void FeedLoadingStates (LoadingStates cmd)
		{
			if (m_Hook_FeedLoadingStates != null) {
				m_Hook_FeedLoadingStates.Call (new object[] { this, cmd });
				return;
			}
			if (m_Fix_FeedLoadingStates != null) {
				m_Fix_FeedLoadingStates.Call (new object[] { this, cmd });
			}

			switch (FBLobby2Game.Instance.gameMode) {
			case FBLobby2Game.GameMode.MULTI_1ON1:
				if (loadingCharacterSlot [1] != null && cmd != null) {
					loadingCharacterSlot [1].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [1].userName;
					}));
				}
				if (loadingCharacterSlot [4] != null && cmd != null) {
					loadingCharacterSlot [4].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [4].userName;
					}));
				}
				break;
			case FBLobby2Game.GameMode.MULTI_2ON2:
			case FBLobby2Game.GameMode.MULTI_2ON2_AI2:
				if (loadingCharacterSlot [0] != null && cmd != null) {
					loadingCharacterSlot [0].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [0].userName;
					}));
				}
				if (loadingCharacterSlot [2] != null && cmd != null) {
					loadingCharacterSlot [2].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [2].userName;
					}));
				}
				if (loadingCharacterSlot [3] != null && cmd != null) {
					loadingCharacterSlot [3].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [3].userName;
					}));
				}
				if (loadingCharacterSlot [5] != null && cmd != null) {
					loadingCharacterSlot [5].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
						return x.nickName == loadingCharacterSlot [5].userName;
					}));
				}
				break;
			case FBLobby2Game.GameMode.MULTI_3ON3_AI0:
			case FBLobby2Game.GameMode.MULTI_3ON3_AI4:
				// Takes the highest progress among human entries, skipping all three AI types, so
				// AI slots can trail the leading human. For example, humans at 35 and 62 give 62,
				// and an AI target of 63 to 72 with the default noise. With a null cmd, no slot is
				// updated.
				int maxPlayerSlotProgress = 0;

				if (cmd != null) {
					for (int i = 0; i < cmd.loadingState.Count; i++) {
						if (cmd.loadingState [i].type == CharacterType.AI_ORIGINAL || cmd.loadingState [i].type == CharacterType.AI_REMOTE || cmd.loadingState [i].type == CharacterType.AI_TRAINING) {
							continue;
						}
						maxPlayerSlotProgress = Mathf.Max (maxPlayerSlotProgress, (int)cmd.loadingState [i].progress);
					}
				}

				for (int i = 0; i < loadingCharacterSlot.Length; i++) {
					if (loadingCharacterSlot [i] != null && cmd != null) {
						loadingCharacterSlot [i].UpdateProgress (cmd.loadingState.Find ((LoadingState x) => {
							return x.nickName == loadingCharacterSlot [i].userName;
						}), maxPlayerSlotProgress);
					}
				}
				break;
			}
		}

		/// <summary>
		/// With a hook set, its first return value is cast to Color. Enum.Parse is case-sensitive
		/// and throws on a name that is not in the enum. For example, a name whose enum value is 2
		/// selects positionColors[2].
		/// </summary>
		public Color GetPositionColor (string positionText)
		{
			if (m_Hook_GetPositionColor != null) {
				return (Color)m_Hook_GetPositionColor.Call (new object[] { this, positionText }) [0];
			}
			if (m_Fix_GetPositionColor != null) {
				m_Fix_GetPositionColor.Call (new object[] { this, positionText });
			}

			return positionColors [(int)System.Enum.Parse (typeof(Character.GamePosition), positionText)];
		}

		public void FeedLocalProgressBar (LoadingComplete loadingComplete)
		{
			if (m_Hook_FeedLocalProgressBar != null) {
				m_Hook_FeedLocalProgressBar.Call (new object[] { this, loadingComplete });
				return;
			}
			if (m_Fix_FeedLocalProgressBar != null) {
				m_Fix_FeedLocalProgressBar.Call (new object[] { this, loadingComplete });
			}

			// Multiplayer loading ignores the local bar.
			if (!singlePlayer.activeInHierarchy) {
				return;
			}
			localLoadingSlider.UpdateProgressbar (loadingComplete);
		}
	}
}
