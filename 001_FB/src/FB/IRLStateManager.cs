/*
 * Holds one character's current RL state and advances it on each Update call: a subclass supplies
 * the starting state through InitState, and each later call asks that state for its successor.
 */
using System;
using System.Collections.Generic;
using FB.RLState;

namespace FB
{
	abstract class IRLStateManager
	{
		private float lastRequestTime = -1;
		public IRLState NowState{ get; set; }
		public HashSet<IRLState> WaitingResultSet{ get; set;}
		public Character User;

		public IRLStateManager(Character user)
		{
			User = user;
			WaitingResultSet = new HashSet<IRLState>();
		}

		public string StateName 
		{ 
			get
			{
				return NowState == null ? "null" : NowState.GetType().Name.ToLower();
			}
		}
		public string RawStateName 
		{ 
			get
			{
				return NowState == null ? "null" : NowState.GetType().Name;
			}
		}
		public void Update()
		{
			if (NowState == null)
			{
				// If InitState leaves NowState null, nothing happens this tick and the next Update
				// tries again.
				this.InitState();
			}

			if (NowState != null)
			{
				var nextState = NowState.GetNextState();
				if (nextState != NowState)
				{
					NowState = nextState;
					// A state switch resets lastRequestTime to its -1 starting value.
					lastRequestTime = -1;
				}
			}
		}

		public abstract void InitState();
		public abstract bool ShouldSend();
	}
}
