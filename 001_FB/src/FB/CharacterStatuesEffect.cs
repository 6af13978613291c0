/*
 * Holds a character's timed game mode and its passive skill behaviours, and uses the mode to
 * adjust success probabilities. Initialize stores the statistic object first, then SetPassiveSkill
 * picks the highest passive ID and GeneratePassiveBehaviour builds one behaviour for it, and
 * finally Add records the raw IDs in passiveBehaviourList. ModifiedByStatuesEffect rewrites a
 * probability according to _mode, which Set or the mode setter change and which a coroutine can
 * return to None after a delay. Most methods first check a static pair of Lua functions: a Hook
 * function replaces the method body and supplies its result, while a Fix function runs first and
 * the C# body then continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB
{
    public class CharacterStatuesEffect : MonoBehaviour
    {
        public enum DefaultMode
        {
            None,           // 기본모드
            NicePass,       // 나이스 패스
            Winner,         // 게임 승리
            Loser,          // 게임 패배
            BasicTraining,  // 기초능력 훈련
            WinnerOnlyTwoPoints // 게임 승리(2점슛만)
        }

        public enum Effect
        {
            None,           // 이펙트 없음
            SkillLevelUp,   // 스킬 레벨업
            NicePass,       // 나이스 패스
            WideOpen,       // 와이드 오픈
        }

        //상태이상 조정
        public bool firstResult = false;
        /// <summary>
        /// Scratch state of SetPassiveSkill: the ID being examined, the largest ID seen so far, and
        /// the ID chosen for building. No method here resets _tempCharacterInfo, so the largest ID
        /// carries over into later SetPassiveSkill and ResetPassiveSkill calls.
        /// </summary>
        public uint _currentCharacterInfo = 0;
        public uint _tempCharacterInfo = 0;
        public uint _resultCharacterInfo = 0;
        [HideInInspector]
        public float effectiveProbability = 0.0f;
        [HideInInspector]
        public Effect currentEffected = Effect.None;
        private DefaultMode _mode = DefaultMode.None;
        private CharacterStatistic _stat;

        /// <summary>
        /// These are static, so a function assigned to one of them applies to every instance of
        /// this component.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_Add;
        private static LuaFunction m_Fix_Add;
        private static LuaFunction m_Hook_ResetPassiveSkill;
        private static LuaFunction m_Fix_ResetPassiveSkill;
        private static LuaFunction m_Hook_SetPassiveSkill;
        private static LuaFunction m_Fix_SetPassiveSkill;
        private static LuaFunction m_Hook_GeneratePassiveBehaviour;
        private static LuaFunction m_Fix_GeneratePassiveBehaviour;
        private static LuaFunction m_Hook_ModifiedByStatuesEffect;
        private static LuaFunction m_Fix_ModifiedByStatuesEffect;
        private static LuaFunction m_Hook_ModifiedByStatuesEffect_1;
        private static LuaFunction m_Fix_ModifiedByStatuesEffect_1;
        private static LuaFunction m_Hook__Set;
        private static LuaFunction m_Fix__Set;

        /// <summary>
        /// This setter is write-only and changes the mode with no timer, unlike Set with a nonzero
        /// time.
        /// </summary>
        public DefaultMode mode
        {
            set
            {
                this._mode = value;
            }
        }

        /// <summary>
        /// This overload consults no Lua functions but keeps the same order as the one below. _stat
        /// must be set before ModifiedByStatuesEffect reads it in NicePass mode, then the behaviour
        /// is built, then the IDs are recorded.
        /// </summary>
        public bool Initialize(CharacterStatistic stat, FBLobby2Game.CharacterInfo characterInfo)
        {
            this._stat = stat;
            this.SetPassiveSkill(characterInfo.passives);
            this.Add(characterInfo.passives);
            return true;
        }

        /// <summary>
        /// When the Hook function exists, its first return value, converted to bool, is returned,
        /// and _stat, the behaviour dictionary and passiveBehaviourList are left untouched.
        /// </summary>
        public bool Initialize(CharacterStatistic characterStatistic, CharacterInfo characterInfo)
        {
            LuaFunction m_Hook_Initialize = CharacterStatuesEffect.m_Hook_Initialize;
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[]
                {
                    this,
                    characterStatistic,
                    characterInfo
                })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[]
                {
                    this,
                    characterStatistic,
                    characterInfo
                });
            }
            this._stat = characterStatistic;
            // SetPassiveSkill appends the default ID to an empty list in place, so the Add call
            // below records that default ID too. A null list records nothing.
            this.SetPassiveSkill(characterInfo.passives);
            this.Add(characterInfo.passives);
            return true;
        }

        //유저가 보유중인 특성 정보
        public List<uint> passiveBehaviourList = new List<uint>();

        /// <summary>
        /// Built behaviours keyed by their ID, at most one per ID. GeneratePassiveBehaviour refuses
        /// IDs already present, and only ResetPassiveSkill empties it.
        /// </summary>
        private Dictionary<PassiveBehaviour.ID, PassiveBehaviour> passives = new Dictionary<PassiveBehaviour.ID, PassiveBehaviour>(default(FastEnumIntEqualityComparer<PassiveBehaviour.ID>));

        
        /// <summary>
        /// Copies each ID into passiveBehaviourList without removing duplicates, so repeated
        /// Initialize calls keep appending. When the Hook function exists, nothing is copied.
        /// </summary>
        private void Add(List<uint> passives)
        {
            LuaFunction m_Hook_Add = CharacterStatuesEffect.m_Hook_Add;
            if (m_Hook_Add != null)
            {
                m_Hook_Add.Call(new object[]{
                    this,
                    passives
                });
                return;
            }
            if (m_Fix_Add != null)
            {
                m_Fix_Add.Call(new object[]{
                    this,
                    passives
                });
            }
            if(passives!=null)
            {
                for (int i = 0; i < passives.Count; i++)
                {
                    passiveBehaviourList.Add(passives[i]);
                }
            }
        }

        /// <summary>
        /// Clearing the dictionary lets a previously built ID be built again. passiveBehaviourList
        /// and the remembered largest ID are kept, so if every new ID is below that earlier
        /// maximum, the earlier chosen ID is the one rebuilt.
        /// </summary>
        public void ResetPassiveSkill(List<uint> _passives)
        {
            LuaFunction m_Hook_ResetPassiveSkill = CharacterStatuesEffect.m_Hook_ResetPassiveSkill;
            if (m_Hook_ResetPassiveSkill != null)
            {
                m_Hook_ResetPassiveSkill.Call(new object[]{
                    this,
                    _passives
                });
                return;
            }
            if (m_Fix_ResetPassiveSkill != null)
            {
                m_Fix_ResetPassiveSkill.Call(new object[]{
                    this,
                    _passives
                });
            }
            this.passives.Clear();
            this.SetPassiveSkill(_passives);
        }

        public void SetPassiveSkill(List<uint> _passives)
        {
            LuaFunction m_Hook_SetPassiveSkill = CharacterStatuesEffect.m_Hook_SetPassiveSkill;
            if (m_Hook_SetPassiveSkill != null)
            {
                m_Hook_SetPassiveSkill.Call(new object[]{
                    this,
                    _passives
                });
                return;
            }
            if (m_Fix_SetPassiveSkill != null)
            {
                m_Fix_SetPassiveSkill.Call(new object[]{
                    this,
                    _passives
                });
            }
            // A null list is replaced by a local empty list, which then gets the default ID below.
            if (_passives == null)
            {
                _passives = new List<uint>();
            }
            // When the caller passed an empty list, this Add changes the caller's own list.
            if (_passives.Count == 0)
            {
                //버프 없을 시 기본 ID PassiveSkillInfo
                _passives.Add(20000u);
            }

            // Example with _tempCharacterInfo at 0 and IDs [20003, 20001, 20005]: the first ID
            // seeds the maximum and becomes the result, 20001 is skipped as smaller, and 20005
            // replaces it, so only 20005 is built. An ID equal to the maximum still passes the >=
            // test.
            for (int i = 0; i < _passives.Count; i++)
            {
                //최근에 사용한 스킬과 이전에 사용한 스킬의 스킬 등급 비교 후 ID값 받기
                this._currentCharacterInfo = _passives[i];

                if (this._tempCharacterInfo == 0u)
                {
                    this._tempCharacterInfo = this._currentCharacterInfo;
                }
                if (this._currentCharacterInfo >= this._tempCharacterInfo)
                {
                    this._resultCharacterInfo = this._currentCharacterInfo;
                    this._tempCharacterInfo = this._currentCharacterInfo;
                }
            }
            // Only the single chosen ID becomes a behaviour. The returned instance is dropped here
            // and is read later through GetPassiveBehaviour.
            this.GeneratePassiveBehaviour(this._resultCharacterInfo);
        }

        /// <summary>
        /// Looks the ID up in SkillPassiveTable and returns null for an ID with no row. The row's
        /// type text must name a PassiveBehaviour.ID member, matched without regard to case, and
        /// that member decides which class is built. A Hook result that is not a PassiveBehaviour
        /// becomes null through the as cast.
        /// </summary>
        private PassiveBehaviour GeneratePassiveBehaviour(uint passiveID)
        {
            LuaFunction m_Hook_GeneratePassiveBehaviour = CharacterStatuesEffect.m_Hook_GeneratePassiveBehaviour;
            if (m_Hook_GeneratePassiveBehaviour != null)
            {
                return m_Hook_GeneratePassiveBehaviour.Call(new object[]{
                    this,
                    passiveID
                })[0] as PassiveBehaviour;
            }
            if (m_Fix_GeneratePassiveBehaviour != null)
            {
                m_Fix_GeneratePassiveBehaviour.Call(new object[]{
                    this,
                    passiveID
                });
            }

            SkillPassiveTable.Row byKey = SkillPassiveTable.Find_id((int)passiveID);
            if (byKey == null)
            {
                return null;
            }
            PassiveBehaviour.ID iD = (PassiveBehaviour.ID)Enum.Parse(typeof(PassiveBehaviour.ID), byKey.type, true);
            return this.GeneratePassiveBehaviour(iD, byKey);
        }

        /// <summary>
        /// Returns null without building anything when the ID is already stored or is None.
        /// Otherwise the class name is "FB." plus the enum member name, looked up without regard to
        /// case. That class must derive from PassiveBehaviour and have a public parameterless
        /// constructor for Activator to create it.
        /// </summary>
        private PassiveBehaviour GeneratePassiveBehaviour(PassiveBehaviour.ID id, SkillPassiveTable.Row table)
        {
            if (!this.passives.ContainsKey(id))
            {
                if (id != PassiveBehaviour.ID.None)
                {
                    try
                    {
                        Type type = Type.GetType("FB." + id, true, true);
                        PassiveBehaviour passiveBehaviour = Activator.CreateInstance(type) as PassiveBehaviour;
                        passiveBehaviour.Initialize(table);
                        this.passives.Add(id, passiveBehaviour);
                        return passiveBehaviour;
                    }
                    catch (Exception)
                    {
                    }
                    // Any failure while finding, creating or initializing the class ends here. The
                    // method returns null and leaves that ID out of the dictionary, so a later
                    // call can try again.
                    return null;
                }
            }
            return null;
        }

        public PassiveBehaviour GetPassiveBehaviour(PassiveBehaviour.ID id)
        {
            // Returns null for an ID that was never built or was cleared by ResetPassiveSkill.
            return this.passives.ContainsKey(id) ? this.passives[id] : null;
        }

        public float ModifiedByStatuesEffect(float prop)
        {
            LuaFunction m_Hook_ModifiedByStatuesEffect = CharacterStatuesEffect.m_Hook_ModifiedByStatuesEffect;
            if (m_Hook_ModifiedByStatuesEffect != null)
            {
                return Convert.ToSingle(m_Hook_ModifiedByStatuesEffect.Call(new object[]
                {
                    this,
                    prop
                })[0]);
            }
            if (m_Fix_ModifiedByStatuesEffect != null)
            {
                m_Fix_ModifiedByStatuesEffect.Call(new object[]
                {
                    this,
                    prop
                });
            }
            // None and WinnerOnlyTwoPoints have no case here and return prop unchanged. The
            // two-argument overload handles WinnerOnlyTwoPoints itself.
            switch (this._mode)
            {
                case DefaultMode.NicePass:
                    // Example: prop 30 with nicepassInvoke 15 gives 45. Nothing clamps the sum,
                    // and _stat must already have been set by Initialize.
                    prop += this._stat.global.nicepassInvoke;
                    break;
                case DefaultMode.Winner:
                    prop = 100f;
                    break;
                case DefaultMode.Loser:
                    prop = 0f;
                    break;
                case DefaultMode.BasicTraining:
                    prop = 40f;
                    break;
            }
            return prop;
        }

        /// <summary>
        /// Example in WinnerOnlyTwoPoints mode: a two-point attempt at 35 becomes 100, and a
        /// three-point attempt at 35 stays 35.
        /// </summary>
        public float ModifiedByStatuesEffect(float prop, bool isThreePoint)
        {
            LuaFunction m_Hook_ModifiedByStatuesEffect = CharacterStatuesEffect.m_Hook_ModifiedByStatuesEffect_1;
            if (m_Hook_ModifiedByStatuesEffect != null)
            {
                return Convert.ToSingle(m_Hook_ModifiedByStatuesEffect.Call(new object[]
                {
                    this,
                    prop,
                    isThreePoint
                })[0]);
            }
            if (m_Fix_ModifiedByStatuesEffect_1 != null)
            {
                m_Fix_ModifiedByStatuesEffect_1.Call(new object[]
                {
                    this,
                    prop,
                    isThreePoint
                });
            }
            if (this._mode == DefaultMode.WinnerOnlyTwoPoints)
            {
                // 2점슛만 승리하는 모드 
                if (false == isThreePoint)
                {
                    prop = 100.0f;
                }
                return prop;
            }

            // Every other mode goes through the one-argument overload, including that overload's
            // own Lua functions.
            return ModifiedByStatuesEffect(prop);
        }

        //상태효과 설정, defaultTime 이 있으면 그 후 기본모드로 복귀
        public void Set(DefaultMode statEffect, float defaultTime = 0f)
        {
            // The mode takes effect at once. A time of exactly 0 keeps it until the next Set call
            // or mode assignment. Timers from earlier calls are not stopped, so each one still
            // resets the mode to None when it expires, even over a mode set later.
            this._mode = statEffect;
            if (defaultTime == 0f)
            {
                return;
            }
            base.StartCoroutine(this._Set(statEffect, defaultTime));
        }
        
        /// <summary>
        /// Waits the given seconds in scaled game time, then sets None whatever the current mode
        /// is; statEffect is only passed on to the Lua functions. When the Hook function exists,
        /// the coroutine ends at once and the mode is never reset.
        /// </summary>
        private IEnumerator _Set(DefaultMode statEffect, float time)
        {
            LuaFunction m_Hook__Set = CharacterStatuesEffect.m_Hook__Set;
            if (m_Hook__Set != null)
            {
                m_Hook__Set.Call(new object[]{
                    this,
                    statEffect,
                    time
                });
                yield break;
            }
            if (m_Fix__Set != null)
            {
                m_Fix__Set.Call(new object[]{
                    this,
                    statEffect,
                    time
                });
            }
            yield return new WaitForSeconds(time);
            this._mode = DefaultMode.None;
            yield break;
        }


    }
}
