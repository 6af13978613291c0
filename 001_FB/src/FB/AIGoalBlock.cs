/*
 * Makes the AI character block: it turns toward the attacker, then calls the control's block
 * command, and a Lua hook can replace the whole action.
 */
using UnityEngine;
using LuaInterface;

namespace FB {
    // AIが相手の攻撃に対してブロックをおこなうゴール
    class AIGoalBlock : AIGoal {
        private static LuaFunction m_Hook_InvokeAction = null;
        private static LuaFunction m_Fix_InvokeAction;

        public AIGoalBlock() {
            goalName = "AIGoalBlock";
        }

        override public void InvokeAction() {
            // A set hook replaces the whole body, while the fix function only runs before the C#
            // body.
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
                AIControlUtil.FaceToAttacker(character);
                this.control.Block();
            }
        }
    }
}
