/*
 * Tracks one character's fever gauge: how much it holds, how it refills from elapsed time, game
 * actions and system restores, what one activation costs, and whether the character's stage zone
 * is lit. Initialize loads every setting from the character's tables and must run before the other
 * methods, which read character and actionDictionary. In single play the gauge changes locally in
 * Recover, Consume and Clamp. Otherwise it changes only when SetValue copies in a received value,
 * and IsUpdatedByPacket holds back any local gain that would cross the activation threshold. Most
 * public steps first consult static Lua functions that can replace or precede the C# body.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
    public class Fever
    {
        /// <summary>
        /// Keys of actionDictionary; each action's base gain is the matching stat.basic value
        /// loaded in Initialize.
        /// </summary>
        public enum Action
        {
            ThreePoints = 0,
            TwoPoints = 1,
            Rebound = 2,
            Assist = 3,
            Steal = 4,
            Block = 5,
            LooseBall = 6,
            Pass = 7,
            DriveIn = 8,
        }

        /// <summary>
        /// Only Channeling gets a nonzero GetTimeDuration; Consume also reads it when deciding
        /// whether to switch fever off.
        /// </summary>
        public enum Type
        {
            Active = 0,
            Channeling = 1
        }

        CharacterBehaviour.ID _id;
        /// <summary>
        /// Whether fever is running; it picks which threshold canConsume and IsUpdatedByPacket
        /// compare against, consumption when on and requirement when off.
        /// </summary>
        bool _isOn;
        float maximumValue;
        /// <summary>
        /// Kept within 0..maximumValue by Clamp in single play; in networked play SetValue
        /// overwrites it with the received value.
        /// </summary>
        float m_fFeverGaugeValue;
		/// <summary>
		/// Holds the amount passed to the most recent PlayRestoreEffect call.
		/// </summary>
		public float feveractiongage = 0;
        float recoveryValue;
        /// <summary>
        /// Cost of one Consume while fever is on, and the threshold canConsume uses when on.
        /// </summary>
        float consumption;
        /// <summary>
        /// Gauge needed before fever can start, used by canConsume and IsUpdatedByPacket while
        /// fever is off.
        /// </summary>
        float requirement;
        /// <summary>
        /// Seconds returned by Consume; Initialize converts it from the table's milliseconds.
        /// </summary>
        float consumingTime;
        public Type type;

        /// <summary>
        /// Copied from the fever table; SetActive reads character.table.fever.zone directly, so
        /// changing this field does not move the lit stage zone.
        /// </summary>
        public int zone;

        /// <summary>
        /// Last state sent to the stage, so SetActive only calls the stage when the requested state
        /// differs.
        /// </summary>
        bool isAreaEnabled;
        
        /// <summary>
        /// Multiplier on consumption that sets how much Restore gives back.
        /// </summary>
        float restoreValue;

        Character character;
        /// <summary>
        /// SetActiveArea lights the zone only when ball ownership equals this flag, so false means
        /// the character must not be holding the ball.
        /// </summary>
        bool requireBall;

        /// <summary>
        /// Turns mentor recovery into a percentage bonus on action gains: 15 * 0.001 = 0.015, so a
        /// mentorRecoveryValue of 20 adds 30%.
        /// </summary>
        const float ACTION_VALUE = 15 * 0.001f;
        /// <summary>
        /// Base gauge gain per action, filled in Initialize with every Action value, so
        /// Recover(Action) finds a key for each defined action.
        /// </summary>
        Dictionary<Action, float> actionDictionary;

        /// <summary>
        /// For each method that checks them, an assigned m_Hook_ function runs in place of the C#
        /// body and the method returns, while an assigned m_Fix_ function runs first and the C#
        /// body still follows. Methods with a return value pass back the first Lua result.
        /// </summary>
        static LuaFunction m_Hook_Initialize = null;
        static LuaFunction m_Fix_Initialize;
        static LuaFunction m_Hook_PrintFeverInfo;
        static LuaFunction m_Fix_PrintFeverInfo;
        static LuaFunction m_Hook_Restore;
        static LuaFunction m_Fix_Restore;
        static LuaFunction m_Hook_Recover;
        static LuaFunction m_Fix_Recover;
        static LuaFunction m_Hook_PlayRestoreEffect;
        static LuaFunction m_Fix_PlayRestoreEffect;
        static LuaFunction m_Hook_IsUpdatedByPacket;
        static LuaFunction m_Fix_IsUpdatedByPacket;
        static LuaFunction m_Hook_Consume;
        static LuaFunction m_Fix_Consume;
        static LuaFunction m_Hook_SetValue;
        static LuaFunction m_Fix_SetValue;
        static LuaFunction m_Hook_GetTimeDuration;
        static LuaFunction m_Fix_GetTimeDuration;
        static LuaFunction m_Hook_Disable;
        static LuaFunction m_Fix_Disable;
        static LuaFunction m_Hook_Clamp;
        static LuaFunction m_Fix_Clamp;
        static LuaFunction m_Hook_MaximumFever;
        static LuaFunction m_Fix_MaximumFever;
        static LuaFunction m_Hook_SetActiveArea;
        static LuaFunction m_Fix_SetActiveArea;
        static LuaFunction m_Hook_SetActive;
        static LuaFunction m_Fix_SetActive;
        static LuaFunction m_Hook_SetFeverConsumptionToZero;
        static LuaFunction m_Fix_SetFeverConsumptionToZero;
        static LuaFunction m_Hook_TrainingFeverConsumption;
        static LuaFunction m_Fix_TrainingFeverConsumption;
        static LuaFunction m_Hook_ResetConsumptionPoint;
        static LuaFunction m_Fix_ResetConsumptionPoint;

        public CharacterBehaviour.ID id
        {
            get { return _id; }
        }

        public bool isOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        public float value
        {
            get { return m_fFeverGaugeValue; }
        }

        public float normalizedValue
        {
            // InverseLerp gives the gauge as a 0..1 fraction of maximumValue: with a maximum of
            // 100 and a gauge of 25 this returns 0.25.
            get { return Mathf.InverseLerp(0, maximumValue, m_fFeverGaugeValue); }
        }

        float recoveryPerSecond
        {
            // Recovery rate for Recover(float) with multiplication: a base of 2 plus a mentor
            // value of 4 times 0.25 gives 3 per second.
            get { return recoveryValue + mentorRecoveryValue * 0.25f; }
        }

        float mentorRecoveryValue
        {
            // In training the character's feverRecovery stat is scaled by
            // Define.TRAINING_FEVER_RECOVERYUP; otherwise the stat is used as it is.
            get { return GameModeHelper.isTraining ? this.character.stat.data.feverRecovery * Define.TRAINING_FEVER_RECOVERYUP : this.character.stat.data.feverRecovery; }
        }

        public bool canConsume
        {
            // With requirement 50 and consumption 10, a gauge of 40 cannot start fever, while a
            // running fever with a gauge of 12 can still pay.
            get { return isOn ? m_fFeverGaugeValue >= consumption : m_fFeverGaugeValue >= requirement; }
        }

        /// <summary>
        /// Set and cleared by IsUpdatedByPacket and set again by SetValue; it carries over between
        /// recovery attempts.
        /// </summary>
        bool canRecover = true;

        Ball ball
        {
            get { return Singleton<Ball>.Instance; }
        }

        public void Initialize(Character character)
        {
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(new object[] { this, character });
                return;
            }

            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(new object[] { this, character });

            // Observer and normal play take separate branches that load the same settings in the
            // same order.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                // The behaviour ID comes from the fever table as an integer and is converted to
                // the enum.
                _id = (CharacterBehaviour.ID)System.Enum.ToObject(typeof(CharacterBehaviour.ID), character.table.fever.charBehavID);
                this.character = character;

                StatSetTable.Row fevergauge = StatSetTable.fevergauge;
                StatSetTable.Row feverrecovery = StatSetTable.feverrecovery;

                // Gauge size and base recovery come from the character set; cost, threshold,
                // timing, zone, type, ball rule and restore multiplier come from the fever table.
                maximumValue = character.charSet.maxFeverGauge;
                recoveryValue = character.charSet.feverRecoverDefault;
                consumption = character.table.fever.consumption;
                requirement = character.table.fever.requirement;
                // Milliseconds become seconds here: a table value of 2500 gives a consumingTime of
                // 2.5.
                consumingTime = character.table.fever.consumingTime / 1000.0f;
                zone = character.table.fever.zone;
                type = (Type)character.table.fever.type;
                requireBall = character.table.fever.requireBall;
                restoreValue = character.table.fever.restoreValue;

                List<FeverEffectTable.Row> goalInEffectsRow = FeverEffectTable.FindAll_charBehavID((int)_id);

                if (goalInEffectsRow != null && goalInEffectsRow.Count > 0)
                {
                    // A row made for this character's model wins; otherwise the row with
                    // characterID 0 serves as the shared default.
                    FeverEffectTable.Row goalInEffectRow = goalInEffectsRow.Find(x => x.characterID == character.modelIndex) ?? goalInEffectsRow.Find(x => x.characterID == 0);

                    // Only a row with a file name registers a goal-in effect on the stage for this
                    // fever ID.
                    if (!string.IsNullOrEmpty(goalInEffectRow.goalInFxFileName))
                        Singleton<Stage>.Instance.InitializeGoalInEffect(_id, goalInEffectRow.goalInFxFileName);
                }

                // Prepares the ball's effect materials for this fever ID.
                ball.ballEffectController.InitializeMaterials(id);

                // A new dictionary is built on every call, so running Initialize again does not
                // hit duplicate keys in Add.
                actionDictionary = new Dictionary<Action, float>();
                actionDictionary.Add(Action.ThreePoints, character.stat.basic.tryThreepoint);
                actionDictionary.Add(Action.TwoPoints, character.stat.basic.tryTwopoint);
                actionDictionary.Add(Action.Rebound, character.stat.basic.tryRebound);
                actionDictionary.Add(Action.Assist, character.stat.basic.assist);
                actionDictionary.Add(Action.Steal, character.stat.basic.trySteal);
                actionDictionary.Add(Action.Block, character.stat.basic.tryBlock);
                actionDictionary.Add(Action.LooseBall, character.stat.basic.obtainLooseball);
                actionDictionary.Add(Action.Pass, character.stat.basic.tryPass);
                actionDictionary.Add(Action.DriveIn, character.stat.basic.tryDrivein);
            }

            else
            {
                _id = (CharacterBehaviour.ID)System.Enum.ToObject(typeof(CharacterBehaviour.ID), character.table.fever.charBehavID);
                this.character = character;

                StatSetTable.Row fevergauge = StatSetTable.fevergauge;
                StatSetTable.Row feverrecovery = StatSetTable.feverrecovery;

                maximumValue = character.charSet.maxFeverGauge;
                recoveryValue = character.charSet.feverRecoverDefault;
                consumption = character.table.fever.consumption;
                requirement = character.table.fever.requirement;
                consumingTime = character.table.fever.consumingTime / 1000.0f;
                zone = character.table.fever.zone;
                type = (Type)character.table.fever.type;
                requireBall = character.table.fever.requireBall;
                restoreValue = character.table.fever.restoreValue;

                List<FeverEffectTable.Row> goalInEffectsRow = FeverEffectTable.FindAll_charBehavID((int)_id);

                if (goalInEffectsRow != null && goalInEffectsRow.Count > 0)
                {
                    FeverEffectTable.Row goalInEffectRow = goalInEffectsRow.Find(x => x.characterID == character.modelIndex) ?? goalInEffectsRow.Find(x => x.characterID == 0);

                    if (!string.IsNullOrEmpty(goalInEffectRow.goalInFxFileName))
                        Singleton<Stage>.Instance.InitializeGoalInEffect(_id, goalInEffectRow.goalInFxFileName);
                }

                ball.ballEffectController.InitializeMaterials(id);

                actionDictionary = new Dictionary<Action, float>();
                actionDictionary.Add(Action.ThreePoints, character.stat.basic.tryThreepoint);
                actionDictionary.Add(Action.TwoPoints, character.stat.basic.tryTwopoint);
                actionDictionary.Add(Action.Rebound, character.stat.basic.tryRebound);
                actionDictionary.Add(Action.Assist, character.stat.basic.assist);
                actionDictionary.Add(Action.Steal, character.stat.basic.trySteal);
                actionDictionary.Add(Action.Block, character.stat.basic.tryBlock);
                actionDictionary.Add(Action.LooseBall, character.stat.basic.obtainLooseball);
                actionDictionary.Add(Action.Pass, character.stat.basic.tryPass);
                actionDictionary.Add(Action.DriveIn, character.stat.basic.tryDrivein);
            }
        }

        public void PrintFeverInfo()
        {
            if (m_Hook_PrintFeverInfo != null)
            {
                m_Hook_PrintFeverInfo.Call(new object[] { this });
                return;
            }

            if (m_Fix_PrintFeverInfo != null)
                m_Fix_PrintFeverInfo.Call(new object[] { this });
        }
        
        /// <summary>
        /// With doMultiplication the value is elapsed seconds scaled by recoveryPerSecond: 0.5
        /// seconds at 3 per second adds 1.5. Without it the value is a fixed amount, and the
        /// restore effect plays before the network check, unlike in Recover(Action). This overload
        /// has no Lua hook.
        /// </summary>
        public void Recover(float value, bool doMultiplication = true)
        {
            float additionalValue;

            if (doMultiplication)
                additionalValue = recoveryPerSecond * value;
            else
            {
                additionalValue = value;
                PlayRestoreEffect(additionalValue);
            }

            // A gain held back by IsUpdatedByPacket is dropped, not queued.
            if (!IsUpdatedByPacket(additionalValue))
                return;
            
            // Only single play writes the gauge here; networked play waits for SetValue to deliver
            // the new value.
            if (GameModeHelper.singlePlay)
            {
                m_fFeverGaugeValue += additionalValue;
                Clamp();
            }

            if (!doMultiplication)
            {
                string sInfo = string.Format("<Fever> : Gauge restored by system. Current gauge is {0}", m_fFeverGaugeValue);
            }
        }

        /// <summary>
        /// Gives back part of one activation's cost as a fixed amount through Recover without
        /// per-second scaling.
        /// </summary>
        public void Restore()
        {
            if (m_Hook_Restore != null)
            {
                m_Hook_Restore.Call(new object[] { this });
                return;
            }

            if (m_Fix_Restore != null)
                m_Fix_Restore.Call(new object[] { this });

            // With consumption 30 and restoreValue 0.5 this adds 15 to the gauge.
            Recover(consumption * restoreValue, false);
        }

        /// <summary>
        /// Adds the gain for one game action, raised by the mentor bonus, and plays the restore
        /// effect when the gain is allowed.
        /// </summary>
        public void Recover(Action action)
        {
            if (m_Hook_Recover != null)
            {
                m_Hook_Recover.Call(new object[] { this, action });
                return;
            }

            if (m_Fix_Recover != null)
                m_Fix_Recover.Call(new object[] { this, action });

            // With a base of 10 and a mentorRecoveryValue of 20: 10 * (1 + 20 * 0.015) = 13.
            float additionalValue = actionDictionary[action] * (1f + mentorRecoveryValue * ACTION_VALUE);
            
            if (!IsUpdatedByPacket(additionalValue))
                return;

            // Here the effect plays only after the network check passes.
            PlayRestoreEffect(additionalValue);

            if (GameModeHelper.singlePlay)
            {
                m_fFeverGaugeValue += additionalValue;
                Clamp();
            }

            string sInfo = string.Format("<Fever> : Gauge restored by {0}. Current gauge is {1}", action.ToString(), m_fFeverGaugeValue);
        }

        /// <summary>
        /// Sets the fever button's animation flag when that button exists, and records the amount
        /// in feveractiongage.
        /// </summary>
        private void PlayRestoreEffect(float value)
        {
            if (m_Hook_PlayRestoreEffect != null)
            {
                m_Hook_PlayRestoreEffect.Call(new object[] { this, value });
                return;
            }

            if (m_Fix_PlayRestoreEffect != null)
                m_Fix_PlayRestoreEffect.Call(new object[] { this, value });

			if(UIFeverButton.Instance.IsNotNull())
				UIFeverButton.Instance.singlefeveraniOn = true;
            feveractiongage = value;
        }

        /// <summary>
        /// Decides whether a local gain may apply; in networked play with the fever gauge on, a
        /// gain that would lift the gauge across the active threshold is refused.
        /// </summary>
        private bool IsUpdatedByPacket(float additionalValue)
        {
            if (m_Hook_IsUpdatedByPacket != null)
                return System.Convert.ToBoolean(m_Hook_IsUpdatedByPacket.Call(new object[] { this, additionalValue })[0]);

            if (m_Fix_IsUpdatedByPacket != null)
                m_Fix_IsUpdatedByPacket.Call(new object[] { this, additionalValue });

            // Without the fever gauge, or in single play, every gain is allowed.
            if (!(Singleton<GameManager>.Instance.isFeverGauge) || GameModeHelper.singlePlay)
                canRecover = true;

            else if (isOn)
            {
                // With consumption 10 and a gauge of 8, a gain of 3 reaches 11 and crosses, so
                // recovery is refused; from 12 nothing crosses and canRecover keeps its earlier
                // value.
                if (m_fFeverGaugeValue < consumption && m_fFeverGaugeValue + additionalValue >= consumption)
                    canRecover = false;
            }

            else
            {
                // The same crossing test against requirement while fever is off.
                if (m_fFeverGaugeValue < requirement && m_fFeverGaugeValue + additionalValue >= requirement)
                    canRecover = false;
            }

            // canRecover persists between calls. The networked branches only ever clear it;
            // SetValue sets it again when a value arrives.
            return canRecover;
        }

        /// <summary>
        /// Set by SetValue in single play when a received value is lower than the local gauge, so
        /// the next Consume does not deduct a second time.
        /// </summary>
        bool hasConsumedByPacket;

        /// <summary>
        /// Spends one activation's cost in single play and returns consumingTime in seconds.
        /// </summary>
        public float Consume()
        {
            if (m_Hook_Consume != null)
                return System.Convert.ToSingle(m_Hook_Consume.Call(new object[] { this })[0]);

            if (m_Fix_Consume != null)
                m_Fix_Consume.Call(new object[] { this });

            // With the flag clear, single play deducts consumption and clamps at zero; with the
            // flag set, the deduction is skipped once and the flag cleared.
            if (!hasConsumedByPacket)
            {
                if (GameModeHelper.singlePlay)
                {
                    m_fFeverGaugeValue -= consumption;
                    Clamp();
                }
            }
            else
                hasConsumedByPacket = false;


            if (type == Type.Channeling && m_fFeverGaugeValue < 0)
                _isOn = false;

            return consumingTime;
        }

        /// <summary>
        /// Takes a gauge value received from the network; both modes overwrite the gauge and
        /// re-allow recovery.
        /// </summary>
        public void SetValue(float time, float value)
        {
            if (m_Hook_SetValue != null)
            {
                m_Hook_SetValue.Call(new object[] { this, time, value });
                return;
            }

            if (m_Fix_SetValue != null)
                m_Fix_SetValue.Call(new object[] { this, time, value });

            float diffTime = GameTime.local - time;

            if (!GameModeHelper.singlePlay)
            {
                // Networked play takes the received value as the gauge.
                m_fFeverGaugeValue = value;
                canRecover = true;
            }

            else if (GameModeHelper.singlePlay)
            {
                float diff = m_fFeverGaugeValue - value;

                canRecover = true;

                // A gauge of 60 replaced by 50 sets hasConsumedByPacket, so the next Consume
                // leaves the gauge at 50.
                if (value < m_fFeverGaugeValue)
                    hasConsumedByPacket = true;

                m_fFeverGaugeValue = value;

            }
        }

        /// <summary>
        /// Full-gauge duration for Channeling: maximum 100, consumption 10 and consumingTime 0.5
        /// give 100 / 10 * 0.5 = 5 seconds; Active returns 0.
        /// </summary>
        public float GetTimeDuration()
        {
            if (m_Hook_GetTimeDuration != null)
                return System.Convert.ToSingle(m_Hook_GetTimeDuration.Call(new object[] { this })[0]);

            if (m_Fix_GetTimeDuration != null)
                m_Fix_GetTimeDuration.Call(new object[] { this });

            float time = 0.0f;

            if (type == Type.Channeling)
            {
                time = maximumValue / consumption * consumingTime;
            }

            return time;
        }

        /// <summary>
        /// Stops fever without touching the gauge or the stage zone.
        /// </summary>
        public void Disable()
        {
            if (m_Hook_Disable != null)
            {
                m_Hook_Disable.Call(new object[] { this });
                return;
            }

            if (m_Fix_Disable != null)
                m_Fix_Disable.Call(new object[] { this });

            if (_isOn)
                _isOn = false;
        }

        /// <summary>
        /// Keeps the gauge within 0..maximumValue.
        /// </summary>
        public void Clamp()
        {
            if (m_Hook_Clamp != null)
            {
                m_Hook_Clamp.Call(new object[] { this });
                return;
            }

            if (m_Fix_Clamp != null)
                m_Fix_Clamp.Call(new object[] { this });

            m_fFeverGaugeValue = Mathf.Clamp(m_fFeverGaugeValue, 0f, maximumValue);
        }
        
        /// <summary>
        /// Fills the gauge to maximumValue directly.
        /// </summary>
        public void MaximumFever()
        {
            if (m_Hook_MaximumFever != null)
            {
                m_Hook_MaximumFever.Call(new object[] { this });
                return;
            }

            if (m_Fix_MaximumFever != null)
                m_Fix_MaximumFever.Call(new object[] { this });

            m_fFeverGaugeValue = maximumValue;
        }

        /// <summary>
        /// True while saved consumption values are waiting for ResetConsumptionPoint.
        /// </summary>
        bool isModified = false;
        //value of original consumption
        float preConsumption;
        /// <summary>
        /// Saved requirement.
        /// </summary>
        float preConsumptionToActivate;
        /// <summary>
        /// Saved consumingTime.
        /// </summary>
        float preConsumptionSpeed;

        /// <summary>
        /// Turns the character's stage zone on or off from the toggle, ball ownership, game state
        /// and gauge.
        /// </summary>
        public void SetActiveArea(bool isToggleChecked)
        {
            if (m_Hook_SetActiveArea != null)
            {
                m_Hook_SetActiveArea.Call(new object[] { this, isToggleChecked });
                return;
            }

            if (m_Fix_SetActiveArea != null)
                m_Fix_SetActiveArea.Call(new object[] { this, isToggleChecked });

            // Modes that are not main modes never change the zone.
            if (GameModeHelper.isNotMainMode)
                return;

            // In observer mode only the observed target's server character continues.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                var targetCharacter = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);

                if(targetCharacter.IsNotNull())
                {
                    if (!character.server || character != targetCharacter)
                        return;
                }
            }
            else
            {
                // Outside observer mode only the user's own server character continues.
                if (!character.server || character != Character.user)
                    return;
            }

            // With the toggle off, a lit zone is switched off and nothing else is checked.
            if (!isToggleChecked)
            {
                if (isAreaEnabled)
                    SetActive(false);

                return;
            }            

            bool active = false;
            
            // Ownership must match requireBall before the zone can light.
            if (ball.IsOwner(character.charID) == requireBall)
            {
                // During the BallClear state a fever not marked canUseInBallClear switches off its
                // zone and stops here.
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear && !character.table.fever.canUseInBallClear)
                {
                    if (isAreaEnabled)
                        SetActive(false);

                    return;
                }

                // The gauge must cover the current threshold and a game must be in progress.
                if (canConsume && Singleton<GameManager>.Instance.isDuringGame)
                {
                    switch (_id)
                    {
                        // BackstepJumpShot also needs the ball to be held by someone on the
                        // character's team.
                        case CharacterBehaviour.ID.BackstepJumpShot:
                            {
                                if (ball.owner != null && ball.owner.team == character.team)
                                {
                                    active = true;
                                }
                            }
                            break;

                        default:
                            active = true;
                            break;
                    }
                }
            }

            // Each path that reaches here sends its result; SetActive ignores a value equal to the
            // current state.
            SetActive(active);
        }

        /// <summary>
        /// Lights or clears the stage objects of the table zone, calling the stage only on a
        /// change.
        /// </summary>
        private void SetActive(bool value)
        {
            if (m_Hook_SetActive != null)
            {
                m_Hook_SetActive.Call(new object[] { this, value });
                return;
            }

            if (m_Fix_SetActive != null)
                m_Fix_SetActive.Call(new object[] { this, value });

            // A negative table zone means there are no stage objects, and isAreaEnabled stays
            // unchanged.
            if (character.table.fever.zone >= 0 && value != isAreaEnabled)
            {
                Singleton<Stage>.Instance.SetActiveStageObjects(character.table.fever.zone, value);
                isAreaEnabled = value;
            }
        }

        /// <summary>
        /// Saves the current cost, threshold and timing, then zeroes them so fever is free until
        /// ResetConsumptionPoint.
        /// </summary>
        public void SetFeverConsumptionToZero()
        {
            if (m_Hook_SetFeverConsumptionToZero != null)
            {
                m_Hook_SetFeverConsumptionToZero.Call(new object[] { this });
                return;
            }

            if (m_Fix_SetFeverConsumptionToZero != null)
                m_Fix_SetFeverConsumptionToZero.Call(new object[] { this });

            // Each call saves the values current at that moment.
            preConsumption = consumption;
            preConsumptionToActivate = requirement;
            preConsumptionSpeed = consumingTime;
            consumption = 0;
            requirement = 0;
            consumingTime = 0;
            isModified = true;
        }

        /// <summary>
        /// Saves the current cost values without changing them, so a later ResetConsumptionPoint
        /// restores these same numbers.
        /// </summary>
        public void TrainingFeverConsumption()
        {
            if (m_Hook_TrainingFeverConsumption != null)
            {
                m_Hook_TrainingFeverConsumption.Call(new object[] { this });
                return;
            }

            if (m_Fix_TrainingFeverConsumption != null)
                m_Fix_TrainingFeverConsumption.Call(new object[] { this });

            preConsumption = consumption;
            preConsumptionToActivate = requirement;
            preConsumptionSpeed = consumingTime;
            isModified = true;
        }

        /// <summary>
        /// Restores the values saved by the last SetFeverConsumptionToZero or
        /// TrainingFeverConsumption.
        /// </summary>
        public void ResetConsumptionPoint()
        {
            if (m_Hook_ResetConsumptionPoint != null)
            {
                m_Hook_ResetConsumptionPoint.Call(new object[] { this });
                return;
            }

            if (m_Fix_ResetConsumptionPoint != null)
                m_Fix_ResetConsumptionPoint.Call(new object[] { this });

            // Without a pending save there is nothing to restore.
            if (isModified == false)
                return;

            isModified = false;
            consumption = preConsumption;
            requirement = preConsumptionToActivate;
            consumingTime = preConsumptionSpeed;
        }
    }
}
