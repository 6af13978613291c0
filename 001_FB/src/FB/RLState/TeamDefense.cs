/*
 * TeamDefense is the team-level state while the other side has the ball; 1 - Team assumes teams
 * numbered 0 and 1. It stays while the opponent holds or receives the ball and becomes TeamAttack
 * once the ball is held otherwise. It returns null for other ball states and accepts every
 * behaviour.
 */
using UnityEngine;

namespace FB.RLState
{
	public class TeamDefense : IRLState
	{
		public TeamDefense(int team) : base(null)
		{
			this.Team = team;
		}

		public int Team { get; set; }

		public override IRLState GetNextState()
		{
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
			{
				return null;
			}
			if (IRLState.JudgeBallTeam() == 1 - this.Team)
			{
				return this;
			}
			Ball instance = Singleton<Ball>.Instance;
			Character owner = instance.owner;
			if (instance.state.behaviour == BallBehaviour.ID.OWNED)
			{
				return new TeamAttack(this.Team);
			}
			if (instance.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				return null;
			}
			if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
			{
				return null;
			}
			return null;
		}

		public override bool CanReceiveAction(CharacterState state)
		{
			return true;
		}
	}
}
