/*
 * Builds the attack action set for the ball carrier and runs a fixed chain of rule checks before
 * the model is consulted. The constructor filters RLActionLoader.Instance.MetaList into ActionMeta
 * and ImmeActionDict. ActionMeta holds model skills merged by press, with alley-oop dunks limited
 * by player count and strategy mode. ImmeActionDict holds rule skills, first per id. TryImmeAction
 * tries, in order: fever skills, an urgent shot, an immediate pass, a single-player drive to the
 * rim, a forced pass when dribbling is impossible, and a strategy-mode area pass. The first option
 * that applies sets nowAction and returns true.
 */
#pragma warning disable 1591
#pragma warning disable 1633
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using FEVectorEx = FE.FEVectorEx;

namespace FB.RLActionHandler
{
    //攻击
    public class RLAttackHandler : IRLActionHandler
    {
        public RLAttackHandler(Character user, int playerCount) : base(user, playerCount)
        {
            HashSet<int> moodelSkillSet = new HashSet<int>(FB.RLAIConfig.instance.ModelSkillListDict[GetName()]);
            HashSet<int> ruleSkillSet = new HashSet<int>(FB.RLAIConfig.instance.RuleSkillListDict[GetName()]);

            // FlyAlleyoopDunk is never offered with a single player or in strategy mode 1.
            bool feverFlyAlleyoopEnable = true;
            if (playerCount == 1 || FB.RLAIConfig.instance.StrategyMode == 1)
            {
                feverFlyAlleyoopEnable = false;
            }


            ActionMeta = new List<RLActionInputMeta>();
            ImmeActionDict = new Dictionary<int, RLActionInputMeta>();
            foreach (var iter in FB.RLActionLoader.Instance.MetaList)
            {
                if (moodelSkillSet.Contains(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
                {
                    // While enabled, a FlyAlleyoopDunk meta is kept. With fewer than 3 players the
                    // flag is then cleared, so later FlyAlleyoopDunk entries are skipped; with 3
                    // or more players every such entry is kept.
                    if (iter.id == (int)CharacterBehaviour.ID.FlyAlleyoopDunk)
                    {
                        if (feverFlyAlleyoopEnable == false)
                        {
                            // This continue also skips the rule-skill registration at the bottom
                            // of the loop for this entry.
                            continue;
                        }
                        else
                        {
                            if (playerCount < 3)
                            {
                                feverFlyAlleyoopEnable = false;
                            }
                        }
                    }

                    // Bounce alley-oop dunks need at least 3 players. As with the skip above, this
                    // continue keeps the entry out of ImmeActionDict as well.
                    if(iter.id == (int)CharacterBehaviour.ID.BounceAlleyoopDunk || iter.id == (int)CharacterBehaviour.ID.BounceAlleyoopDunkfast)
                    {
                        if(PlayerCount < 3)
                        {
                            continue;
                        }
                    }


                    // Each existing entry with the same press absorbs the new meta. The meta is
                    // appended only when none matched.
                    bool sameFlag = false;
                    for (int i = 0; i < ActionMeta.Count; ++i)
                    {
                        if (ActionMeta[i].IsSamePress(iter))
                        {
                            sameFlag = true;
                            ActionMeta[i] = FB.RLActionInputMeta.MergeSamePressMeta(ActionMeta[i], iter);
                        }
                    }

                    if (sameFlag == false)
                    {
                        ActionMeta.Add(iter);
                    }
                }


                // The first meta in MetaList order wins for each rule-skill id.
                if (ruleSkillSet.Contains(iter.id) && !ImmeActionDict.ContainsKey(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
                {
                    ImmeActionDict[iter.id] = iter;
                }
            }
        }

        public override string GetName()
        {
            if (m_Hook_GetName != null)
            {
                return Convert.ToString(m_Hook_GetName.Call(this)[0]);
            }

            if (m_Fix_GetName != null)
            {
                m_Fix_GetName.Call(this);
            }

            return "attack";
        }

        /// <summary>
        /// 能否在feverMode中巩固fever
        /// </summary>
        public static HashSet<CharacterBehaviour.ID> FEVER_CAN_IN_KEEP = new HashSet<CharacterBehaviour.ID>{CharacterBehaviour.ID.ThreePointFreeThrow, //爆炸3分
                                                     CharacterBehaviour.ID.KillerPass, //杀手passshoot
                                                     CharacterBehaviour.ID.BackstepFastFadeaway, //牵制跳投
                                                     CharacterBehaviour.ID.FeverDoubleClutch, //fever双持rim球
                                                     CharacterBehaviour.ID.FeverManualThreepointshot, //fever前跳
                                                     CharacterBehaviour.ID.FeverForceAlleyoopDunk, //fever抢断空接
                                                     CharacterBehaviour.ID.FeverNewbieDunk, //fever飞天灌篮
                                                     };

        /// <summary>
        /// Checked by CheckCanFeverTime and stamped with GameTime.local whenever a fever action
        /// fires; it starts at -100.
        /// </summary>
        private float lastFeverTime = -100f;
        private Dictionary<int, RLActionInputMeta> ImmeActionDict;

        private bool NeedShootImmediately()
        {
            if (m_Hook_NeedShootImmediately != null)
            {
                return Convert.ToBoolean(m_Hook_NeedShootImmediately.Call(this)[0]);
            }
            if (m_Fix_NeedShootImmediately != null)
            {
                m_Fix_NeedShootImmediately.Call(this);
            }

            // Returns true when under 2 seconds remain on either clock, with the match clock given
            // a 0.5 second allowance. Example: attackRemainTime 5 and matchRemainTime 1.2 give
            // min(5, 1.7) = 1.7, which triggers. A matchRemainTime of 1.6 gives 2.1, which does
            // not.
            if (Mathf.Min(FB.Singleton<FB.GameManager>.Instance.state.attackRemainTime, FB.Singleton<FB.GameManager>.Instance.state.matchRemainTime + 0.5f) < 2)
            {
                return true;
            }

            // Otherwise returns true when the nearest opponent is more than 3 away and the plain
            // Shoot percentage is above 80.
            if (GetNearestOpponentDistance(User) > 3 && User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) > 80)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A set hook replaces its method, and its first return value is converted to the result. A
        /// set fix function runs first and the built-in logic continues after it.
        /// </summary>
        static LuaFunction m_Hook_GetName = null;
        static LuaFunction m_Fix_GetName = null;
        static LuaFunction m_Hook_NeedShootImmediately = null;
        static LuaFunction m_Fix_NeedShootImmediately = null;
        static LuaFunction m_Hook_TryImmeAction = null;
        static LuaFunction m_Fix_TryImmeAction = null;

        public override bool TryImmeAction()
        {
            if (m_Hook_TryImmeAction != null)
            {
                return Convert.ToBoolean(m_Hook_TryImmeAction.Call(this)[0]);
            }
            if (m_Fix_TryImmeAction != null)
            {
                m_Fix_TryImmeAction.Call(this);
            }

            // Fever skills are tried first, and only when CheckCanFeverTime accepts the last fever
            // time.
            if (CheckCanFeverTime(lastFeverTime))
            {
                foreach (int iter in ImmeActionDict.Keys)
                {
                    // Shoot is left to the urgent-shot check after the fever loop.
                    if (iter == (int)CharacterBehaviour.ID.Shoot)
                    {
                        continue;
                    }

                    // While the user is dribbling, any rule skill may fire. In any other current
                    // behaviour, only members of FEVER_CAN_IN_KEEP are tried.
                    if (!FEVER_CAN_IN_KEEP.Contains((CharacterBehaviour.ID)iter) && User.currentBehaviour.charBehavID != CharacterBehaviour.ID.Dribble)
                    {
                        continue;
                    }

                    // Skills with no distance or team condition fire as soon as the skill
                    // component allows them. The three special ids fall through to their own
                    // branches.
                    if (iter != (int)CharacterBehaviour.ID.FeverRimshot && iter != (int)CharacterBehaviour.ID.ThreePointFreeThrow && iter != (int)CharacterBehaviour.ID.FeverSideHackRebounce && User.skill.CanFBBehaviour((CharacterBehaviour.ID)iter))
                    {
                        nowAction = ImmeActionDict[iter].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                        lastFeverTime = GameTime.local;
                        return true;
                    }
                    else if (iter == (int)CharacterBehaviour.ID.FeverRimshot && User.skill.CanFBBehaviour((CharacterBehaviour.ID)iter))
                    {
                        // If the opponent is 7.5 or closer, the loop moves on to the next key
                        // instead of returning.
                        float distance = GetNearestOpponentDistance(User);
                        if (distance > 7.5)
                        {
                            //因为有防守者的话没有进球机会, 所以只有无防守者才进入
                            nowAction = ImmeActionDict[iter].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                            lastFeverTime = GameTime.local;
                            return true;
                        }
                    }
                    else if (iter == (int)CharacterBehaviour.ID.ThreePointFreeThrow && User.skill.CanFBBehaviour((CharacterBehaviour.ID)iter))
                    {
                        float distance = GetNearestOpponentDistance(User);
                        if (distance > 2.0f) //fever爆炸3分球正常投球距离从2开始
                        {
                            nowAction = ImmeActionDict[iter].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                            lastFeverTime = GameTime.local;
                            return true;
                        }
                    }
                    else if (iter == (int)CharacterBehaviour.ID.FeverSideHackRebounce && PlayerCount > 1 && User.skill.CanFBBehaviour((CharacterBehaviour.ID)iter))
                    {
                        // FeverSideHackRebounce is used only with more than one player and aims at
                        // the rim like the other fever skills.
                        nowAction = ImmeActionDict[iter].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                        lastFeverTime = GameTime.local;
                        return true;
                    }
                }
            }

            // Shoot must be a rule skill for this to fire. Unlike the fever actions, it leaves
            // lastFeverTime unchanged.
            if (ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.Shoot) && NeedShootImmediately())
            {
                nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.Shoot].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                return true;
            }

            // A pass target from PassImmediatelyCharacter outranks every later option. The
            // direction is flattened to the ground plane and normalized only when longer than 0.1;
            // a teammate almost on top of the user yields the short raw vector. Example: an offset
            // of (3, 0, 4) becomes (0.6, 0.8).
            Character c = PassImmediatelyCharacter();
            if (c != null)
            {
                Vector3 dir = FEVectorEx.Y_Zero(c.position - User.position);
                if (dir.magnitude > 0.1f)
                {
                    dir = dir.normalized;
                }
                nowAction = RLAction.MakePassAction(dir.x, dir.z);
                return true;
            }

            // In single-player play, with no opponent within 3 and a Shoot percentage under 6, the
            // character drives toward the rim. Within 0.1 of the rim on the ground plane, nothing
            // is issued and the checks continue.
            if (PlayerCount == 1 && GetNearestOpponentDistance(User) > 3 && User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) < 6)
            {
                Vector3 dir = FEVectorEx.Y_Zero(Stage.Instance.rim.position - User.position);
                if (dir.magnitude > 0.1f)
                {
                    dir = dir.normalized;
                    nowAction = RLAction.MakeMoveAction(dir.x, dir.z);
                    return true;
                }
            }

            if (CannotDribble())
            {
                // A zero direction is used for this pass.
                nowAction = RLAction.MakePassAction(0f, 0f);
                return true;
            }

            //ai制定的命令传球
            if (FB.RLAIConfig.instance.StrategyMode == 1)
            {
                RLStrategyActionCharacter ac = DeepLearningAIController.GetRLStrategyActionCharacter(User);
                // The command target is copied into a local before ClearState. The state is
                // cleared even when the target is this character; in that case no pass is made and
                // the method falls through to false.
                if (ac != null && ac.AttackCommandTarget != null && ac.AttackCommand == RLStrategyActionCharacter.AttackCommandType.AREA)
                {
                    Character to = ac.AttackCommandTarget;
                    ac.ClearState();
                    if (to != User)
                    {
                        Vector3 dir = FEVectorEx.Y_Zero(to.position - User.position);
                        if (dir.magnitude > 0.1f)
                        {
                            dir = dir.normalized;
                        }
                        nowAction = RLAction.MakePassAction(dir.x, dir.z);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}


#pragma warning restore 1591
#pragma warning restore 1633
