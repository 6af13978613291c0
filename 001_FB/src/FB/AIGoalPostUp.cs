/*
 * Drives a post-up: InvokeAction starts it through control, and each evaluation waits out the
 * dribble delay, then queues an AIGoalPostSpin subgoal and reports complete on the following
 * evaluation. OnLeaveGoal cancels the post-up. Each overridden method defers to a static Lua hook
 * that replaces its body, or runs a Lua fix first.
 */
using UnityEngine;
using LuaInterface;
namespace FB {
internal class AIGoalPostUp : AIGoal {

    static LuaFunction m_Hook_InvokeAction = null;
    static LuaFunction m_Fix_InvokeAction;
    static LuaFunction m_Hook_OnGoalEvaluation;
    static LuaFunction m_Fix_OnGoalEvaluation;
    static LuaFunction m_Hook_OnLeaveGoal;
    static LuaFunction m_Fix_OnLeaveGoal;

    //连续运球的延迟时间

    float delayTime = 2.0f;

    float startTime;        //初始化时间

    /// <summary>
    /// level moves from 0 to 1 only once, in OnGoalEvaluation, right after the spin subgoal is
    /// added.
    /// </summary>
    int level = 0;          //状态  0 运球   1 转身

    //构造函数
    public AIGoalPostUp() {
        goalName = "AIGoalPostUp";

        // Timing starts at construction, not at InvokeAction, so any wait before the goal runs
        // counts toward delayTime.
        startTime = Time.realtimeSinceStartup;
    }

    //执行
    public override void InvokeAction() {
		if (m_Hook_InvokeAction != null)	{m_Hook_InvokeAction.Call(this);return;} else if (m_Fix_InvokeAction != null) {m_Fix_InvokeAction.Call(this);}
        control.PostUp();
    }

    /// <summary>
    /// 评估
    /// </summary>
    public override AIGOALSTATE OnGoalEvaluation() {
		if (m_Hook_OnGoalEvaluation != null)	{return (AIGOALSTATE)m_Hook_OnGoalEvaluation.Call(this)[0];} else if (m_Fix_OnGoalEvaluation != null) {m_Fix_OnGoalEvaluation.Call(this);}
        //状态为0 运球一定时间后, 结束动作
        if (level == 0) {
            float curTime = Time.realtimeSinceStartup;
            // For example, startTime 10.0 and curTime 12.1 give 2.1 > 2.0, so the spin is queued.
            if (curTime - startTime > delayTime) {
                AddSubGoal(new AIGoalPostSpin());
                level = 1;
                return AIGOALSTATE.INCOMPLETE;
            }
        }else {
            return AIGOALSTATE.COMPLETE;
        }
        
        return AIGOALSTATE.INCOMPLETE;
    }

    //退出动作
    public override void OnLeaveGoal() {
		if (m_Hook_OnLeaveGoal != null)	{m_Hook_OnLeaveGoal.Call(this);return;} else if (m_Fix_OnLeaveGoal != null) {m_Fix_OnLeaveGoal.Call(this);}
        if (control) {
            control.CancelPostup();
        }
    }


}
}
