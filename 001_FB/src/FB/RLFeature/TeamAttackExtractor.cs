/*
 * Builds a team-wide feature vector with no single user. For each player of Team, then each
 * opponent, both sorted by compare, it adds scaled position, rim distance and facing. Own players
 * also get five position slots, ball ownership, shot percentage, and three-point and screen flags,
 * while opponents get a steal flag. Ball, clock and game-state features and a random value close
 * the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FB;
using FB.RLFeature;
using LuaInterface;

namespace FB.RLFeature
{
	public class TeamAttackExtractor : IExtractor
	{
		public int Team;

		static LuaFunction m_Fix_GetFeature = null;

		public TeamAttackExtractor (int team, int playerCount) : base(null, playerCount)
		{
			this.Team = team;
		}

		public override List<float> GetFeature(RLActionHandler.IRLActionHandler actionHandler) 
		{
			if (m_Hook_GetFeature != null) {
				return m_Hook_GetFeature.Call(this, actionHandler)[0] as List<float>;
			}

			if (m_Fix_GetFeature != null) {
				m_Fix_GetFeature.Call(this, actionHandler);
			}
			
			List<float> ret = new List<float>();
			List<Character> charList = new List<Character>();

			List<Character> thisTeamList = Character.GetAllByTeam(this.Team);
			thisTeamList.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			charList.AddRange(thisTeamList);

			// The opposing side is taken as 1 - Team, so teams are numbered 0 and 1.
			List<Character> oppoTeamList = Character.GetAllByTeam(1 - this.Team);
			oppoTeamList.Sort(delegate(Character x, Character y) {return this.compare(x, y);});
			charList.AddRange(oppoTeamList);

			Character ballOwner = this.GetBallOwner();


			foreach (Character character in charList) 
			{
				if (character == null)
				{
					continue;
				}

				ret.Add(character.position.x / 7.5f);
				ret.Add(character.position.z / 13.78f);
				ret.Add((float)this.GetBaseketDistance(character) / 12f);
				// The constant converts degrees to radians; encoding yaw as sine and cosine keeps
				// 359 and 1 degree close together.
				ret.Add(Mathf.Sin(0.017453292f * character.yaw));
				ret.Add(Mathf.Cos(0.017453292f * character.yaw));

				if (character.team == Team)
				{
					ret.AddRange(this.GetOneHotFeature(character));
					ret.Add(Convert.ToSingle(character == ballOwner));
					ret.Add(character.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0f) / 100f);
					ret.Add(Convert.ToSingle(character.IsThreePoint()));
					ret.Add(Convert.ToSingle(character.state.behaviour == CharacterBehaviour.ID.OffenceScreen));
				} 
				else
				{
					ret.Add(IExtractor.GetCanSteal(character));
				}
			}

			// In 3v3 the list has 3 × 14 + 3 × 6 + 11 = 71 entries, fewer if a null character is
			// skipped.
			ret.Add(this.GetCannotDribble(ballOwner));
			ret.Add(this.GetAttackRemainTime() / 20f);
			ret.Add(Singleton<Ball>.Instance.position.x / 7.5f);
			ret.Add(Singleton<Ball>.Instance.position.y / 3.8f);
			ret.Add(Singleton<Ball>.Instance.position.z / 13.78f);

			ret.AddRange(this.GetGameStateOneHot());
 			ret.Add(UnityEngine.Random.value);
			return ret;
		}

		static LuaFunction m_Hook_GetFeature = null;
	}
}
