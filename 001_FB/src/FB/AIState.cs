/*
 * Base for an AI state that drives one character through goals. DoLogic is the per-tick entry
 * point. It stops while the character cannot take input, activates a goal if none is set,
 * processes the current goal and records the result. UpdateAIState then restarts the cycle when
 * that result is COMPLETE or FAIL. Each activation rolls a new prob and lets the subclass's
 * MakeSequence pick curGoal. OnEnter must run before DoLogic, since it binds the character and its
 * control.
 */
using UnityEngine;

namespace FB
{
	internal abstract class AIState
	{
		/// <summary>
		/// A single planner shared by every state instance.
		/// </summary>
		public static PathPlanner planner = new PathPlanner();

		private static LuaInterface.LuaFunction m_Hook_UpdateAIState = null;
		private static LuaInterface.LuaFunction m_Fix_UpdateAIState = null;
		private static LuaInterface.LuaFunction m_Hook_OnEnter = null;
		private static LuaInterface.LuaFunction m_Fix_OnEnter = null;
		private static LuaInterface.LuaFunction m_Hook_OnLeave = null;
		private static LuaInterface.LuaFunction m_Fix_OnLeave = null;
		private static LuaInterface.LuaFunction m_Hook_DoLogic = null;
		private static LuaInterface.LuaFunction m_Fix_DoLogic = null;
		private static LuaInterface.LuaFunction m_Hook_MakeSequence = null;
		private static LuaInterface.LuaFunction m_Fix_MakeSequence = null;
		private static LuaInterface.LuaFunction m_Hook_Activate = null;
		private static LuaInterface.LuaFunction m_Fix_Activate = null;
	
		/// <summary>
		/// Read once when the state object is constructed, unlike rim, which reads the stage on
		/// each access.
		/// </summary>
		public Ball ball = Singleton<Ball>.Instance;
		public Transform rim
		{
			get	{ return Singleton<Stage>.Instance.rim;	}
		}
		
		public Character character;
		public string aiStateName;
		public string directive;

		public AIBehaviourControl control;
		
		/// <summary>
		/// Random roll from 0 to 100, refreshed just before each MakeSequence call.
		/// </summary>
		public float prob;
		
		public AIGoal curGoal;

		public AIGoal.AIGOALSTATE _state;

		public virtual void UpdateAIState()
        {
            if(m_Hook_UpdateAIState != null)
            {
                m_Hook_UpdateAIState.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_UpdateAIState != null)
            {
                m_Fix_UpdateAIState.Call(new object[]{this});
            }
                
			if(_state == AIGoal.AIGOALSTATE.COMPLETE ||
				_state == AIGoal.AIGOALSTATE.FAIL)
			{
				_state = AIGoal.AIGOALSTATE.INCOMPLETE;
				Activate();
			}

		}
		
		public virtual void OnEnter(Character character)
		{
		    if(m_Hook_OnEnter != null)
            {
                m_Hook_OnEnter.Call(new object[]{this, character});
                return;
            }
            
            if(m_Fix_OnEnter != null)
            {
                m_Fix_OnEnter.Call(new object[]{this, character});
            }
                
			this.character = character;
			// control is null when the character has no AIBehaviourControl component.
			control = character.GetComponent<AIBehaviourControl>();
			curGoal = null;
	    }

		public virtual void OnLeave()
		{
		    if(m_Hook_OnLeave != null)
            {
                m_Hook_OnLeave.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_OnLeave != null)
            {
                m_Fix_OnLeave.Call(new object[]{this});
            }
                
		    if(curGoal != null)
		    {
				// The goal is destroyed and dropped, so a later DoLogic activates a new one.
				curGoal.OnDestroy();
		        curGoal = null;
		    }
	    }

		public void DoLogic()
	    {
	        if(m_Hook_DoLogic != null)
            {
                m_Hook_DoLogic.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_DoLogic != null)
            {
                m_Fix_DoLogic.Call(new object[]{this});
            }
                
	        if(!AIControlUtil.IsInputPossible(character))
			{
				return;
			}

			// If MakeSequence leaves curGoal null, Activate runs again on every tick.
			if(curGoal == null)
			{
				Activate();
			}

			if(curGoal != null)
			{
				_state = curGoal.Process();
			}

			UpdateAIState();
	    }

		public virtual bool MakeSequence()
		{
		    if(m_Hook_MakeSequence != null)
            {
                return System.Convert.ToBoolean(m_Hook_MakeSequence.Call(new object[]{this})[0]);
            }
            
            if(m_Fix_MakeSequence != null)
            {
                m_Fix_MakeSequence.Call(new object[]{this});
            }
                
		    // The base sets no goal; subclasses override this to assign curGoal.
		    return false;
		}
		
		private void Activate()
		{
		    if(m_Hook_Activate != null)
            {
                m_Hook_Activate.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_Activate != null)
            {
                m_Fix_Activate.Call(new object[]{this});
            }
                
			prob = UnityEngine.Random.Range(0f, 100f);

			MakeSequence();

			if(curGoal != null)
			{
				// A goal is activated only if MakeSequence assigned one; its return value is not
				// used here.
				curGoal.Activate();
			}
		}
	}
}
