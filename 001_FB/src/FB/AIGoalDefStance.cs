/*
 * Holds a defensive stance against the marked player and ends as soon as the matchup stops looking
 * guardable. InvokeAction stops the character and enters the stance on the target's ID. Each
 * evaluation then completes if the target is gone, is closer to the rim than the defender, is over
 * 2 units away, is more than 45 degrees off the defender's direction to the rim, or is over 5
 * units from the rim. OnLeaveGoal restarts movement.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // DFでスタンスを取って待たせるゴール
    class AIGoalDefStance : AIGoal {
        /// <summary>
        /// ID of the marked player, captured in InvokeAction and passed to the stance command.
        /// </summary>
        uint targetId;
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;
        private static LuaFunction m_Hook_OnGoalEvaluation;
        private static LuaFunction m_Fix_OnGoalEvaluation;
        private static LuaFunction m_Hook_OnLeaveGoal;
        private static LuaFunction m_Fix_OnLeaveGoal;

        public AIGoalDefStance() {
            goalName = "AIGoalDefStance";
        }

        override public void InvokeAction() {
            if (m_Hook_InvokeAction != null)
            {
                m_Hook_InvokeAction.Call(this);
            }
            else
            {
                if (m_Fix_InvokeAction != null)
                {
                    m_Fix_InvokeAction.Call(this);
                }
                Character target = AIControlUtil.GetMyTarget(character);
                // With no target nothing is issued, and the next evaluation completes the goal.
                if (target)
                {
                    targetId = target.charID;
                    control.Stop();
                    control.DefStance(targetId);
                }
            }
        }

        override public AIGOALSTATE OnGoalEvaluation() {
            if (m_Hook_OnGoalEvaluation != null)
            {
                return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];
            }
            else
            {
                if (m_Fix_OnGoalEvaluation != null)
                {
                    m_Fix_OnGoalEvaluation.Call(this);
                }

                Character target = AIControlUtil.GetMyTarget(character);
                if(target == null) {
                    return AIGOALSTATE.COMPLETE;
                }

                float targetRimDistance = AIControlUtil.GetRimCharacterDistance(target);
                float characterRimdistance = AIControlUtil.GetRimCharacterDistance(character);

                // The defender must stay between the target and the rim; being farther from the
                // rim than the target ends the goal.
                if (characterRimdistance > targetRimDistance) {
                    return AIGOALSTATE.COMPLETE;
                }

                float distance = AIControlUtil.GetDistance(target, character);
                if(distance > 2) {
                    return AIGOALSTATE.COMPLETE;
                }

                // Both vectors are flattened to the floor so height does not affect the angle.
                Vector3 characterToRim = Stage.Instance.rim.position.YZero() - character.position.YZero();
                Vector3 targetToRim = Stage.Instance.rim.position.YZero() - target.position.YZero();
                // A defender standing directly between the target and the rim gives 0 degrees, and
                // the angle grows as the defender moves off that line.
                float angle = Vector3.Angle(characterToRim, targetToRim);
                if (angle>45) {
                    return AIGOALSTATE.COMPLETE;
                }

                if(targetRimDistance>5) {
                    return AIGOALSTATE.COMPLETE;
                }

                return AIGOALSTATE.INCOMPLETE;
            }
        }

        override public void OnLeaveGoal()
        {
            if (m_Hook_OnLeaveGoal != null)
            {
                m_Hook_OnLeaveGoal.Call(this);
            }
            else
            {
                if (m_Fix_OnLeaveGoal != null)
                {
                    m_Fix_OnLeaveGoal.Call(this);
                }
                if (character)
                {
                    character.fsm.GetComponent<CharacterMove>().StartMove();
                }
            }
        }
    }
}
