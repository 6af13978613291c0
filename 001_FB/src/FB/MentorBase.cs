/*
 * Runs one mentor as a component: it loads the mentor's table row, attaches one MentorBehaviour
 * component for each effect in the row's effect group, and can add sub-mentors as more MentorBase
 * components on the same GameObject. SetData must come first, since the behaviour, sub-mentor and
 * condition steps read the id, table and character it sets. RefreshBehavs checks the row's three
 * conditions against score, time and extra-time state, and Reset switches the behaviours and the
 * mentor UI on or off. GetValueSum folds the enabled behaviours of this mentor and its sub-mentors
 * into one bonus for a requested behaviour ID.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
    public class MentorBase : MonoBehaviour
    { 
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private Character character;

        /// <summary>
        /// Row found by id; RefreshBehavs does nothing while it is null.
        /// </summary>
        private MentorTable.Row table;
        /// <summary>
        /// Behaviours keyed by behaviour ID; several components can share one key, and all of them
        /// apply in GetValueSum.
        /// </summary>
        private Dictionary<int, List<MentorBehaviour>> behavs = new Dictionary<int, List<MentorBehaviour>>();
        /// <summary>
        /// Extra MentorBase components on the same GameObject; refresh, force and clear calls pass
        /// through to them.
        /// </summary>
        private List<MentorBase> subMentors = new List<MentorBase>();

        /// <summary>
        /// Last combined condition result; RefreshBehavs compares against it to detect a change.
        /// </summary>
        private bool bLastConditionEnabled = false;

        /// <summary>
        /// Sub-mentors get their own prefix from AddSubMentors.
        /// </summary>
        public string logPrefix = "!Helper Mentor";        

        /// <summary>
        /// An assigned m_Hook_ function runs instead of the C# body, while an m_Fix_ function runs
        /// first and the body follows; m_Hook_ObserverModeReset replaces only the observer score
        /// popup call in Reset.
        /// </summary>
        private static LuaFunction m_Hook_Clear = null;
        private static LuaFunction m_Fix_Clear;
        private static LuaFunction m_Hook_SetData;
        private static LuaFunction m_Fix_SetData;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_SetForceEnabled;
        private static LuaFunction m_Fix_SetForceEnabled;
        private static LuaFunction m_Hook_ObserverModeReset;
        private static LuaFunction m_Hook_Reset;
        private static LuaFunction m_Fix_Reset;
        private static LuaFunction m_Hook_AddSubMentors;
        private static LuaFunction m_Fix_AddSubMentors;
        private static LuaFunction m_Hook_AddBehavs;
        private static LuaFunction m_Fix_AddBehavs;

        /// <summary>
        /// Reports the last combined condition result, including one set by SetForceEnabled.
        /// </summary>
        public bool IsActive()
        {
            return bLastConditionEnabled;
        }

        public void Clear()
        {
            if (m_Hook_Clear != null)
            {
                m_Hook_Clear.Call(new object[] { this });
                return;
            }

            if (m_Fix_Clear != null)
                m_Fix_Clear.Call(new object[] { this });

            // Only the lookup is emptied; MentorBehaviour components stay attached. Sub-mentors
            // stay in the list. RefreshBehavs does nothing until a table is loaded again. An active
            // mentor is switched off first, so the next refresh starts from off and enables the
            // new behaviours when the conditions hold.
            if (bLastConditionEnabled)
                Reset(false, true);
            behavs.Clear();
            table = null;
            bLastConditionEnabled = false;
            // Each sub-mentor clears its own lookup and table the same way.
            foreach (var subMentor in subMentors)
            {
                subMentor.Clear();
            }
        }

        /// <summary>
        /// Stores the id and character, and loads the table row unless one is already loaded.
        /// </summary>
        public void SetData(int _mentorId, Character _character)
        {
            if (m_Hook_SetData != null)
            {
                m_Hook_SetData.Call(new object[] { this, _mentorId, _character });
                return;
            }

            if (m_Fix_SetData != null)
                m_Fix_SetData.Call(new object[] { this, _mentorId, _character });

            id = _mentorId;
            character = _character;

            // A loaded table is kept even when the id changes; after Clear the next SetData looks
            // up the new id.
            if (table == null)
            {
                table = MentorTable.Find_rune_id(id);
            }
        }

        /// <summary>
        /// Tests one condition code from the table row against the current match; value is the
        /// code's threshold.
        /// </summary>
        private bool CanBehaviour(int condition, int value)
        {
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this, condition, value })[0]);

            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(new object[] { this, condition, value });

            // Both scores are read up front for the score-based codes.
            int iTeamScore = Singleton<GameManager>.Instance.state.scores[character.team];
            int iOppTeamScore = Singleton<GameManager>.Instance.state.scores[character.opponentTeam];
            bool canBehaviour = false;
            
            switch (condition)
            {
                case 0: // 0: 조건 없음, 
                    canBehaviour = true;
                    break;
                case 1:
                    // Remaining match time must be at least value, with value capped at 180, so a
                    // value of 300 acts as 180.
                    canBehaviour = (GameTime.matchRemain >= Mathf.Min(value, 180));
                    break;
                case 2:
                    // Remaining time must be at most value, with the same cap.
                    canBehaviour = (GameTime.matchRemain <= Mathf.Min(value, 180));
                    break;
                case 3: // 3: Extra Time이 아닌 경우에
                    canBehaviour = !Singleton<GameManager>.Instance.isExtraGame;
                    break;
                case 4: // 4: Extra Time인 경우에
                    canBehaviour = Singleton<GameManager>.Instance.isExtraGame;
                    break;
                case 5:
                    // The team must lead by at least value, with negative values treated as 0: 50
                    // to 45 with value 3 gives 5 >= 3, true.
                    canBehaviour = (iTeamScore - iOppTeamScore) >= System.Math.Max(0, value);
                    break;
                case 6:
                    // The opponent must lead by at least value, floored at 0 the same way.
                    canBehaviour = (iOppTeamScore - iTeamScore) >= System.Math.Max(0, value);
                    break;
                case 7: // 7: 동점일 때,
                    canBehaviour = iTeamScore == iOppTeamScore;
                    break;
                case 8: // 8: 이기고 있을 때,
                    // A tie also passes this test, and it passes code 9 as well.
                    canBehaviour = iTeamScore >= iOppTeamScore;
                    break;
                case 9: // 9: 지고 있을 때,
                    canBehaviour = iTeamScore <= iOppTeamScore;
                    break;
                // An unknown code fails, which makes the whole row's condition false.
                default:
                    canBehaviour = false;
                    return false;
            }
            return canBehaviour;
        }

        /// <summary>
        /// Returns inValue plus the combined bonus when the chance roll succeeds, and inValue alone
        /// when it fails; without a character inValue comes back unchanged.
        /// </summary>
        public float GetValueSum(MentorBehaviour.ID behavID, float inValue = 0f, bool logEnable = false)
        {
            if (character == null)
            {
                return inValue;
            }
            float val = 0f;
            // -1 marks that no enabled behaviour has supplied a percent yet.
            int percent = -1;
            val = GetValueSumInternal(behavID, val, ref percent);
            // A percent of 0 means the bonus always applies. With inValue 10, a bonus of 5 and
            // percent 30, the result is 15 when RandomEx.Percent(30) succeeds and 10 otherwise.
            bool bResult = percent == 0 ? true : RandomEx.Percent(percent);            
            val = bResult ? inValue + val : inValue;

            return val;
        }

        /// <summary>
        /// Passes the value through ApplyValue of every enabled behaviour with this ID, first this
        /// mentor's, then each sub-mentor's in order.
        /// </summary>
        private float GetValueSumInternal(MentorBehaviour.ID behavID, float inValue, ref int outPercent)
        {
            float fValue = inValue;
            int key = (int)behavID;
            if (behavs.ContainsKey(key))
            {
                var behavList = behavs[key];
                for (int i = 0; i < behavList.Count; i++)
                {
                    if (behavList[i].enabled == false)
                        continue;

                    // The first enabled behaviour found sets the percent for the whole sum; later
                    // ones do not change it.
                    if(outPercent < 0)
                    {
                        outPercent = behavList[i].percent;
                    }
                    fValue = behavList[i].ApplyValue(fValue);                    
                }
            }

            for (int i = 0; i < subMentors.Count; i++)
            {                
                fValue = subMentors[i].GetValueSumInternal(behavID, fValue, ref outPercent);
            }

            return fValue;
        }

        /// <summary>
        /// Sets the mentor and its sub-mentors on or off regardless of conditions, with forceReset
        /// so timed behaviours are switched too.
        /// </summary>
        public void SetForceEnabled(bool bEnable)
        {
            if (m_Hook_SetForceEnabled != null)
            {
                m_Hook_SetForceEnabled.Call(new object[] { this, bEnable });
                return;
            }

            if (m_Fix_SetForceEnabled != null)
                m_Fix_SetForceEnabled.Call(new object[] { this, bEnable });

            Reset(bEnable, true);
            // Recording the state means the next RefreshBehavs resets again only if the conditions
            // give a different result.
            bLastConditionEnabled = bEnable;

            foreach (var subMentor in subMentors)
            {
                subMentor.SetForceEnabled(bEnable);
            }            
        }

        /// <summary>
        /// Re-checks the row's conditions and calls Reset only when the result changes or
        /// forceReset is set, then refreshes each sub-mentor against its own row.
        /// </summary>
        public void RefreshBehavs(bool forceReset = false)
        {
            if (table == null)
                return;

            bool c1Result = CanBehaviour(table.condition_1, table.c_value_1);
            bool c2Result = CanBehaviour(table.condition_2, table.c_value_2);
            bool c3Result = CanBehaviour(table.condition_3, table.c_value_3);

            // All three conditions must pass; code 0 always passes, so unused slots do not block.
            bool bEnable = c1Result && c2Result && c3Result;

            if (forceReset || bEnable != bLastConditionEnabled)
            {
                Reset(bEnable, forceReset);
            }

            bLastConditionEnabled = bEnable;

            foreach (var subMentor in subMentors)
            {
                subMentor.RefreshBehavs(forceReset);
            }
        }

        /// <summary>
        /// Shows or hides the mentor indicators in the user UI, nametag and score popups, then
        /// enables or disables the behaviours.
        /// </summary>
        public void Reset(bool bEnable, bool forceReset = false)
        {
            if (m_Hook_Reset != null)
            {
                m_Hook_Reset.Call(new object[] { this, bEnable, forceReset });
                return;
            }

            if (m_Fix_Reset != null)
                m_Fix_Reset.Call(new object[] { this, bEnable, forceReset });

            // The activation panel belongs to the user's own character only.
            if (character == Character.user)
                Singleton<GameManager>.Instance.ui.plays.mentorActivation.SetActive(bEnable);

            character.ui.nametag.mentor.SetActive(bEnable);            
            Singleton<GameManager>.Instance.ui.commons.bulletinBoard.popUpScore.SetActivateMentor(character, bEnable);

            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                if (m_Hook_ObserverModeReset != null)
                    m_Hook_ObserverModeReset.Call(new object[] { this, bEnable, forceReset });
                else
                    Singleton<GameManager>.Instance.ui.observer.popupScore.SetActivateMentor(character, bEnable);
            }
            
            // When disabling without forceReset, behaviours with a positive duration are left as
            // they are; a forced reset reaches all of them.
            foreach (var pair in behavs)
            {
                int key = pair.Key;
                foreach (var behav in behavs[key])
                {
                    // if forceReset is true, duration is forced zero for reset
                    if (forceReset != true && bEnable == false && behav.duration > 0)
                        continue;

                    behav.SetEnable(bEnable);
                }
            }            
        }
        
        /// <summary>
        /// Adds a sub-mentor for each ID found in the mentor table, skipping IDs with no row, and
        /// gives it this mentor's character and behaviours.
        /// </summary>
        public void AddSubMentors(List<int> subMentorIDs)
        {
            if (m_Hook_AddSubMentors != null)
            {
                m_Hook_AddSubMentors.Call(new object[] { this, subMentorIDs });
                return;
            }

            if (m_Fix_AddSubMentors != null)
                m_Fix_AddSubMentors.Call(new object[] { this, subMentorIDs });

            if (subMentorIDs == null)
                return;

            foreach (var subId in subMentorIDs)
            {
                MentorTable.Row subRow = MentorTable.Find_rune_id(subId);
                if (subRow == null)
                    continue;

                // Each sub-mentor is another component on this GameObject, not a separate object.
                MentorBase subMentor = base.gameObject.AddComponent<MentorBase>();
                subMentor.logPrefix = "!Helper Mentor(Sub)";
                subMentor.SetData(subId, character);
                subMentor.AddBehavs();
                subMentors.Add(subMentor);
            }
        }

        /// <summary>
        /// Loads the table if needed and attaches the behaviours of its effect group.
        /// </summary>
        public void AddBehavs()
        {
            if (m_Hook_AddBehavs != null)
            {
                m_Hook_AddBehavs.Call(new object[] { this });
                return;
            }

            if (m_Fix_AddBehavs != null)
                m_Fix_AddBehavs.Call(new object[] { this });

            if (table == null)
            {
                table = MentorTable.Find_rune_id(id);                    
            }

            if (table != null)
            {
                AddBehavs(table.effect_group_id);
            }
        }

        /// <summary>
        /// Reads the effect group row and attaches up to four behaviours from its slots; a group ID
        /// of 0 or a missing row adds nothing.
        /// </summary>
        public void AddBehavs(int effect_group_id, bool bEnable = false)
        {
            if (effect_group_id == 0)
            {
                return;
            }

            AdditiveEffectCommonTable.Row effectRow = AdditiveEffectCommonTable.Find_effect_id(effect_group_id);
            if (effectRow == null)
            {
                return;
            }

            // ID효과1, 2, 3, 4 체크
            AddBehav((MentorBehaviour.ID)effectRow.effect_1, effectRow.e_value_1, effectRow.e_procent_1, effectRow.e_duration_1, bEnable);
            // Slots 2 to 4 follow the same rule; an empty slot's ID of 0 is dropped by AddBehav.
            AddBehav((MentorBehaviour.ID)effectRow.effect_2, effectRow.e_value_2, effectRow.e_procent_2, effectRow.e_duration_2, bEnable);
            AddBehav((MentorBehaviour.ID)effectRow.effect_3, effectRow.e_value_3, effectRow.e_procent_3, effectRow.e_duration_3, bEnable);
            AddBehav((MentorBehaviour.ID)effectRow.effect_4, effectRow.e_value_4, effectRow.e_procent_4, effectRow.e_duration_4, bEnable);
        }

        /// <summary>
        /// Attaches one behaviour component and files it under its ID; an ID of 0 or below is
        /// ignored.
        /// </summary>
        public void AddBehav(MentorBehaviour.ID behavID, float value, int percent, int duration, bool bEnable = false)
        {
            int key = (int)behavID;
            if (key <= 0)
            {
                return; // not have
            }
            // A new component is added on every call, so repeating AddBehavs stacks more
            // behaviours under the same key.
            MentorBehaviour attachedBehav = base.gameObject.AddComponent<MentorBehaviour>();
            attachedBehav.SetData(behavID, value, percent, duration);
            // Behaviours start disabled by default until Reset or RefreshBehavs switches them on.
            attachedBehav.enabled = bEnable;
            if (!behavs.ContainsKey(key))
            {
                List<MentorBehaviour> behavList = new List<MentorBehaviour>();
                behavs.Add(key, behavList);
            }
            behavs[key].Add(attachedBehav);
        }        
    }
}
