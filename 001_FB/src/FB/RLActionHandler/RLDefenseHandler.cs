/*
 * Builds the defensive action set and picks rule-driven blocks, steals and positioning moves ahead
 * of the model. The constructor keeps model-skill metas the character owns, except Passreq, merged
 * by press, in ActionMeta. It stores the first meta per rule-skill id in ImmeActionDict.
 * TryImmeAction first tries a block, gated by a stored timestamp, the controller's CanBlock and
 * CanBlockByNash. It then tries steal-and-catch, intercept-catch and, in single-player play, a
 * move to a spot between the opponent and the rim. Lua hooks can replace GetName, CanBlockByNash
 * and TryImmeAction.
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
    //抢球
    
    public class RLDefenseHandler : IRLActionHandler
    {
        public RLDefenseHandler(Character user, int playerCount) : base(user, playerCount)
        {
            HashSet<int> moodelSkillSet = new HashSet<int>(FB.RLAIConfig.instance.ModelSkillListDict[GetName()]);
            HashSet<int> ruleSkillSet = new HashSet<int>(FB.RLAIConfig.instance.RuleSkillListDict[GetName()]);

            ActionMeta = new List<RLActionInputMeta>();
            ImmeActionDict = new Dictionary<int, RLActionInputMeta>();
            foreach (var iter in FB.RLActionLoader.Instance.MetaList)
            {
                if (moodelSkillSet.Contains(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
                {
                    // Passreq is never offered while defending, whatever the player count.
                    if (iter.name != "Passreq")
                    {
                        // Each existing entry with the same press absorbs the new meta; the meta
                        // is appended only when none matched.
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
                }


                // The ContainsKey check keeps the first meta per rule-skill id.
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

            return "defense";
        }

        /// <summary>
        /// Set to GameTime.local when a block roll is refused, and passed to CheckCanImmiAction on
        /// later calls; it starts at -1.
        /// </summary>
        private float lastForbitShotblockTime = -1f;
        private Dictionary<int, RLActionInputMeta> ImmeActionDict;

        private bool CanBlockByNash()
        {
            if (m_Hook_CanBlockByNash != null)
            {
                return Convert.ToBoolean(m_Hook_CanBlockByNash.Call(this)[0]);
            }
            if (m_Fix_CanBlockByNash != null)
            {
                m_Fix_CanBlockByNash.Call(this);
            }

            // With no ball owner there is no shot to block.
            Character owner = FB.Ball.Instance.owner;
            if (owner == null)
            {
                return false;
            }

            if (owner.currentBehaviour != null && owner.currentBehaviour.charBehavID == CharacterBehaviour.ID.Shoot)
            {
                //对手正在投篮姿态只有shoot一种
                FB.Shoot shoot = owner.currentBehaviour as FB.Shoot;
                if (shoot.IsFakeShoot())
                {
                    //攻击方正在投假投, 不拦截.
                    return false; 
                }

                if (shoot.CannotCancel())
                {
                    //攻击方正在投篮不可被cancel阶段
                    return true;
                }

                // While the shot can still be cancelled, the block chance is 1 / (left + 1), so it
                // falls as more cancels remain. Example: 2 cancels left gives 1/3, and 0 left
                // gives a threshold of 1, so a block is nearly certain.
                float lastCancel = 1.0f / (shoot.GetLeftCancelCount() + 1);
                return UnityEngine.Random.value < lastCancel;
            }
            else
            {
                //攻击方已经计分, 或者正在运球(攻击方无法投篮), 或者正控球在空中(包括抢篮板球的过程中)
                //对手已经投篮, 不会再cancel
                return true;
            }
        }

        /// <summary>
        /// A set hook replaces its method, and its first return value becomes the result. A set fix
        /// function is called for side effects before the built-in logic runs.
        /// </summary>
        static LuaFunction m_Hook_GetName = null;
        static LuaFunction m_Fix_GetName = null;
        static LuaFunction m_Hook_CanBlockByNash = null;
        static LuaFunction m_Fix_CanBlockByNash = null;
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

            // The block path requires Steal among the rule skills, even though a fever block or
            // block-and-catch may be chosen instead.
            if (CheckCanImmiAction(lastForbitShotblockTime) && ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.Steal) && User.GetComponent<DeepLearningAIController>().CanBlock(User) && CanBlockByNash())
            {
                // Shotblock_probability works as a percentage. With a value of 30, a roll above 30
                // refuses the block, which happens about 70% of the time. A refusal records the
                // time and falls through to the steal checks instead of returning.
                if (UnityEngine.Random.value * 100 > config.Shotblock_probability)
                {
                    lastForbitShotblockTime = GameTime.local; //禁止盖帽
                }
                else
                {
                    // The order of preference is fever block, then block-and-catch, then plain
                    // Steal as the fallback.
                    if (ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.FeverVolleyballBlocking) && User.skill.CanFBBehaviour(CharacterBehaviour.ID.FeverVolleyballBlocking))
                    {
                        //fever盖帽
                        nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.FeverVolleyballBlocking].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                    }
                    else if (ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.BlockAndCatch) && User.skill.CanFBBehaviour(CharacterBehaviour.ID.BlockAndCatch))
                    {
                        nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.BlockAndCatch].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                    }
                    else
                    {
                        //普通盖帽
                        nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.Steal].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                    }
                    return true;
                }
            }

            // Steal-and-catch also needs the feature extractor's steal value to be above 0.5.
            if (ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.StealAndCatch) && User.skill.CanFBBehaviour(CharacterBehaviour.ID.StealAndCatch) && FB.RLFeature.IExtractor.GetCanSteal(User) > 0.5f)
            {
                nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.StealAndCatch].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                return true;
            }
            
            // Intercept-catch fires whenever it is a rule skill and the skill component allows it.
            if (ImmeActionDict.ContainsKey((int)CharacterBehaviour.ID.InterceptCatch) && User.skill.CanFBBehaviour(CharacterBehaviour.ID.InterceptCatch))
            {
                nowAction = ImmeActionDict[(int)CharacterBehaviour.ID.InterceptCatch].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                return true;
            }

            // For single-player positioning, the target spot is the ground-plane midpoint between
            // the opponent and the rim. The move is issued only when that spot is closer to the
            // opponent than the user is, and more than 0.1 from the user. Example: with the
            // opponent at (0, 0, 10) and the rim at the origin, the spot is (0, 0, 5). A user at
            // (8, 0, 0) is about 12.8 from the opponent, so it moves along (-8, 5) normalized. A
            // user at (0, 0, 9) gets no move.
            if (PlayerCount == 1 && GetNearestOpponentDistance(User) > 3)
            {
                Character owner = Character.GetByTeam(User.opponentTeam);
                Vector3 defPos = FEVectorEx.Y_Zero(owner.position + Stage.Instance.rim.position) / 2.0f;
                Vector3 dir = FEVectorEx.Y_Zero(defPos - User.position);
                if ((defPos - owner.position).magnitude < FEVectorEx.Y_Zero(User.position - owner.position).magnitude && dir.magnitude > 0.1f)
                {
                    dir = dir.normalized;
                    nowAction = RLAction.MakeMoveAction(dir.x, dir.z);
                    return true;
                }
            }

            return false;
        }
    }
}


#pragma warning restore 1591
#pragma warning restore 1633
