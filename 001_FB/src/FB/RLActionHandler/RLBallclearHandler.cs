/*
 * Builds the action set for protecting and clearing the ball and chooses a few rule-driven moves
 * ahead of the model. The constructor keeps model-skill metas the character owns, merged by press,
 * in ActionMeta. Unlike the other handlers, it reads no rule skill list and fills no immediate
 * skill table. TryImmeAction tries, in order: an immediate pass, a single-player retreat from the
 * rim, a forced pass when dribbling is impossible, and a strategy-mode area pass. The first that
 * applies sets nowAction and returns true.
 */
#pragma warning disable 1591
#pragma warning disable 1633
using System;
using System.Collections.Generic;
using UnityEngine;
using FEVectorEx = FE.FEVectorEx;

namespace FB.RLActionHandler
{
    //护球清台

    public class RLBallclearHandler : IRLActionHandler
    {
        public RLBallclearHandler(Character user, int playerCount) : base(user, playerCount)
        {
            HashSet<int> modelSkillSet = new HashSet<int>();
            List<int> modelSkillIDs = FB.RLAIConfig.instance.ModelSkillListDict[GetName()];
            foreach (int iter in modelSkillIDs)
            {
                modelSkillSet.Add(iter);
            }



            // FlyAlleyoopDunk is excluded for a single player or in strategy mode 1. Otherwise,
            // with fewer than 3 players only its first meta in MetaList is kept, because the flag
            // is cleared after that one.
            bool feverFlyAlleyoopEnable = true;
            if(playerCount == 1 || FB.RLAIConfig.instance.StrategyMode == 1)
            {
                feverFlyAlleyoopEnable = false;
            }

            ActionMeta = new List<RLActionInputMeta>();
            foreach (var iter in FB.RLActionLoader.Instance.MetaList)
            {
                if (modelSkillSet.Contains(iter.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)iter.id))
                {
                    if (iter.id == (int)CharacterBehaviour.ID.FlyAlleyoopDunk)
                    {
                        if(feverFlyAlleyoopEnable == false)
                        {
                            continue;
                        }
                        else
                        {
                            if(playerCount < 3)
                            {
                                feverFlyAlleyoopEnable = false;
                            }
                        }
                    }

                    // Metas sharing a press are merged into each matching entry. A meta is
                    // appended only when nothing matched.
                    bool sameFlag = false;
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
        }

        public override string GetName()
        {
            return "ballclear";
        }

        public override bool TryImmeAction()
        {
            // PassImmediatelyCharacter has top priority. The pass direction is flattened and
            // normalized only when longer than 0.1.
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

            // With a single player and no opponent within 3, the character moves away from the
            // rim, with the z component forced to be non-positive. Example: the user at (2, 0, 3)
            // and the rim at the origin normalize to (0.55, 0.83), which is issued as a move of
            // (0.55, -0.83).
            if (PlayerCount == 1 && GetNearestOpponentDistance(User) > 3 )
            {
                Vector3 dir = FEVectorEx.Y_Zero(User.position - Stage.Instance.rim.position);
                if (dir.magnitude > 0.1f)
                {
                    dir = dir.normalized;
                    nowAction = RLAction.MakeMoveAction(dir.x, -Mathf.Abs(dir.z));
                    return true;

                }
            }

            // A pass with a zero direction is issued when dribbling is not possible.
            if (CannotDribble())
            {
                nowAction = RLAction.MakePassAction(0f, 0f);
                return true;
            }

            //ai命令传球
            if (FB.RLAIConfig.instance.StrategyMode == 1)
            {
                RLStrategyActionCharacter ac = DeepLearningAIController.GetRLStrategyActionCharacter(User);
                // An AREA command is consumed whenever it has a target. A pass is made only when
                // that target is another character; otherwise the method returns false.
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
