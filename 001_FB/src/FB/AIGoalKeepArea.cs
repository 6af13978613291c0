/*
 * An AI goal that holds a defender on the flattened line from the rim to the player it guards, at
 * a set distance from the rim. Each override first checks its static Lua hook field: if one is
 * set, the hook runs in place of the method. Otherwise the matching fix function, if set, runs
 * first, its result is ignored, and the C# body follows. InvokeAction starts moving toward the
 * point. OnGoalEvaluation re-aims at most every updateTick seconds, and once the defender is close
 * it stops, faces along the rim-to-target direction and completes. Finally stops control and
 * restarts CharacterMove when the behaviour is Defstance.
 */
using System;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalKeepArea : AIGoal
    {
        private CourtMapInfo info;
        /// <summary>
        /// Real time of the last re-aim, first set at construction, so the first check in
        /// OnGoalEvaluation waits a full updateTick.
        /// </summary>
        private float startTime;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_Finally;
        private static LuaFunction m_Fix_Finally;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;
        /// <summary>
        /// Minimum seconds between re-aims in OnGoalEvaluation.
        /// </summary>
        private float updateTick = 0.2f;
        private static LuaFunction m_Hook_InvokeAction = null;
        public AIGoalKeepArea()
        {
            this.goalName = "AIGoalKeepArea";
            this.startTime = Time.realtimeSinceStartup;
        }

        public override void Finally()
        {
            LuaFunction function = m_Hook_Finally;
            if (function != null)
            {
                function.Call(new object[] { this });
                return;
            }
            function = m_Fix_Finally;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            base.control.Stop();
            if (base.control.GetCharacterBehaviour() == CharacterBehaviour.ID.Defstance)
            {
                // Stop above halts control, so a defender in Defstance has its CharacterMove
                // restarted here.
                base.character.fsm.GetComponent<CharacterMove>().StartMove();
            }
        }

        public override void InvokeAction()
        {
            LuaFunction function = m_Hook_InvokeAction;
            if (function != null)
            {
                function.Call(new object[] { this });
                return;
            }
            function = m_Fix_InvokeAction;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            this.info = AIDataWarehouse.Instance.GetCourtMapByGamePosition(base.character.gamePosition);
            Character myTarget = AIControlUtil.GetMyTarget(base.character);
            Vector3 vector = myTarget.position.YZero() - base.rim.position.YZero();
            // If the target stands directly over the rim, the flattened vector is zero, Unity's
            // Normalize leaves it zero, and the point below becomes the rim itself.
            vector.Normalize();
            // The point is INGAME_CENTER_MAX_DEFENSE_DISTANCE minus the target's radius from the
            // rim, toward the target. If that constant were 4 and the radius 0.5, it would lie 3.5
            // units out.
            Vector3 targetPoint = base.rim.position.YZero() + (vector * (AIControlUtil.INGAME_CENTER_MAX_DEFENSE_DISTANCE - myTarget.radius));
            if (!AIControlUtil.CloseEnough(base.character.position, targetPoint))
            {
                base.control.MoveTarget(targetPoint);
            }
            else
            {
                // Already at the point, so any movement direction is cleared.
                base.control.MoveDir(Vector3.zero);
            }
        }

        public override AIGoal.AIGOALSTATE OnGoalEvaluation()
        {
            LuaFunction function = m_Hook_OnGoalEvaluation;
            if (function != null)
            {
                // When a hook is set, its first return value is cast to the goal state.
                return (AIGoal.AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnGoalEvaluation;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            if ((Time.realtimeSinceStartup - this.startTime) > this.updateTick)
            {
                this.startTime = Time.realtimeSinceStartup;
                Character myTarget = AIControlUtil.GetMyTarget(base.character);
                Vector3 vector = myTarget.position.YZero() - base.rim.position.YZero();
                vector.Normalize();
                Vector3 targetPoint = base.rim.position.YZero() + (vector * (AIControlUtil.INGAME_CENTER_MAX_DEFENSE_DISTANCE - myTarget.radius));
                if (AIControlUtil.CloseEnough(base.character.position, targetPoint))
                {
                    base.control.Stop();
                    // Turns the defender to face along the rim-to-target direction, toward the
                    // player it guards.
                    base.character.state.yaw = (myTarget.position - base.rim.position).Yaw();
                    return AIGOALSTATE.COMPLETE;
                }
                base.control.MoveTarget(targetPoint);
            }
            return AIGOALSTATE.INCOMPLETE;
        }
    }
}
