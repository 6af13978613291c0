/*
 * Runs the team-level state machine for the user's team, switching between TeamAttack and
 * TeamDefense, and decides when a strategy request is due. Update initialises and advances the
 * state the same way RLStateManager does. ShouldSend throttles requests to every 0.2 seconds in
 * attack and 0.1 seconds in defense, and the timer resets on every state change.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using FB.RLState;
using FB.RLFeature;
using LuaInterface;

namespace FB
{
	internal class RLStrategyStateManager : IRLStateManager
	{
		public int Team { get; set; }

		public RLStrategyStateManager(Character user) : base(user)
		{
			this.Team = user.team;
		}

		public override bool ShouldSend()
		{
			if (this.NowState == null)
			{
				return false;
			}
			float interval = 0.1f;
			if (this.NowState is TeamAttack)
			{
				interval = 0.2f;
				List<Character> allByTeam = Character.GetAllByTeam(this.Team);
				// No attack request is sent while any teammate is screening or the ball holder is
				// in a behaviour outside the attacking set.
				foreach (Character character in allByTeam)
				{
					if (character.state.behaviour == CharacterBehaviour.ID.OffenceScreen)
					{
						return false;
					}
				}
				Character owner = Singleton<Ball>.Instance.owner;
				if (owner == null || !IRLState.CAN_RECEIVE_ACTION_BEHAVIOUR_ATTACKING.Contains(owner.state.behaviour))
				{
					return false;
				}
			}
			// In attack, requests pause while the user's strategy character still holds a command
			// target.
			if (this.NowState is TeamDefense || (this.NowState is TeamAttack && DeepLearningAIController.GetRLStrategyActionCharacter(User).AttackCommandTarget == null))
			{
				if (GameTime.local - this.lastRequestTime > interval)
				{
					this.lastRequestTime = GameTime.local;
					return true;
				}
			}
			return false;
		}

		public override void InitState()
		{
			GameBehaviour.ID behaviour = Singleton<GameManager>.Instance.state.behaviour;
			if (behaviour == GameBehaviour.ID.AttackReady || behaviour == GameBehaviour.ID.BallClear || behaviour == GameBehaviour.ID.Playing)
			{
				if (behaviour == GameBehaviour.ID.AttackReady && Singleton<Ball>.Instance.owner == null)
				{
					return;
				}
				int ballTeam = IRLState.JudgeBallTeam();
				// No state is set while the ball is unclaimed or while the user's team waits in
				// AttackReady.
				if (ballTeam == -1)
				{
					return;
				}
				if (ballTeam == this.Team)
				{
					if (behaviour == GameBehaviour.ID.AttackReady)
					{
						return;
					}
					this.NowState = new TeamAttack(this.Team);
					return;
				}
				else
				{
					this.NowState = new TeamDefense(this.Team);
					return;
				}
			}
		}

		public void Update()
		{
			bool needInit = this.NowState == null;
			if (needInit)
			{
				this.InitState();
			}
			if (this.NowState != null)
			{
				IRLState nextState = this.NowState.GetNextState();
				if (nextState != this.NowState)
				{
					this.NowState = nextState;
					this.lastRequestTime = -1f;
				}
			}
		}

		private float lastRequestTime = -1f;
	}
}
