/*
 * A goal whose C# evaluation always reports INCOMPLETE, so only a Lua hook, which runs in place of
 * the method and returns its own state, can give another result. A fix function may run first, but
 * its result is ignored.
 */
using LuaInterface;

namespace FB
{
    internal class AIGoalStepBack : AIGoal
    {
        private static LuaFunction m_Hook_OnSubGoalEvaluation = null;
        private static LuaFunction m_Fix_OnSubGoalEvaluation;
        public AIGoalStepBack()
        {
            this.goalName = "AIGoalStepBack";
        }

        public override AIGoal.AIGOALSTATE OnSubGoalEvaluation()
        {
            LuaFunction function = m_Hook_OnSubGoalEvaluation;
            if (function != null)
            {
                return (AIGoal.AIGOALSTATE)function.Call(new object[] { this })[0];
            }
            function = m_Fix_OnSubGoalEvaluation;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            return AIGoal.AIGOALSTATE.INCOMPLETE;
        }
    }
}
