/*
 * Goal named AIStateAttackReady whose Init adds one position evaluator after the base
 * initialization. A set Lua hook replaces Init entirely, and a set fix runs before it.
 */
namespace FB
{
	class AIStateAttackReady : AIGoal
	{
		private static LuaInterface.LuaFunction m_Hook_Init = null;
		private static LuaInterface.LuaFunction m_Fix_Init;

		public AIStateAttackReady()
		{
			goalName = "AIStateAttackReady";
		}

		public override void Init(Character character)
		{
		    if(m_Hook_Init != null)
            {
                m_Hook_Init.Call(new object[]{this, character});
                return;
            }
            
            if(m_Fix_Init != null)
            {
                m_Fix_Init.Call(new object[]{this, character});
            }
                
			base.Init(character);
			evaluators.Add(new AIGoalEvaluator_Position(this));
		}
	}
}
