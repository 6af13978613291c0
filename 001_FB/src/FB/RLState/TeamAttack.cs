/*
 * TeamAttack is the team-level state for the side that has or is receiving the ball, keyed by team
 * number rather than by character. It stays while JudgeBallTeam reports its team and turns into
 * TeamDefense when another holder appears. It returns null otherwise and accepts every behaviour.
 */
using UnityEngine;

namespace FB.RLState
{
	public class TeamAttack : IRLState
	{
		public TeamAttack(int team) : base(null)
		{
			this.Team = team;
		}

		public int Team { get; set; }

		public override IRLState GetNextState()
		{
			Character owner = Singleton<Ball>.Instance.owner;
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
			{
				return null;
			}
			if (IRLState.JudgeBallTeam() != this.Team)
			{
				if (owner != null)
				{
					return new TeamDefense(this.Team);
				}
				if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
				{
					return null;
				}
				if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
				{
					return null;
				}
				return null;
			}
			else
			{
				return this;
			}
		}

		public override bool CanReceiveAction(CharacterState state)
		{
			return true;
		}
	}
}
