/*
 * Base for extractors that turn the live game into float feature lists for one character, User;
 * subclasses build the list in GetFeature from the helpers here. Team lists are sorted with
 * compare, by heightIndex then charID, so each player lands in a stable slot. Helpers also give
 * one-hot encodings of game state, position and role rank, plus normal samples via the polar
 * method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FB;
using FE;

namespace FB.RLFeature
{
	public abstract class IExtractor
	{
		protected static bool IS_GLOBAL_FEATURE = false;
		protected static bool IS_SECOND_EDITION = false;

		public float GaussianMean;
		public float GaussianError;

		/// <summary>
		/// Rebounding preference by position, where the highest value wins in FindBestPlayerIndex:
		/// C first, PG last.
		/// </summary>
		private static Dictionary<Character.GamePosition, int> REBOUNDER_VALUE = new Dictionary<Character.GamePosition, int>
		{
			{ Character.GamePosition.C, 5 },
			{ Character.GamePosition.PF, 4 },
			{ Character.GamePosition.SF, 3 },
			{ Character.GamePosition.SG, 2 },
			{ Character.GamePosition.PG, 1 }
		};

		/// <summary>
		/// Shooting preference, SG first and C last, used after the rebounder has been removed.
		/// </summary>
		private static Dictionary<Character.GamePosition, int> SHOOTER_VALUE = new Dictionary<Character.GamePosition, int>
		{
			{ Character.GamePosition.SG, 5 },
			{ Character.GamePosition.SF, 4 },
			{ Character.GamePosition.PG, 3 },
			{ Character.GamePosition.PF, 2 },
			{ Character.GamePosition.C, 1 }
		};

		public Character User { get; set; }
		public int PlayerCount { get; set; }

		public IExtractor(Character user, int playerCount)
		{
			User = user;
			PlayerCount = playerCount;
		}

		public abstract List<float> GetFeature(RLActionHandler.IRLActionHandler actionHandler);

		public Character GetNearestTeammate()
		{
			List<Character> teamList = Character.GetAllByTeam(User.team);
			// User doubles as a not-found marker, so with no other teammate the method returns
			// User itself.
			Character nearest = User;
			foreach (Character character in teamList)
			{
				if (character != User)
				{
					if (nearest == User || Vector3.Distance(User.position, character.position) < Vector3.Distance(User.position, nearest.position))
					{
						nearest = character;
					}
				}
			}
			return nearest;
		}

		public List<Character> GetTeammates()
		{
			// This is a new list, so sorting it and removing User leave the list from GetAllByTeam
			// untouched; the sort happens only when StrategyMode is 1.
			List<Character> teammates = new List<Character>(Character.GetAllByTeam(User.team));
			if (RLAIConfig.instance.StrategyMode == 1)
			{
				teammates.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			}
			teammates.Remove(User);
			return teammates;
		}

		public List<Character> GetOpponents()
		{
			List<Character> opponents = new List<Character>(Character.GetAllByTeam(User.opponentTeam));
			opponents.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			return opponents;
		}

		public Character GetNearestOpponent()
		{
			List<Character> opponents = Character.GetAllByTeam(User.opponentTeam);
			Character nearest = null;
			foreach (Character character in opponents)
			{
				if (nearest == null || Vector3.Distance(User.position, character.position) < Vector3.Distance(User.position, nearest.position))
				{
					nearest = character;
				}
			}
			return nearest;
		}

		public float GetBaseketDistance(Character person)
		{
			return Vector3.Distance(FEVectorEx.Y_Zero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(person.position));
		}

		public float GetCannotDribble(Character character)
		{
			// Yields 1 only when the character is keeping the ball, may dribble, has already
			// dribbled, and its Keep behaviour's m_receiveAndShootcancel is false; otherwise it
			// yields 0.
			Dribble dribble = character.skill.GetFBBehaviour<Dribble>();
			Keep keep = character.skill.GetFBBehaviour<Keep>();
			return Convert.ToSingle(character.state.behaviour == CharacterBehaviour.ID.Keep
				&& character.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble)
				&& dribble != null && dribble.dribbled
				&& keep != null && !keep.m_receiveAndShootcancel);
		}

		public Character GetBallOwner()
		{
			// With a loose ball, the nearest opponent stands in as the owner, which is null if
			// there are no opponents.
			if (Singleton<Ball>.Instance.owner != null)
			{
				return Singleton<Ball>.Instance.owner;
			}
			return this.GetNearestOpponent();
		}

		public int compare(Character x, Character y)
		{
			// Orders by heightIndex ascending and breaks ties by charID, so repeated sorts give
			// the same order.
			int result = x.heightIndex.CompareTo(y.heightIndex);
			if (result != 0)
			{
				return result;
			}
			return x.charID.CompareTo(y.charID);
		}

		public Character GetMatchOpponent()
		{
			List<Character> teamList = new List<Character>(Character.GetAllByTeam(User.team));
			List<Character> oppoList = new List<Character>(Character.GetAllByTeam(User.opponentTeam));
			teamList.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			oppoList.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			// Pairs User with the opponent at the same sorted index, so a User second in its team
			// faces the second opponent; returns null when User is not in its team list.
			for (int i = 0; i < teamList.Count; i++)
			{
				if (teamList[i] == User)
				{
					return oppoList[i];
				}
			}
			return null;
		}

		public static float GetCanSteal(Character character)
		{
			Ball ball = Singleton<Ball>.Instance;
			CharacterState state = character.state;
			// Predicts the ball and the character at the moment the steal animation's ball_in
			// event would fire, places the hand at that event's ball offset in world space, and
			// returns 1 if Steal.Determine accepts the steal, else 0.
			CharacterAnimation.Event ballInEvent = CharacterAnimation.Find(character.table.bodyShape, "steal").FindEvent("ball_in");
			Vector3 ballPosition = ball.PredictPosition(state.time + ballInEvent.time, false);
			Vector3 charPosition = character.PredictPosition(state.time + ballInEvent.time);
			Vector3 handPosition = VectorEx.LocalToWorldPoint(charPosition, state.yaw, ballInEvent.ballPosition);
			Vector3 result = Vector3.zero;
			return Convert.ToSingle(Steal.Determine(character, false, charPosition, handPosition, ballPosition, ref result, character.stat.stealArmLength, 5f));
		}

		public List<float> GetGameStateOneHot()
		{
			List<float> ret = new List<float>();
			for (int i = 0; i < 5; i++)
			{
				ret.Add(0f);
			}
			// Slots: 0 AttackReady, 1 BallClear, 2 Playing, 3 GoalIn, 4 ShotclockViolation; any
			// other state leaves all five at zero.
			switch (Singleton<GameManager>.Instance.state.behaviour)
			{
			case GameBehaviour.ID.Playing:
				ret[2] = 1f;
				break;
			case GameBehaviour.ID.BallClear:
				ret[1] = 1f;
				break;
			case GameBehaviour.ID.GoalIn:
				ret[3] = 1f;
				break;
			case GameBehaviour.ID.AttackReady:
				ret[0] = 1f;
				break;
			case GameBehaviour.ID.ShotclockViolation:
				ret[4] = 1f;
				break;
			default:
				break;
			}
			return ret;
		}

		public List<float> GetOneHotFeature(Character character)
		{
			List<float> ret = new List<float>();
			for (int i = 0; i < 5; i++)
			{
				ret.Add(0f);
			}
			// Slots run PG, SG, SF, PF, C; an unlisted position leaves all zeros.
			switch (character.gamePosition)
			{
			case Character.GamePosition.PG:
				ret[0] = 1f;
				break;
			case Character.GamePosition.SG:
				ret[1] = 1f;
				break;
			case Character.GamePosition.SF:
				ret[2] = 1f;
				break;
			case Character.GamePosition.PF:
				ret[3] = 1f;
				break;
			case Character.GamePosition.C:
				ret[4] = 1f;
				break;
			default:
				break;
			}
			return ret;
		}

		private int FindBestPlayerIndex(List<Character> team, Dictionary<Character.GamePosition, int> valueMap)
		{
			int best = 0;
			// Only a strictly higher value replaces the best, so the earliest sorted player wins
			// ties; an empty list returns 0.
			for (int i = 1; i < team.Count; i++)
			{
				if (valueMap[team[i].gamePosition] > valueMap[team[best].gamePosition])
				{
					best = i;
				}
			}
			return best;
		}

		/// <summary>
		/// Uses three slots: rebounder, shooter, everyone else. For example, with C, SG and PG and
		/// User the SG, C is the rebounder and is removed, then SG outranks PG as shooter, so slot
		/// 1 is set.
		/// </summary>
		public List<float> GetOneRankHotFeature(Character character)
		{
			List<Character> teamList = new List<Character>(Character.GetAllByTeam(character.team));
			teamList.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			List<float> ret = new List<float>(new float[3]);
			if (teamList.Count == 1)
			{
				ret[2] = 1f;
				return ret;
			}
			int rebounderIndex = this.FindBestPlayerIndex(teamList, REBOUNDER_VALUE);
			if (teamList[rebounderIndex] == User)
			{
				ret[0] = 1f;
				return ret;
			}
			teamList.RemoveAt(rebounderIndex);
			if (teamList.Count == 1)
			{
				ret[2] = 1f;
				return ret;
			}
			int shooterIndex = this.FindBestPlayerIndex(teamList, SHOOTER_VALUE);
			if (teamList[shooterIndex] == User)
			{
				ret[1] = 1f;
				return ret;
			}
			ret[2] = 1f;
			return ret;
		}

		protected static float getNumberInNormalDistribution(float mean, float std_dev)
		{
			return mean + randomNormalDistribution() * std_dev;
		}

		/// <summary>
		/// Draws points in the square until one falls strictly inside the unit circle and off the
		/// origin, where the log is defined, then scales u to a standard normal sample; v's
		/// matching sample is not used.
		/// </summary>
		private static float randomNormalDistribution()
		{
			float u = 0f;
			float v = 0f;
			float s = 0f;
			float factor = 0f;
			do
			{
				u = UnityEngine.Random.value * 2f - 1f;
				v = UnityEngine.Random.value * 2f - 1f;
				s = u * u + v * v;
			} while (s == 0f || s >= 1f);
			factor = Mathf.Sqrt(-2f * Mathf.Log(s) / s);
			return u * factor;
		}

		/// <summary>
		/// Attack time is capped by match time plus half a second, so 14 s of attack with 3 s of
		/// match left gives 3.5.
		/// </summary>
		protected float GetAttackRemainTime()
		{
			return Mathf.Min(Singleton<GameManager>.Instance.state.attackRemainTime, Singleton<GameManager>.Instance.state.matchRemainTime + 0.5f);
		}
	}
}
