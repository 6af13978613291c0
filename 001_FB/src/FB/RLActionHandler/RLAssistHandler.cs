/*
 * Builds the pass-attack action set for one character and picks rule-driven actions that run ahead
 * of the model. The constructor filters RLActionLoader.Instance.MetaList twice. Model-skill metas
 * the character owns go into ActionMeta, with metas that share a press merged. Rule-skill metas go
 * into ImmeActionDict, one per id. TryImmeAction then uses ImmeActionDict when fever timing allows
 * it and, in strategy mode 1, answers a screen command. When it returns true, nowAction holds the
 * chosen action.
 */
#pragma warning disable 1591
#pragma warning disable 1633
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB.RLActionHandler
{
    
    //传球攻击
    public class RLAssistHandler : IRLActionHandler
    {
        /// <summary>
        /// Both skill lookups are keyed by GetName(), so a Lua GetName hook that is set before
        /// construction changes which lists are read.
        /// </summary>
        public RLAssistHandler(Character user, int playerCount)
            : base(user, playerCount)
        {
            HashSet<int> modelSkillSet = new HashSet<int>();
            List<int> modelSkillIDs = FB.RLAIConfig.instance.ModelSkillListDict[GetName()];
            foreach (int iter in modelSkillIDs)
            {
                modelSkillSet.Add(iter);
            }


            HashSet<int> rulelSkillSet = new HashSet<int>();
            List<int> rulelSkillIDs = FB.RLAIConfig.instance.RuleSkillListDict[GetName()];
            foreach (int iter in rulelSkillIDs)
            {
                rulelSkillSet.Add(iter);
            }


            ActionMeta = new List<RLActionInputMeta>();
            ImmeActionDict = new Dictionary<int, RLActionInputMeta>();
            foreach (var iter in FB.RLActionLoader.Instance.MetaList)
            {
                if (modelSkillSet.Contains(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
                {
                    // Passreq is kept only when playerCount is above 1.
                    if (playerCount > 1 ||  iter.name != "Passreq")
                    {
                        // In strategy mode 1 a Pass meta that is also a model skill is skipped.
                        // The continue also jumps past the rule registration below, so Pass does
                        // not reach ImmeActionDict in that mode.
                        if (FB.RLAIConfig.instance.StrategyMode == 1 && iter.id == (int)CharacterBehaviour.ID.Pass)
                        {
                            continue;
                        }

                        bool sameFlag = false;
                        // Every existing entry with the same press absorbs the new meta through
                        // MergeSamePressMeta. The meta is appended only when no entry matched.
                        for (int i = 0; i < ActionMeta.Count; ++i)
                        {
                            if (ActionMeta[i].IsSamePress(iter))
                            {
                                sameFlag = true;
                                ActionMeta[i] = RLActionInputMeta.MergeSamePressMeta(ActionMeta[i], iter);
                            }
                        }

                        if (sameFlag == false)
                        {
                            ActionMeta.Add(iter);
                        }
                    }
                }


                // The ContainsKey check keeps the first meta in MetaList order for each rule-skill
                // id.
                if (rulelSkillSet.Contains(iter.id) && !ImmeActionDict.ContainsKey(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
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

            return "assist";
        }

        /// <summary>
        /// Passed to CheckCanFeverTime and reset to GameTime.local each time a rule action fires
        /// here; it starts at -100.
        /// </summary>
        private float lastFeverTime = -100f;
        private Dictionary<int, RLActionInputMeta> ImmeActionDict;

        /// <summary>
        /// When a hook is set, it replaces its method and its first return value becomes the
        /// result. A fix function is only called for its side effects, and the built-in logic still
        /// runs afterwards.
        /// </summary>
        static LuaFunction m_Hook_GetName = null;
        static LuaFunction m_Fix_GetName = null;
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

            if (CheckCanFeverTime(lastFeverTime))
            {
                // Takes the first key, in dictionary enumeration order, whose behaviour the skill
                // component allows right now. The action is aimed with the yaw from the user to
                // the rim, and the fever time is stamped.
                foreach (int iter in ImmeActionDict.Keys)
                {
                    if (User.skill.CanFBBehaviour((CharacterBehaviour.ID)iter))
                    {
                        nowAction = ImmeActionDict[iter].GenerateAction(VectorEx.Yaw(Stage.Instance.rim.position - User.position), User.state.yaw);
                        lastFeverTime = GameTime.local;
                        return true;
                    }
                }
            }

            if (FB.RLAIConfig.instance.StrategyMode == 1)
            {
                RLStrategyActionCharacter ac = DeepLearningAIController.GetRLStrategyActionCharacter(User);
                // Only a SCREEN command whose target is this character triggers. The command state
                // is cleared before the screen action is returned, so one command yields one
                // screen.
                if (ac != null && ac.AttackCommandTarget == User && ac.AttackCommand == RLStrategyActionCharacter.AttackCommandType.SCREEN)
                {
                    ac.ClearState();
                    nowAction = RLAction.MakeScreenAction();
                    return true;
                }
            }

            return false;
        }
    }
}


#pragma warning restore 1591
#pragma warning restore 1633
