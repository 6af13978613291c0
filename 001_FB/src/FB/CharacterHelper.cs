/*
 * Gathers the stat bonuses of one character into up to four MentorBase components added to its
 * GameObject: the main mentor, skill upgrades, runes and a team trophy. Initialize, after copying
 * lobby data into the CharacterInfo in single play, passes it to SetHelperData. SetHelperData
 * clears every helper and rebuilds each through the Create methods. Gameplay code reads the
 * combined bonus with GetApplyBehavValue. A ball entering the shoot state can play the mentor
 * effect when the shooter's mentor holds a matching bonus. The Test methods rebuild single helpers
 * from the serialized testHelpersData, and most methods carry the Lua hook and fix guard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
	public class CharacterHelper : MonoBehaviour
	{
		/// <summary>
		/// Each helper is added with AddComponent the first time it is needed and then kept;
		/// ClearHelpers empties it with Clear rather than removing it, so later Create calls refill
		/// the same component.
		/// </summary>
		private MentorBase mentor;
		private MentorBase skillup;
		private MentorBase rune;
		private MentorBase teamTrophy;
		private Character character;

		/// <summary>
		/// Exposes only the main mentor; the skill-up, rune and team-trophy helpers stay private.
		/// </summary>
		public MentorBase currentMento {
			get { return mentor;}
		}

		static LuaInterface.LuaFunction m_Fix_Awake = null;
        static LuaInterface.LuaFunction m_Hook_Awake = null;

        void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(new object[] { this });
            }
            // Cached for the helpers' SetData calls and the effect code; while it is null,
            // GetApplyBehavValue returns its input unchanged.
            character = GetComponent<Character>();
        }

        static LuaInterface.LuaFunction m_Hook_ClearHelpers = null;
        static LuaInterface.LuaFunction m_Fix_ClearHelpers = null;

        public void ClearHelpers()
        {
            if (m_Hook_ClearHelpers != null)
            {
                m_Hook_ClearHelpers.Call(new object[] { this });
                return;
            }
            if (m_Fix_ClearHelpers != null)
            {
                m_Fix_ClearHelpers.Call(new object[] { this });
            }
            // Each helper is cleared only if it exists, so calling this before any Create method
            // does nothing.
            if (mentor != null)
                mentor.Clear();
            if (skillup != null)
                skillup.Clear();
            if (rune != null)
                rune.Clear();
            if (teamTrophy != null)
                teamTrophy.Clear();
        }

        static LuaInterface.LuaFunction m_Hook_Initialize = null;
        static LuaInterface.LuaFunction m_Fix_Initialize = null;

        public bool Initialize(CharacterInfo charInfo)
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this, charInfo })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this, charInfo });
            }
            // In single play, the lobby record with the same nickName overwrites the mentor,
            // skills, runes and trophy on the caller's charInfo; if none matches, charInfo is used
            // as passed.
            if (GameModeHelper.singlePlay)
            {
                FBLobby2Game.CharacterInfo lobbyInfo = FBLobby2Game.Instance.characters.Find(x => x.nickName == charInfo.nickName);
                if (lobbyInfo != null)
                {
                    charInfo.mentoid = lobbyInfo.mentoid;

                    // The lists are cleared before refilling so they mirror the lobby record
                    // instead of adding to their previous entries.
                    charInfo.skillinfos.Clear();
                    foreach (FBLobby2Game.SkillDetailInfo skillDetail in lobbyInfo.skillinfos)
                    {
                        SkillInfo skillInfo = new SkillInfo();
                        skillInfo.id = skillDetail.id;
                        skillInfo.level = skillDetail.level;
                        charInfo.skillinfos.Add(skillInfo);
                    }

                    charInfo.runeinfos.Clear();
                    foreach (FBLobby2Game.RuneDetailInfo runeDetail in lobbyInfo.runes)
                    {
                        runeInfo info = new runeInfo();
                        info.effect_id = runeDetail.id;
                        info.value = runeDetail.value;
                        charInfo.runeinfos.Add(info);
                    }

                    charInfo.team_trophy = lobbyInfo.team_trophy;
                }
            }
            // Returns true whether or not any helper could be built; failures inside the Create
            // methods are not reported here.
            SetHelperData((int)charInfo.mentoid, charInfo.skillinfos, charInfo.runeinfos, charInfo.team_trophy);
            return true;
        }

        static LuaInterface.LuaFunction m_Hook_SetHelperData = null;
        static LuaInterface.LuaFunction m_Fix_SetHelperData = null;

        /// <summary>
        /// Without a trophy argument 0 is passed, and CreateTeamTrophy then looks up effect id
        /// 400000.
        /// </summary>
        public void SetHelperData(int mainMentorID, List<SkillInfo> skillinfos, List<runeInfo> runeinfos)
        {
            SetHelperData(mainMentorID, skillinfos, runeinfos, 0u);
        }

        public void SetHelperData(int mainMentorID, List<SkillInfo> skillinfos, List<runeInfo> runeinfos, uint teamTrophy)
        {
            if (m_Hook_SetHelperData != null)
            {
                // The hook and fix receive mainMentorID, skillinfos and runeinfos but not
                // teamTrophy.
                m_Hook_SetHelperData.Call(new object[] { this, mainMentorID, skillinfos, runeinfos });
                return;
            }
            if (m_Fix_SetHelperData != null)
            {
                m_Fix_SetHelperData.Call(new object[] { this, mainMentorID, skillinfos, runeinfos });
            }
            // Clearing first drops the previous data before the helpers are refilled;
            // CreateMentors is given no sub-mentor list here.
            ClearHelpers();
            CreateMentors(mainMentorID, null);
            foreach (SkillInfo skillInfo in skillinfos)
            {
                CreateSkillUp((int)skillInfo.id, (int)skillInfo.level);
            }
            foreach (runeInfo info in runeinfos)
            {
                CreateRune((int)info.effect_id, info.value, 0, 0);
            }
            CreateTeamTrophy(teamTrophy);
        }

        /// <summary>
        /// Adds the sums from every existing helper to inValue: with inValue 10, mentor 2 and rune
        /// 1.5 the result is 13.5. In replay mode, or while character is null, inValue comes back
        /// unchanged. This method has no Lua guard.
        /// </summary>
        public float GetApplyBehavValue(MentorBehaviour.ID behavID, float inValue = 0f)
        {
            if (ReplayManager.isReplayingMode || character == null)
                return inValue;

            float mentorValue = 0f;
            float skillupValue = 0f;
            float runeValue = 0f;
            float teamTrophyValue = 0f;
            if (mentor != null)
                mentorValue = mentor.GetValueSum(behavID, 0f, false);
            if (skillup != null)
                skillupValue = skillup.GetValueSum(behavID, 0f, false);
            if (rune != null)
                runeValue = rune.GetValueSum(behavID, 0f, false);
            if (teamTrophy != null)
                teamTrophyValue = teamTrophy.GetValueSum(behavID, 0f, false);

            return inValue + mentorValue + skillupValue + runeValue + teamTrophyValue;
        }

        /// <summary>
        /// Only the main mentor is refreshed; replay mode skips it.
        /// </summary>
        public void RefreshMentorBehavs(bool forceReset = false)
        {
            if (ReplayManager.isReplayingMode)
                return;
            if (mentor != null)
                mentor.RefreshBehavs(forceReset);
        }

        static LuaInterface.LuaFunction m_Hook_SetMentorEnabled = null;
        static LuaInterface.LuaFunction m_Fix_SetMentorEnabled = null;

        public void SetMentorEnabled(bool bEnable)
        {
            if (m_Hook_SetMentorEnabled != null)
            {
                m_Hook_SetMentorEnabled.Call(new object[] { this, bEnable });
                return;
            }
            if (m_Fix_SetMentorEnabled != null)
            {
                m_Fix_SetMentorEnabled.Call(new object[] { this, bEnable });
            }
            // The replay check comes after the Lua guard, so a hook or fix still runs during
            // replay.
            if (ReplayManager.isReplayingMode)
                return;
            if (mentor != null)
                mentor.SetForceEnabled(bEnable);
        }

        static LuaInterface.LuaFunction m_Hook_CreateMentors = null;
        static LuaInterface.LuaFunction m_Fix_CreateMentors = null;

        public bool CreateMentors(int mainMentorID, List<int> subMentorIDs)
        {
            if (m_Hook_CreateMentors != null)
            {
                return Convert.ToBoolean(m_Hook_CreateMentors.Call(new object[] { this, mainMentorID, subMentorIDs })[0]);
            }
            if (m_Fix_CreateMentors != null)
            {
                m_Fix_CreateMentors.Call(new object[] { this, mainMentorID, subMentorIDs });
            }
            // Fails for id 0 or an id with no MentorTable row, leaving any existing mentor as it
            // was. A found id reuses the existing component without clearing it, which is why
            // SetHelperData and TestCreateMentors clear it first.
            if (mainMentorID == 0)
                return false;

            MentorTable.Row row = MentorTable.Find_rune_id(mainMentorID);
            if (row == null)
                return false;

            if (mentor == null)
                mentor = gameObject.AddComponent<MentorBase>();

            mentor.logPrefix = "!Helper Mentor";
            mentor.SetData(mainMentorID, character);
            mentor.AddBehavs();
            // Sub-mentors are only added in single play.
            if (GameModeHelper.singlePlay)
                mentor.AddSubMentors(subMentorIDs);
            return true;
        }

        static LuaInterface.LuaFunction m_Hook_CreateSkillUp = null;
        static LuaInterface.LuaFunction m_Fix_CreateSkillUp = null;

        public bool CreateSkillUp(int id, int level)
        {
            if (m_Hook_CreateSkillUp != null)
            {
                return Convert.ToBoolean(m_Hook_CreateSkillUp.Call(new object[] { this, id, level })[0]);
            }
            if (m_Fix_CreateSkillUp != null)
            {
                m_Fix_CreateSkillUp.Call(new object[] { this, id, level });
            }
            SkillCommonTable.Row skillRow = SkillCommonTable.Find_skill_id(id);
            if (skillRow == null)
                return false;

            // Levels 1 to 5 pick the matching effect group column; any other level keeps column
            // 01, so level 3 uses effect_group_id_03 and level 0 or 7 uses effect_group_id_01.
            int effectGroupId = skillRow.effect_group_id_01;
            switch (level)
            {
            case 1:
                effectGroupId = skillRow.effect_group_id_01;
                break;
            case 2:
                effectGroupId = skillRow.effect_group_id_02;
                break;
            case 3:
                effectGroupId = skillRow.effect_group_id_03;
                break;
            case 4:
                effectGroupId = skillRow.effect_group_id_04;
                break;
            case 5:
                effectGroupId = skillRow.effect_group_id_05;
                break;
            }
            // A zero group id, or a group with no AdditiveEffectCommonTable row, returns false
            // before any component is created.
            if (effectGroupId == 0)
                return false;

            AdditiveEffectCommonTable.Row effectRow = AdditiveEffectCommonTable.Find_effect_id(effectGroupId);
            if (effectRow == null)
                return false;

            if (skillup == null)
            {
                skillup = gameObject.AddComponent<MentorBase>();
                skillup.logPrefix = "!Helper SkillUp";
                // Skill-up, rune and trophy helpers are set up with id 0 and get their effects
                // afterwards through AddBehavs or AddBehav.
                skillup.SetData(0, character);
            }
            skillup.AddBehavs(effectGroupId, true);
            return true;
        }

        static LuaInterface.LuaFunction m_Hook_CreateRune = null;
        static LuaInterface.LuaFunction m_Fix_CreateRune = null;

        public bool CreateRune(int id, float value, int percent, int duration)
        {
            if (m_Hook_CreateRune != null)
            {
                return Convert.ToBoolean(m_Hook_CreateRune.Call(new object[] { this, id, value, percent, duration })[0]);
            }
            if (m_Fix_CreateRune != null)
            {
                m_Fix_CreateRune.Call(new object[] { this, id, value, percent, duration });
            }
            // Rejects non-positive ids and ids that MentorBehaviour.IsStatID accepts; the effect
            // id is used directly as a MentorBehaviour.ID.
            if (id <= 0)
                return false;
            if (MentorBehaviour.IsStatID((MentorBehaviour.ID)id))
                return false;

            if (rune == null)
            {
                rune = gameObject.AddComponent<MentorBase>();
                rune.logPrefix = "!Helper Rune";
                rune.SetData(0, character);
            }
            rune.AddBehav((MentorBehaviour.ID)id, value, percent, duration, true);
            return true;
        }

        /// <summary>
        /// Private and without a Lua guard. Ids below 400000 are moved into that range, so 12
        /// becomes 400012 and 0 becomes 400000, while 400012 is used as is; no component is created
        /// when the lookup finds no row.
        /// </summary>
        bool CreateTeamTrophy(uint id)
        {
            bool created = false;
            if (id < 400000u)
                id += 400000u;

            AdditiveEffectCommonTable.Row effectRow = AdditiveEffectCommonTable.Find_effect_id((int)id);
            if (effectRow != null)
            {
                if (teamTrophy == null)
                {
                    teamTrophy = gameObject.AddComponent<MentorBase>();
                    teamTrophy.logPrefix = "!Helper Team trophy";
                    teamTrophy.SetData(0, character);
                }
                teamTrophy.AddBehavs((int)id, true);
                created = true;
            }
            return created;
        }

        static LuaInterface.LuaFunction m_Hook_OnBallStateChanged = null;
        static LuaInterface.LuaFunction m_Fix_OnBallStateChanged = null;

        public void OnBallStateChanged(BallState state)
        {
            if (m_Hook_OnBallStateChanged != null)
            {
                m_Hook_OnBallStateChanged.Call(new object[] { this, state });
                return;
            }
            if (m_Fix_OnBallStateChanged != null)
            {
                m_Fix_OnBallStateChanged.Call(new object[] { this, state });
            }
            // Only the shoot state triggers the mentor effect; other ball states do nothing here.
            if (state.behaviour == BallBehaviour.ID.SHOOT)
                PlayMentorFX();
        }

        static LuaInterface.LuaFunction m_Hook_OnCharStateChanged = null;
        static LuaInterface.LuaFunction m_Fix_OnCharStateChanged = null;

        /// <summary>
        /// Beyond the Lua guard this handler has no body.
        /// </summary>
        public void OnCharStateChanged(CharacterState state)
        {
            if (m_Hook_OnCharStateChanged != null)
            {
                m_Hook_OnCharStateChanged.Call(new object[] { this, state });
                return;
            }
            if (m_Fix_OnCharStateChanged != null)
            {
                m_Fix_OnCharStateChanged.Call(new object[] { this, state });
            }
        }

        static LuaInterface.LuaFunction m_Hook_PlayMentorFxCoroutine = null;
        static LuaInterface.LuaFunction m_Fix_PlayMentorFxCoroutine = null;

        IEnumerator PlayMentorFxCoroutine()
        {
            if (m_Hook_PlayMentorFxCoroutine != null)
            {
                m_Hook_PlayMentorFxCoroutine.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_PlayMentorFxCoroutine != null)
            {
                m_Fix_PlayMentorFxCoroutine.Call(new object[] { this });
            }
            // Plays the mentor sound, the impact-wave effect and the active material for 0.5
            // seconds, then stops the effect and removes the material; overlapping calls each run
            // their own timer.
            Singleton<SoundManager>.Instance.Play("mentor", character);
            character.effect.Play("fx_impact_wave");
            Singleton<CharacterManager>.Instance.UpdateMaterial(character, Singleton<CharacterManager>.Instance.mentorActiveMat, true);
            yield return new WaitForSeconds(0.5f);
            character.effect.Stop("fx_impact_wave");
            Singleton<CharacterManager>.Instance.UpdateMaterial(character, Singleton<CharacterManager>.Instance.mentorActiveMat, false);
        }

        static LuaInterface.LuaFunction m_Hook_PlayMentorFX = null;
        static LuaInterface.LuaFunction m_Fix_PlayMentorFX = null;

        public void PlayMentorFX()
        {
            if (m_Hook_PlayMentorFX != null)
            {
                m_Hook_PlayMentorFX.Call(new object[] { this });
                return;
            }
            if (m_Fix_PlayMentorFX != null)
            {
                m_Fix_PlayMentorFX.Call(new object[] { this });
            }
            // No effect unless a mentor exists and is active, and the ball's current charID
            // belongs to this character.
            if (mentor == null || !mentor.IsActive())
                return;

            BallState ballState = Singleton<Ball>.Instance.state;
            if (ballState.charID != character.charID)
                return;

            CharacterBehaviour.ID behaviour = ballState.charBehaviour;
            // Dunks and layups read the dunk-and-layup bonuses; any other action type checks
            // three-pointer first, then the stage's near zone, then falls back to the middle-shot
            // bonuses.
            CharacterState.ActionType actionType = CharacterBehaviourEx.GetActionType(behaviour);
            float probability = 0f;
            float absolute = 0f;
            switch (actionType)
            {
            case CharacterState.ActionType.Dunk:
            case CharacterState.ActionType.Layup:
                probability = mentor.GetValueSum(MentorBehaviour.ID.DunknLayupPrb, 0f, false);
                absolute = mentor.GetValueSum(MentorBehaviour.ID.DunknLayupAbs, 0f, false);
                break;
            default:
                if (ballState.threePoint)
                {
                    probability = mentor.GetValueSum(MentorBehaviour.ID.ThreepointShotPrb, 0f, false);
                    absolute = mentor.GetValueSum(MentorBehaviour.ID.ThreepointShotAbs, 0f, false);
                }
                else if (Singleton<Stage>.Instance.IsInsideNearZone(character.position))
                {
                    probability = mentor.GetValueSum(MentorBehaviour.ID.NearShotPrb, 0f, false);
                    absolute = mentor.GetValueSum(MentorBehaviour.ID.NearShotAbs, 0f, false);
                }
                else
                {
                    probability = mentor.GetValueSum(MentorBehaviour.ID.MiddleShotPrb, 0f, false);
                    absolute = mentor.GetValueSum(MentorBehaviour.ID.MiddleShotAbs, 0f, false);
                }
                break;
            }
            // Either a positive probability or a positive absolute bonus is enough to play the
            // effect.
            if (probability > 0f || absolute > 0f)
                StartCoroutine(PlayMentorFxCoroutine());
        }

		/// <summary>
		/// Serialized test input read by the three Test methods below.
		/// </summary>
		[SerializeField] public CharacterHelperTestData testHelpersData;
		static LuaInterface.LuaFunction m_Hook_TestCreateMentors = null;
		static LuaInterface.LuaFunction m_Fix_TestCreateMentors = null;

		public void TestCreateMentors()
		{
			if (m_Hook_TestCreateMentors != null)
			{
				m_Hook_TestCreateMentors.Call(new object[] { this });
				return;
			}
			if (m_Fix_TestCreateMentors != null)
			{
				m_Fix_TestCreateMentors.Call(new object[] { this });
			}
			// Runs only when main_mentor is positive; the mentor is cleared first so CreateMentors
			// replaces it, and unlike SetHelperData the sub-mentor list is passed.
			if (testHelpersData.main_mentor > 0)
			{
				if (mentor != null)
					mentor.Clear();
				CreateMentors(testHelpersData.main_mentor, testHelpersData.sub_mentor_list);
			}
		}

		static LuaInterface.LuaFunction m_Hook_TestCreateSkillup = null;
		static LuaInterface.LuaFunction m_Fix_TestCreateSkillup = null;

		public void TestCreateSkillup()
		{
			if (m_Hook_TestCreateSkillup != null)
			{
				m_Hook_TestCreateSkillup.Call(new object[] { this });
				return;
			}
			if (m_Fix_TestCreateSkillup != null)
			{
				m_Fix_TestCreateSkillup.Call(new object[] { this });
			}
			// Runs only when the list is non-empty and clears skill-ups first. For each entry with
			// a matching behaviour, the behaviour's level is set and its animation inventory reset
			// only when the level differs. Entries whose skill id has no behaviour are skipped
			// entirely, including CreateSkillUp.
			if (testHelpersData.skillup_list.Count > 0)
			{
				if (skillup != null)
					skillup.Clear();
				foreach (CharacterHelperTestData.test_skillup testSkillup in testHelpersData.skillup_list)
				{
					CharacterBehaviour behaviour = character.skill.GetFBBehaviour((CharacterBehaviour.ID)testSkillup.skill_id);
					if (behaviour == null)
						continue;
					if ((int)behaviour.level != testSkillup.level)
					{
						behaviour.level = (uint)testSkillup.level;
						behaviour.ResetSetAnimationInventory();
					}
					CreateSkillUp(testSkillup.skill_id, testSkillup.level);
				}
			}
		}

		static LuaInterface.LuaFunction m_Hook_TestCreateRune = null;
		static LuaInterface.LuaFunction m_Fix_TestCreateRune = null;

		public void TestCreateRune()
		{
			if (m_Hook_TestCreateRune != null)
			{
				m_Hook_TestCreateRune.Call(new object[] { this });
				return;
			}
			if (m_Fix_TestCreateRune != null)
			{
				m_Fix_TestCreateRune.Call(new object[] { this });
			}
			// Clears runes first when the list is non-empty, then adds each with zero percent and
			// duration, as SetHelperData does.
			if (testHelpersData.rune_list.Count > 0)
			{
				if (rune != null)
					rune.Clear();
				foreach (CharacterHelperTestData.test_runes testRune in testHelpersData.rune_list)
				{
					CreateRune(testRune.effect_id, testRune.value, 0, 0);
				}
			}
		}
	} // class CharacterHelper
} // namespace FB
