/*
 * Tracks one character's reinforcement-learning state through the base manager's NowState and
 * decides when that character should ask for a new action. InitState reads the game phase and ball
 * possession to choose a starting state. ShouldSend fires as soon as the character enters a
 * behaviour the current state accepts, and otherwise repeats at most every 0.1 seconds of
 * GameTime.local.
 */
using FB.RLState;
using UnityEngine;

namespace FB
{
	internal class RLPersonStateManager : IRLStateManager
	{
		public RLPersonStateManager(Character user) : base(user)
		{
		}

		public override bool ShouldSend()
		{
			bool result;
			// With no state, or with a current behaviour the state does not accept, nothing is
			// sent.
			if (base.NowState == null || !base.NowState.CanReceiveAction(base.User.state))
			{
				result = false;
			}
			else if (!base.NowState.CanReceiveAction(base.User.prevState))
			{
				// The previous behaviour was not accepted, so this is a fresh entry into an
				// accepted one: send at once and restart the throttle.
				this.lastRequestTime = GameTime.local;
				result = true;
			}
			else
			{
				result = false;
				// A negative lastRequestTime means nothing was sent since the last reset.
				// Otherwise, with a last send at 3.00, a call at 3.05 gives false and a call at
				// 3.12 gives true.
				if (this.lastRequestTime < 0f || GameTime.local - this.lastRequestTime > 0.1f)
				{
					this.lastRequestTime = GameTime.local;
					result = true;
				}
			}
			return result;
		}

		public override void InitState()
		{
			GameBehaviour.ID behaviour = Singleton<GameManager>.Instance.state.behaviour;
			if (behaviour == GameBehaviour.ID.AttackReady || behaviour == GameBehaviour.ID.BallClear || behaviour == GameBehaviour.ID.Playing)  // 根据当前主角色的behaviour
			{
				if (behaviour == GameBehaviour.ID.AttackReady && Singleton<Ball>.Instance.owner == null) // 持球者为null
				{
					return;
				}
				int ballTeam = IRLState.JudgeBallTeam(); // 比赛当前是谁的回合 -1是没人 0是第0队的回合 1是第1队的回合
				Character owner = Singleton<Ball>.Instance.owner;  // 当前球的持有者
				if (ballTeam == -1)
				{
					base.NowState = new FB.RLState.FreeBall(base.User);
				}
				else if (owner == base.User)
				{
					if (behaviour == GameBehaviour.ID.BallClear)
					{
						base.NowState = new BallClear(base.User);
					}
					else if (Singleton<GameManager>.Instance.state.attackTeam == base.User.team)
					{
						base.NowState = new Attack(base.User);
					}
					else
					{
						// The user holds the ball outside BallClear for a team that is not
						// attacking, so no state is chosen.
						return;
					}
				}
				else if (ballTeam == base.User.team)
				{
					// Unlike RLStateManager, a teammate of the ball team gets Assist only when its
					// current behaviour is in the free set; otherwise NowState stays null.
					if (base.User.currentBehaviour != null && RLState.IRLState.CAN_RECEIVE_ACITON_FREE.Contains(base.User.currentBehaviour.charBehavID))
					{
						base.NowState = new FB.RLState.Assist(base.User);
					}
				}
				else
				{
					base.NowState = new Defense(base.User);
				}
			}
		}

		private float lastRequestTime = -1f;
	}
}
