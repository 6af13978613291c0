/*
 * Tracks one character's equipped skills, fever styles and fever gauge, and turns skill ids into
 * behaviour components added to the character's fsm object. Awake caches the sibling Character and
 * CooldownTime components, and Initialize or ResetSkills then builds the behaviours, so both must
 * run before the gating and transition methods are used. Every frame Update refills the gauge and
 * recomputes fever.isOn. A behaviour runs only after CanFBBehaviour approves it; fever behaviours
 * then drain the gauge through a coroutine. Most methods first consult a pair of static Lua
 * functions that can replace or precede their C# body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB
{
	public class CharacterSkill : MonoBehaviour
	{
		/// <summary>
		/// One equipped entry kept in skillList; isRelated is true when the entry was added, or
		/// later matched, as another skill's related skill in Initialize.
		/// </summary>
		public struct Skill
		{
			public uint id;

			public uint level;

			public bool isRelated;

			public Skill(uint id, uint level, bool isRelated = false)
			{
				this.id = id;
				this.level = level;
				this.isRelated = isRelated;
			}
		}

		/// <summary>
		/// Set in Awake; nearly every method dereferences it without a null check, so nothing here
		/// works before Awake has run.
		/// </summary>
		private Character character;

		/// <summary>
		/// In Initialize's network branch this field is pointed at characterInfo.skillinfos itself,
		/// so related skills appended later also land in that caller's list.
		/// </summary>
		private List<SkillInfo> _equippedSkills = new List<SkillInfo>();

		/// <summary>
		/// UpdateEquippedFeverStyle replaces this reference with its argument rather than copying
		/// the elements.
		/// </summary>
		public List<uint> _equippedFeverSytles = new List<uint>();

		/// <summary>
		/// Cache of table rows for the equipped fever styles; created lazily by
		/// equippedFeverStyleRows and rebuilt by GetEquippedFeverStyleRows.
		/// </summary>
		private List<SkillFeverStyleTable.Row> _equippedFeverStyleRows;

		private bool _isDone;

		/// <summary>
		/// Static and shared by every instance: the first Initialize call fills it with the
		/// charBehavIDs of the behaviours already on that character's fsm, and later calls skip
		/// that step.
		/// </summary>
		public static List<int> defaultSkills = null;

		public List<Skill> skillList = new List<Skill>();

		public Fever fever = new Fever();

		private Coroutine recoveryCoroutine;

		public CooldownTime cooldownTime;

		/// <summary>
		/// Realtime seconds of the last ball reception; hasReceiveBuff compares against it.
		/// </summary>
		[HideInInspector]
		public float lastTimeBallReceived;

		/// <summary>
		/// Realtime stamp of the last recovery step, seeded in Awake and advanced by RecoveryFever.
		/// </summary>
		private float elapsedTime;

		/// <summary>
		/// True only while the _ConsumeFever loop is running; ConsumeFever reads it so it does not
		/// start a second drain.
		/// </summary>
		private bool isCoroutineRunning;

		private AnimEventHandler _animEventHandler;

		/// <summary>
		/// Each Hook/Fix pair serves the method of the same name: a non-null Hook is called with
		/// this and the arguments, and the method returns at once, taking its return value from the
		/// Hook's first result, while a non-null Fix is called first and the C# body still runs
		/// afterwards. The fields are static, so they affect every instance.
		/// </summary>
		private static LuaFunction m_Hook_Awake;

		private static LuaFunction m_Fix_Awake;

		private static LuaFunction m_Hook_Update;

		private static LuaFunction m_Fix_Update;

		private static LuaFunction m_Hook_IsFeverActivated;

		private static LuaFunction m_Fix_IsFeverActivated;

		private static LuaFunction m_Hook_RecoveryFever;

		private static LuaFunction m_Fix_RecoveryFever;

		private static LuaFunction m_Hook_Initialize;

		private static LuaFunction m_Fix_Initialize;

		private static LuaFunction m_Hook_GetRelatedSkillInfoList;

		private static LuaFunction m_Fix_GetRelatedSkillInfoList;

		private static LuaFunction m_Hook_ResetSkills;

		private static LuaFunction m_Fix_ResetSkills;

		private static LuaFunction m_Hook_UpdateEquippedFeverStyle;

		private static LuaFunction m_Fix_UpdateEquippedFeverStyle;

		private static LuaFunction m_Hook_GetEquippedFeverStyleRows;

		private static LuaFunction m_Fix_GetEquippedFeverStyleRows;

		private static LuaFunction m_Hook_GenerateFeverSkill;

		private static LuaFunction m_Fix_GenerateFeverSkill;

		/// <summary>
		/// Static cache from behaviour class to its enum id, filled on first use by the generic
		/// GetFBBehaviour.
		/// </summary>
		private static Dictionary<Type, CharacterBehaviour.ID> type2CharacterBehaviourID = new Dictionary<Type, CharacterBehaviour.ID>();

		private static LuaFunction m_Hook_OnCharacterStateChanged;

		private static LuaFunction m_Fix_OnCharacterStateChanged;

		private static LuaFunction m_Hook_StartDrivein_FX;

		private static LuaFunction m_Fix_StartDrivein_FX;

		private static LuaFunction m_Hook_ConsumeFever;

		private static LuaFunction m_Fix_ConsumeFever;

		private static LuaFunction m_Hook__ConsumeFever;

		private static LuaFunction m_Fix__ConsumeFever;

		private static LuaFunction m_Hook_ProcessFBStartActon;

		private static LuaFunction m_Fix_ProcessFBStartActon;

		private static LuaFunction m_Hook_OnDisable;

		private static LuaFunction m_Fix_OnDisable;

		private static LuaFunction m_Hook_StartCameraAnimEvent;

		private static LuaFunction m_Fix_StartCameraAnimEvent;

		private static LuaFunction m_Hook_StopAllCameraAnimEvents;

		private static LuaFunction m_Fix_StopAllCameraAnimEvents;

		public List<SkillInfo> equippedSkills
		{
			get
			{
				return _equippedSkills;
			}
		}

		public List<uint> equippedFeverSytles
		{
			get
			{
				return _equippedFeverSytles;
			}
		}

		private List<SkillFeverStyleTable.Row> equippedFeverStyleRows
		{
			get
			{
				if (_equippedFeverStyleRows == null)
				{
					_equippedFeverStyleRows = new List<SkillFeverStyleTable.Row>();
				}
				return _equippedFeverStyleRows;
			}
		}

		/// <summary>
		/// Not stored here; read live from the character's status effect list.
		/// </summary>
		public List<uint> equippedPassiveSkills
		{
			get
			{
				return character.stat.statuesEffect.passiveBehaviourList;
			}
		}

		public bool isSettingDone
		{
			get
			{
				{
					return _isDone;
				}
			}
		}

		public bool hasReceiveBuff
		{
			get
			{
				// True for half a second after the last reception, e.g. received at 10.0 s gives
				// true at 10.3 s and false from 10.5 s on.
				return Time.realtimeSinceStartup - lastTimeBallReceived < 0.5f;
			}
		}

		private AnimEventHandler animEventHandler
		{
			get
			{
				if (_animEventHandler == null)
				{
					// Stays null while the model is missing; because the cache is only filled when
					// null, the lookup is retried on the next access.
					_animEventHandler = ((!(character.model != null)) ? null : character.model.GetComponent<AnimEventHandler>());
				}
				return _animEventHandler;
			}
		}

		/// <summary>
		/// When the Hook replaces this body, character and cooldownTime stay unset.
		/// </summary>
		private void Awake()
		{
			if (m_Hook_Awake != null)
			{
				m_Hook_Awake.Call(this);
				return;
			}
			if (m_Fix_Awake != null)
			{
				m_Fix_Awake.Call(this);
			}
			character = GetComponent<Character>();
			cooldownTime = GetComponent<CooldownTime>();
			elapsedTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Recovery runs before fever.isOn is recomputed, and since isOn is overwritten every
		/// frame, a value set elsewhere lasts until the next Update.
		/// </summary>
		private void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(this);
				return;
			}
			if (m_Fix_Update != null)
			{
				m_Fix_Update.Call(this);
			}
			RecoveryFever();
			fever.isOn = IsFeverActivated();
			// Debug shortcut: only with debug logging on, a local messenger or open debug UI, and
			// F held does the gauge get filled; outside single play the same request also goes out
			// through the GameManager.
			if (!GlobalConfigureManager.OPEN_DEBUG_LOG || (!MessengerManager.Instance.IsLocal && !DebugUI.isOn) || !Input.GetKey(KeyCode.F))
			{
				return;
			}
			fever.MaximumFever();
			if (!GameModeHelper.singlePlay)
			{
				Singleton<GameManager>.Instance.Debug_SendGameOptionReq(Debug_GameOptionPacket.optionType.FeverMaxGage, 0f, 0);
			}
		}

		/// <summary>
		/// Returns true only when fever input is held, the fever skill can be used and it counts as
		/// new. Because canUseFever requires the current behaviour to equal fever.id, isNewFever
		/// then reduces to fever.type being nonzero.
		/// </summary>
		private bool IsFeverActivated()
		{
			if (m_Hook_IsFeverActivated != null)
			{
				return Convert.ToBoolean(m_Hook_IsFeverActivated.Call(this)[0]);
			}
			if (m_Fix_IsFeverActivated != null)
			{
				m_Fix_IsFeverActivated.Call(this);
			}
			bool isFeverInput = UIFeverButton.isPressed || character.input.fever;
			bool canUseFever = fever.canConsume && HasFeverSkill(character.state.behaviour) && character.skill.CanFBBehaviour(fever.id);
			bool isNewFever = fever.type != 0 || fever.id != character.state.behaviour;
			
			// Side effect independent of the result: the fever area is shown for the observed
			// character in observer mode, otherwise for the local user's own character, never in
			// the tutorial.
			if (Singleton<GameManager>.Instance.isFeverZoneEnabled)
			{
				if (Singleton<GameManager>.Instance.m_bMyObserverMode)
				{
					Character observerTarget = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
					if (observerTarget != null && character.server && character == observerTarget && !GameModeHelper.isTutorial)
					{
						fever.SetActiveArea(GlobalConfigureManager.SHOW_BURST_SKILL_AREA);
					}
				}
				else if (character.server && character == Character.user && !GameModeHelper.isTutorial)
				{
					fever.SetActiveArea(GlobalConfigureManager.SHOW_BURST_SKILL_AREA);
				}
			}
			return isFeverInput && canUseFever && isNewFever;
		}

		/// <summary>
		/// Refills the gauge from real time elapsed since the last step, only while fever is off,
		/// the current behaviour is not the fever skill, and a match, tutorial or training is
		/// running.
		/// </summary>
		private void RecoveryFever()
		{
			if (m_Hook_RecoveryFever != null)
			{
				m_Hook_RecoveryFever.Call(this);
				return;
			}
			if (m_Fix_RecoveryFever != null)
			{
				m_Fix_RecoveryFever.Call(this);
			}
			float deltaTime = Time.realtimeSinceStartup - elapsedTime;
			// Below 1 ms nothing happens and elapsedTime is kept, so short frames accumulate until
			// a step is taken.
			if (deltaTime > 0.001f)
			{
				if (!fever.isOn && !HasFeverSkill(character.state.behaviour) && (Singleton<GameManager>.Instance.isDuringGame || GameModeHelper.isTutorial || GameModeHelper.isTraining))
				{
					if (GameModeHelper.isTraining)
					{
						// Training passes milliseconds instead of seconds: a 0.016 s frame
						// recovers with 16 here but with 0.016 elsewhere.
						fever.Recover(deltaTime * 1000f, true);
					}
					else
					{
						fever.Recover(deltaTime, true);
					}
				}
				// Clamp runs on every step, even when no recovery was applied.
				fever.Clamp();
				elapsedTime = Time.realtimeSinceStartup;
			}
		}

		/// <summary>
		/// Builds the skill set from characterInfo and always returns true on the C# path; a null
		/// characterInfo leaves skills untouched but still initializes cooldowns and marks setup
		/// done. Replay appends stored lists, single play copies the lobby entry found by nickname,
		/// and network play adopts the info's lists directly.
		/// </summary>
		public bool Initialize(CharacterInfo characterInfo)
		{
			if (m_Hook_Initialize != null)
			{
				return Convert.ToBoolean(m_Hook_Initialize.Call(this, characterInfo)[0]);
			}
			if (m_Fix_Initialize != null)
			{
				m_Fix_Initialize.Call(this, characterInfo);
			}
			if (defaultSkills == null)
			{
				skillList = new List<Skill>();
				defaultSkills = new List<int>();
				CharacterBehaviour[] components = character.fsm.GetComponents<CharacterBehaviour>();
				foreach (CharacterBehaviour characterBehaviour in components)
				{
					defaultSkills.Add((int)characterBehaviour.charBehavID);
				}
			}
			if (characterInfo != null)
			{
				if (ReplayManager.isReplayingMode)
				{
					if (characterInfo.skillinfos.Count > 0)
					{
						_equippedSkills.AddRange(characterInfo.skillinfos);
					}
					if (characterInfo.feverStyles.Count > 0)
					{
						_equippedFeverSytles.AddRange(characterInfo.feverStyles);
					}
				}
				else if (GameModeHelper.singlePlay)
				{
					FBLobby2Game.CharacterInfo lobbyCharacterInfo = FBLobby2Game.Instance.characters.Find((FBLobby2Game.CharacterInfo x) => x.nickName == characterInfo.nickName);
					if (lobbyCharacterInfo != null)
					{
						foreach (FBLobby2Game.SkillDetailInfo skillinfo in lobbyCharacterInfo.skillinfos)
						{
							SkillInfo item = new SkillInfo
							{
								id = skillinfo.id,
								level = skillinfo.level
							};
							_equippedSkills.Add(item);
						}
						_equippedFeverSytles = lobbyCharacterInfo.feverStyles;
					}
				}
				else
				{
					_equippedSkills = characterInfo.skillinfos;
					_equippedFeverSytles = characterInfo.feverStyles;
				}
				// Related skills of every equipped skill are gathered first and merged after the
				// main loop, so each skill is generated before related ones.
				List<SkillInfo> list = new List<SkillInfo>();
				if (_equippedSkills != null)
				{
					for (int j = 0; j < _equippedSkills.Count; j++)
					{
						skillList.Add(new Skill(_equippedSkills[j].id, _equippedSkills[j].level));
						GenerateFBBehaviour(_equippedSkills[j].id, _equippedSkills[j].level);
						list.AddRange(GetRelatedSkillInfoList((int)_equippedSkills[j].id));
					}
				}
				// Example: equipped A lists B as related. If B is not equipped it is appended to
				// both lists with isRelated true and generated; if B was equipped too, its
				// skillList entry is rebuilt with isRelated true. A repeated B finds the copy just
				// appended and only re-marks it.
				for (int k = 0; k < list.Count; k++)
				{
					if (_equippedSkills.Find((SkillInfo x) => x.id == list[k].id) == null)
					{
						_equippedSkills.Add(list[k]);
						skillList.Add(new Skill(list[k].id, list[k].level, true));
						GenerateFBBehaviour(list[k].id, list[k].level);
						continue;
					}
					for (int l = 0; l < skillList.Count; l++)
					{
						if (skillList[l].id == list[k].id)
						{
							skillList[l] = new Skill(skillList[l].id, skillList[l].level, true);
							break;
						}
					}
				}
				// Passes its own list back, which clears and rebuilds the row cache and loads the
				// style animations; the fever skill is then generated after all regular skills.
				UpdateEquippedFeverStyle(equippedFeverSytles);
				GenerateFeverSkill();
			}
			if (cooldownTime != null)
			{
				cooldownTime.Initialize(character);
			}
			_isDone = true;
			return _isDone;
		}

		/// <summary>
		/// Reads the related ids and levels from the common skill table and pairs them by index; a
		/// missing level becomes 0, e.g. ids [5,7] with levels [2] yield (5,2) and (7,0). No table
		/// row gives an empty list.
		/// </summary>
		public List<SkillInfo> GetRelatedSkillInfoList(int id)
		{
			if (m_Hook_GetRelatedSkillInfoList != null)
			{
				return m_Hook_GetRelatedSkillInfoList.Call(this, id)[0] as List<SkillInfo>;
			}
			if (m_Fix_GetRelatedSkillInfoList != null)
			{
				m_Fix_GetRelatedSkillInfoList.Call(this, id);
			}
			List<SkillInfo> list = new List<SkillInfo>();
			SkillCommonTable.Row row = SkillCommonTable.Find_skill_id(id);
			if (row != null)
			{
				CharacterBehaviour.ID[] relatedIds = StringExtension.Split<CharacterBehaviour.ID>(row.relatedCharBehavID, new char[] { '{', ',', '}' });
				uint[] relatedLevels = StringExtension.Split<uint>(row.relatedCharBehavLvl, new char[] { '{', ',', '}' });
				for (int i = 0; i < relatedIds.Length; i++)
				{
					SkillInfo skillInfo = new SkillInfo();
					skillInfo.id = (uint)relatedIds[i];
					uint level = 0u;
					if (relatedLevels.Length > i)
					{
						level = relatedLevels[i];
					}
					skillInfo.level = level;
					list.Add(skillInfo);
				}
			}
			return list;
		}

		/// <summary>
		/// Replaces the loadout: every common skill is equipped at level 1, related skills are not
		/// expanded as in Initialize, and the character's extra behaviours are cleared before the
		/// new ones are generated and initialized.
		/// </summary>
		public void ResetSkills(List<uint> equipCommonSkills, List<uint> feverStyles)
		{
			if (m_Hook_ResetSkills != null)
			{
				m_Hook_ResetSkills.Call(this, equipCommonSkills, feverStyles);
				return;
			}
			if (m_Fix_ResetSkills != null)
			{
				m_Fix_ResetSkills.Call(this, equipCommonSkills, feverStyles);
			}
			_equippedSkills.Clear();
			skillList.Clear();
			equippedFeverSytles.Clear();
			equippedFeverSytles.AddRange(feverStyles);
			UpdateEquippedFeverStyle(equippedFeverSytles);
			character.ClearAdditionalBehavs();
			foreach (uint equipCommonSkill in equipCommonSkills)
			{
				SkillInfo item = new SkillInfo
				{
					id = equipCommonSkill,
					level = 1u
				};
				_equippedSkills.Add(item);
				skillList.Add(new Skill(item.id, item.level));
				GenerateFBBehaviour((CharacterBehaviour.ID)(int)item.id, item.level);
			}
			GenerateFeverSkill();
			character.InitializeCharacterBehaviours(true);
		}

		/// <summary>
		/// Clearing the cache first is what makes GetEquippedFeverStyleRows rebuild, since it
		/// otherwise returns the cache whenever the counts match. Style id 0 is skipped when
		/// loading animations.
		/// </summary>
		public void UpdateEquippedFeverStyle(List<uint> list)
		{
			if (m_Hook_UpdateEquippedFeverStyle != null)
			{
				m_Hook_UpdateEquippedFeverStyle.Call(this, list);
				return;
			}
			if (m_Fix_UpdateEquippedFeverStyle != null)
			{
				m_Fix_UpdateEquippedFeverStyle.Call(this, list);
			}
			_equippedFeverSytles = list;
			equippedFeverStyleRows.Clear();
			GetEquippedFeverStyleRows();
			foreach (uint equippedFeverSytle in _equippedFeverSytles)
			{
				if (equippedFeverSytle > 0)
				{
					Character.LoadEquipAnims(character.GetAnimatorController(), character.table.bodyShape, (int)equippedFeverSytle, 0);
				}
			}
		}

		/// <summary>
		/// Rebuilds the cached rows only when their count differs from the style count; ids missing
		/// from the table are dropped. Example: styles [3,9] with no row for 9 leave one row, so
		/// the counts differ and every call rebuilds.
		/// </summary>
		public List<SkillFeverStyleTable.Row> GetEquippedFeverStyleRows()
		{
			if (m_Hook_GetEquippedFeverStyleRows != null)
			{
				return m_Hook_GetEquippedFeverStyleRows.Call(this)[0] as List<SkillFeverStyleTable.Row>;
			}
			if (m_Fix_GetEquippedFeverStyleRows != null)
			{
				m_Fix_GetEquippedFeverStyleRows.Call(this);
			}
			if (equippedFeverSytles.Count == 0)
			{
				equippedFeverStyleRows.Clear();
				return equippedFeverStyleRows;
			}
			if (equippedFeverSytles.Count == equippedFeverStyleRows.Count)
			{
				return equippedFeverStyleRows;
			}
			equippedFeverStyleRows.Clear();
			for (int i = 0; i < equippedFeverSytles.Count; i++)
			{
				SkillFeverStyleTable.Row row = SkillFeverStyleTable.Find_id((int)equippedFeverSytles[i]);
				if (row != null)
				{
					equippedFeverStyleRows.Add(row);
				}
			}
			return equippedFeverStyleRows;
		}

		/// <summary>
		/// Does nothing and returns 0 when the character's table has no fever entry. Otherwise the
		/// fever is initialized, its behaviour and all related behaviours are generated at level 1,
		/// ignoring table levels, and the fever id is returned.
		/// </summary>
		public int GenerateFeverSkill()
		{
			if (m_Hook_GenerateFeverSkill != null)
			{
				return Convert.ToInt32(m_Hook_GenerateFeverSkill.Call(this)[0]);
			}
			if (m_Fix_GenerateFeverSkill != null)
			{
				m_Fix_GenerateFeverSkill.Call(this);
			}
			if (character.table.fever != null)
			{
				fever.Initialize(character);
				fever.PrintFeverInfo();
				GenerateFBBehaviour(fever.id, 1u);
				List<SkillInfo> relatedSkillInfoList = GetRelatedSkillInfoList((int)fever.id);
				for (int i = 0; i < relatedSkillInfoList.Count; i++)
				{
					GenerateFBBehaviour(relatedSkillInfoList[i].id, 1u);
				}
				return (int)fever.id;
			}
			return 0;
		}

		/// <summary>
		/// Maps the class name without its namespace to the enum id case-insensitively and caches
		/// it; a class with no matching enum name makes Enum.Parse throw.
		/// </summary>
		public T GetFBBehaviour<T>() where T : CharacterBehaviour
		{
			Type key = typeof(T);
			CharacterBehaviour.ID value;
			if (!type2CharacterBehaviourID.TryGetValue(key, out value))
			{
				string typeName = key.ToString().Replace("FB.", string.Empty);
				value = (CharacterBehaviour.ID)Enum.Parse(typeof(CharacterBehaviour.ID), typeName, true);
				type2CharacterBehaviourID.Add(key, value);
			}
			return (T)Convert.ChangeType(GetFBBehaviour(value), typeof(T));
		}

		/// <summary>
		/// Checks run in order: behaviour present, not cooling down, not blocked by the current
		/// training or tutorial mode, not frozen, no shot during BallClear. The fever skill is
		/// additionally refused in AttackReady and needs a consumable gauge; everything else defers
		/// to the behaviour's own CanBehaviour.
		/// </summary>
		public bool CanFBBehaviour(CharacterBehaviour.ID id)
		{
			CharacterBehaviour fBBehaviour = GetFBBehaviour(id);
			if (fBBehaviour != null)
			{
				// Unlike Initialize this dereferences cooldownTime without a null check, so a
				// CooldownTime component must exist on the object.
				if (cooldownTime.IsWaitingCooldown(fBBehaviour.charBehavID))
				{
					return false;
				}
				if (GameModeHelper.isBasicTraining)
				{
					if (BasicTrainingManager.CheckConstrainedSkill(id, character))
					{
						return false;
					}
				}
				else if (GameModeHelper.isTutorial)
				{
					if (TutorialManager.CheckConstrainedSkill(id, character))
					{
						return false;
					}
				}
				else if (GameModeHelper.isTraining && TrainingManager.CheckConstrainedSkill(id, character))
				{
					return false;
				}
				if (character.isFreeze)
				{
					return false;
				}
				if (character.m_bIsFreeze)
				{
					return false;
				}
				if (CharacterBehaviourEx.IsShootAction(CharacterBehaviourEx.GetActionType(id)) && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
				{
					return false;
				}
				if (HasFeverSkill(id))
				{
					if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
					{
						return false;
					}
					if (fever.canConsume)
					{
						character.m_bReCalc = false;
						return fBBehaviour.CanBehaviour();
					}
					return false;
				}
				return fBBehaviour.CanBehaviour();
			}
			return false;
		}

		/// <summary>
		/// Always refuses during replay. isConfirmed skips CanFBBehaviour but not the presence and
		/// m_bIsFreeze checks. Switching to a different behaviour resets the last sent id to None
		/// before processing.
		/// </summary>
		public bool ProcessFBTransition(CharacterBehaviour.ID id, bool isConfirmed = false)
		{
			if (ReplayManager.isReplayingMode)
			{
				return false;
			}
			CharacterBehaviour fBBehaviour = GetFBBehaviour(id);
			if (fBBehaviour != null && !character.m_bIsFreeze && (CanFBBehaviour(id) || isConfirmed))
			{
				if (GameModeHelper.singlePlay)
				{
					character.CheckCancelation(id);
				}
				character.state.category = "new";
				if (id != character.state.behaviour)
				{
					character.SetLastSendBehaviourID(CharacterBehaviour.ID.None);
				}
				ProcessFBBehaviour(id);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Single play hands the packet straight to the CharacterManager; otherwise it is sent on
		/// the channel of the local user's charID, not this character's.
		/// </summary>
		public void SendPendingBehaviourPacket(CharacterBehaviour.ID id)
		{
			PendingActionPacket pendingActionPacket = new PendingActionPacket();
			pendingActionPacket.senderCharID = character.charID;
			pendingActionPacket.turn = character.state.turn;
			pendingActionPacket.behaviour = id;
			if (GameModeHelper.singlePlay)
			{
				Singleton<CharacterManager>.Instance.HandlePendingBehaviourPacket(character.charID, character.server, pendingActionPacket);
			}
			else
			{
				Messenger.Send(Message.Channel.CHARACTER_CLIENT(Character.user.charID), pendingActionPacket);
			}
		}

		/// <summary>
		/// Returns 0 when the behaviour is missing or currently not allowed.
		/// </summary>
		public float GetInvokePercent(CharacterBehaviour.ID id)
		{
			CharacterBehaviour fBBehaviour = GetFBBehaviour(id);
			if (fBBehaviour != null && CanFBBehaviour(id))
			{
				return fBBehaviour.GetInvokePercent();
			}
			return 0f;
		}

		/// <summary>
		/// Ignored until Initialize has finished; otherwise it records the behaviour, forwards the
		/// change to the ball effects and queues camera events.
		/// </summary>
		public void OnCharacterStateChanged(CharacterState state)
		{
			if (m_Hook_OnCharacterStateChanged != null)
			{
				m_Hook_OnCharacterStateChanged.Call(this, state);
				return;
			}
			if (m_Fix_OnCharacterStateChanged != null)
			{
				m_Fix_OnCharacterStateChanged.Call(this, state);
			}
			if (!isSettingDone)
			{
				return;
			}
			character.m_OldBehaviorID = state.behaviour;
			Singleton<Ball>.Instance.ballEffectController.OnCharacterStateChanged(character, state);
			StartCameraAnimEvent(state);
		}

		public CharacterBehaviour GenerateFBBehaviour(uint skillID, uint level = 1u)
		{
			// Enum.ToObject accepts any value, so an undefined id reaches the typed overload and
			// fails there.
			CharacterBehaviour.ID id = (CharacterBehaviour.ID)Enum.ToObject(typeof(CharacterBehaviour.ID), skillID);
			return GenerateFBBehaviour(id, level);
		}

		private CharacterBehaviour GenerateFBBehaviour(CharacterBehaviour.ID id, uint level = 1u)
		{
			// Returns null without change when the behaviour already exists or id is 0, so callers
			// cannot tell that case from a failure.
			if (!character.IsContainFBBehaviour(id) && id != 0)
			{
				try
				{
					// Animations load before the type is resolved, so they stay loaded even when
					// the lookup below fails.
					Character.LoadEquipAnims(character.GetAnimatorController(), character.table.bodyShape, (int)id, (int)level);
					// The class is found by the enum name case-insensitively; any exception from
					// loading, lookup or AddComponent is swallowed and yields null.
					Type type = Type.GetType("FB." + id, true, true);
					CharacterBehaviour characterBehaviour = (CharacterBehaviour)(object)character.fsm.AddComponent(type);
					characterBehaviour.level = level;
					character.AddBehaviourToCharacter(id, characterBehaviour);
					return characterBehaviour;
				}
				catch (Exception)
				{
					return null;
				}
			}
			return null;
		}

		public CharacterBehaviour GetFBBehaviour(CharacterBehaviour.ID id)
		{
			return character.GetFBBehaviour(id);
		}

		private IEnumerator StartDrivein_FX()
		{
			if (m_Hook_StartDrivein_FX != null)
			{
				m_Hook_StartDrivein_FX.Call(this);
				yield break;
			}
			if (m_Fix_StartDrivein_FX != null)
			{
				m_Fix_StartDrivein_FX.Call(this);
			}
			// Plays the drive-in effect 0.15 s after the coroutine starts.
			yield return Yielders.Get(0.15f);
			character.effect.Play("fx_drivein");
		}

		/// <summary>
		/// Regular skills play their start effect here, while the fever effect comes from
		/// ConsumeFever. In single play the gauge is consumed here except for the two listed ids;
		/// network play consumes it in ProcessFBStartActon instead.
		/// </summary>
		private void ProcessFBBehaviour(CharacterBehaviour.ID id)
		{
			CharacterBehaviour fBBehaviour = GetFBBehaviour(id);
			if (fBBehaviour != null)
			{
				if (character != null)
				{
					character.FlashEffect(0f);
				}
				if (!HasFeverSkill(id))
				{
					fBBehaviour.PlayStartFx(false);
				}
				if (GameModeHelper.singlePlay)
				{
					switch (id)
					{
					case CharacterBehaviour.ID.FeverInterceptCatch:
					case CharacterBehaviour.ID.BackstepJumpShot:
						break;
					default:
						ConsumeFever(fBBehaviour);
						break;
					}
				}
				fBBehaviour.ProcessBehaviour();
			}
		}

		public bool HasFeverSkill(CharacterBehaviour.ID id)
		{
			// Compares with the current fever id only, so it is false for every id while fever.id
			// is None.
			return id == fever.id && id != CharacterBehaviour.ID.None;
		}

		/// <summary>
		/// Checks the fever table, independent of which fever this character has.
		/// </summary>
		public bool IsFeverSkill(CharacterBehaviour.ID id)
		{
			FeverTable.Row row = FeverTable.Find_charBehavID((int)id);
			if (row == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nothing happens for a null behaviour or during AttackReady and GoalIn.
		/// </summary>
		public void ConsumeFever(CharacterBehaviour characterBehaviour)
		{
			if (m_Hook_ConsumeFever != null)
			{
				m_Hook_ConsumeFever.Call(this, characterBehaviour);
				return;
			}
			if (m_Fix_ConsumeFever != null)
			{
				m_Fix_ConsumeFever.Call(this, characterBehaviour);
			}
			if (characterBehaviour == null)
			{
				return;
			}
			GameBehaviour.ID behaviour = Singleton<GameManager>.Instance.state.behaviour;
			if (behaviour == GameBehaviour.ID.AttackReady || behaviour == GameBehaviour.ID.GoalIn)
			{
				return;
			}
			CharacterBehaviour.ID charBehavID = characterBehaviour.charBehavID;
			// For the fever skill the gauge is switched on and drained by a single coroutine; any
			// other behaviour switches fever off, which ends a running drain on its next loop
			// check.
			if (HasFeverSkill(charBehavID))
			{
				fever.isOn = true;
				characterBehaviour.PlayStartFx(true);
				if (!isCoroutineRunning)
				{
					StartCoroutine(_ConsumeFever());
				}
				else
				{
					StopCoroutine(_ConsumeFever());
				}
			}
			else
			{
				fever.isOn = false;
				StopCoroutine(_ConsumeFever());
			}
		}

		/// <summary>
		/// Keeps draining while fever.isOn holds, waiting between drains for the value
		/// fever.Consume returns; the flag is cleared only when the loop exits, not on the Hook
		/// path.
		/// </summary>
		private IEnumerator _ConsumeFever()
		{
			if (m_Hook__ConsumeFever != null)
			{
				m_Hook__ConsumeFever.Call(this);
				yield break;
			}
			if (m_Fix__ConsumeFever != null)
			{
				m_Fix__ConsumeFever.Call(this);
			}
			isCoroutineRunning = true;
			while (fever.isOn)
			{
				yield return Yielders.Get(fever.Consume());
			}
			isCoroutineRunning = false;
		}

		/// <summary>
		/// Starts the behaviour's action and plays the regular start effect; outside single play
		/// the fever is consumed here.
		/// </summary>
		public void ProcessFBStartActon(CharacterState characterState)
		{
			if (m_Hook_ProcessFBStartActon != null)
			{
				m_Hook_ProcessFBStartActon.Call(this, characterState);
				return;
			}
			if (m_Fix_ProcessFBStartActon != null)
			{
				m_Fix_ProcessFBStartActon.Call(this, characterState);
			}
			CharacterBehaviour fBBehaviour = GetFBBehaviour(characterState.behaviour);
			if (!(fBBehaviour == null))
			{
				fBBehaviour.StartAction();
				if (!HasFeverSkill(characterState.behaviour))
				{
					fBBehaviour.PlayStartFx(false);
				}
				if (!GameModeHelper.singlePlay)
				{
					ConsumeFever(fBBehaviour);
				}
			}
		}

		private void OnDisable()
		{
			if (m_Hook_OnDisable != null)
			{
				m_Hook_OnDisable.Call(this);
				return;
			}
			if (m_Fix_OnDisable != null)
			{
				m_Fix_OnDisable.Call(this);
			}
			// Only the stored recovery coroutine is stopped; the drain coroutine is not touched.
			if (recoveryCoroutine != null)
			{
				StopCoroutine(recoveryCoroutine);
			}
			recoveryCoroutine = null;
		}

		public void StartCameraAnimEvent(CharacterState state)
		{
			if (m_Hook_StartCameraAnimEvent != null)
			{
				m_Hook_StartCameraAnimEvent.Call(this, state);
				return;
			}
			if (m_Fix_StartCameraAnimEvent != null)
			{
				m_Fix_StartCameraAnimEvent.Call(this, state);
			}
			// Camera events are queued only outside highlight replay, when this character is the
			// camera's view target, the game is not in AttackReady, and the state names an
			// animation for this body shape.
			if (!ReplayManager.isHighlightMode && !(animEventHandler == null) && animEventHandler.IsCamViewTarget(character) && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady && !string.IsNullOrEmpty(state.charanim))
			{
				animEventHandler.PendingCameraEvents(CharacterAnimation.Find(character.table.bodyShape, state.charanim));
			}
		}

		public void StopAllCameraAnimEvents()
		{
			if (m_Hook_StopAllCameraAnimEvents != null)
			{
				m_Hook_StopAllCameraAnimEvents.Call(this);
				return;
			}
			if (m_Fix_StopAllCameraAnimEvents != null)
			{
				m_Fix_StopAllCameraAnimEvents.Call(this);
			}
			if (animEventHandler != null)
			{
				animEventHandler.StopAllPendingCameraEvents();
			}
		}
	}
}
