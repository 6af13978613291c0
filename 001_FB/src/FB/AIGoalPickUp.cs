/*
 * An AI goal for picking up a loose ball. PG and SG players with a Divingcatch component dive when
 * the ball is close, low and heading downward. Everyone else, and guards when those conditions
 * fail, moves to the ball's ground point. During evaluation a guard switches to the dive as soon
 * as the conditions hold, unless it is already diving. On completion the goal ends if anyone owns
 * the ball or the character is close to it; otherwise it adds a fresh move to the ball's current
 * spot and keeps chasing. Each override runs its Lua hook in its place, or else a fix function
 * first and then the C# body.
 */
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalPickUp : AIGoal
    {
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        private static LuaFunction m_Hook_OnSubGoalEvaluation;
        private static LuaFunction m_Fix_OnSubGoalEvaluation;
        private static LuaFunction m_Hook_OnGoalCompleted;
        private static LuaFunction m_Fix_OnGoalCompleted;
        public AIGoalPickUp()
        {
            this.goalName = "AIGoalPickUp";
        }

        protected override void MakeSubGoal()
        {
            LuaFunction function = m_Hook_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
                return;
            }
            function = m_Fix_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            if ((base.character.gamePosition == Character.GamePosition.PG) || (base.character.gamePosition == Character.GamePosition.SG))
            {
                if (this.DetermineDivingCatch())
                {
                    base.AddSubGoal(new AIGoalDivingCatch());
                }
                else
                {
                    // The move targets the ball's point on the floor, with y set to zero.
                    base.AddSubGoal(new AIGoalMove(Singleton<Ball>.Instance.position.YZero()));
                }
            }
            else
            {
                base.AddSubGoal(new AIGoalMove(Singleton<Ball>.Instance.position.YZero()));
            }
        }

        private bool DetermineDivingCatch()
        {
            // Without a Divingcatch component the character never dives.
            if (base.character.GetComponent<Divingcatch>() == null)
            {
                return false;
            }
            // With the ball at (1,0.5,1) and the character at the origin, the distance is about
            // 1.41, under 2. The height 0.5 is under 1, so the catch is chosen if the ball's
            // forward also points down. The character's own height is not flattened in the
            // distance.
            return ((Vector3.Distance(base.character.position, Singleton<Ball>.Instance.position.YZero()) < 2f) && (Singleton<Ball>.Instance.position.y < 1f)) && (Singleton<Ball>.Instance.transform.forward.y < 0f);
        }

        public override AIGOALSTATE OnGoalCompleted()
        {
            LuaFunction function = m_Hook_OnGoalCompleted;
            if (function != null)
            {
                return (AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnGoalCompleted;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            if (Singleton<Ball>.Instance.owner != null)
            {
                return AIGOALSTATE.COMPLETE;
            }
            if (AIControlUtil.CloseEnough(Singleton<Ball>.Instance.position, base.character.position))
            {
                return AIGOALSTATE.COMPLETE;
            }
            // The ball position is read again here, so a ball that rolled away is chased to its
            // new spot.
            base.AddSubGoal(new AIGoalMove(Singleton<Ball>.Instance.position.YZero()));
            return AIGOALSTATE.INCOMPLETE;
        }

        public override AIGoal.AIGOALSTATE OnSubGoalEvaluation()
        {
            LuaFunction function = m_Hook_OnSubGoalEvaluation;
            if (function != null)
            {
                return (AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnSubGoalEvaluation;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            Vector3 b = Singleton<Ball>.Instance.position.YZero();
            float num = Vector3.Distance(base.character.position, b);
            // The CheckCurrentSubGoal test stops the dive from being cleared and restarted on
            // every evaluation.
            if ((((base.character.gamePosition == Character.GamePosition.PG) || (base.character.gamePosition == Character.GamePosition.SG)) && this.DetermineDivingCatch()) && !base.CheckCurrentSubGoal("AIGoalDivingCatch"))
            {
                base.ClearSubGoals();
                base.AddSubGoal(new AIGoalDivingCatch());
            }
            return AIGOALSTATE.INCOMPLETE;
        }
    }
}
