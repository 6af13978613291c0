/*
 * Turns DQN outputs into team-level strategy commands for one AI-controlled character.
 * UpdateAction is called with a state name. For "teamattack" it queries the net with features from
 * the matching extractor, delays and spaces the chosen actions through ActionIndexQueue, and
 * passes each action that reaches the front to ApplyAction. ApplyAction turns an attack action
 * into a pass or screen command in AttackCommand and AttackCommandTarget, and records a defense
 * action in NowDefenseAction. GetMatchOpponentIndex and GetMatchOpponent decode that defense
 * action into marking assignments. ClearState wipes all of this when the state changes or a
 * command does not concern this character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FB.RLFeature;
using FB.RLActionHandler;

namespace FB
{
	public class RLStrategyActionCharacter
	{
		public string NowState { get; set; }

		public int Team { get; set; }

		public int NowDefenseAction { get; set; }

		public RLStrategyActionCharacter(DeepLearningAIController owner, int team, RLConfigItem config)
		{
			this.Team = team;
			this.Owner = owner;
			this.ActionIndexQueue = new Queue<int>();
			// ClearState empties ActionIndexQueue, so the queue must exist first.
			this.ClearState();
			this.Extractors = new Dictionary<string, IExtractor>
			{
				{
					"teamattack",
					new TeamAttackExtractor(team, 3)
				}
			};
			foreach (string key in this.Extractors.Keys)
			{
				// Net names carry the suffix "_3", the same one UpdateAction uses when querying.
				string name = key + "_3";
				DQNNet.Instance.InitNet(name);
			}
			this.config = config;
		}

		/// <summary>
		/// Builds a new JSON object with the same top-level keys and values; data must be an object
		/// because its keys are read through IDictionary.
		/// </summary>
		private JsonData GetCopy(JsonData data)
		{
			JsonData jsonData = new JsonData();
			jsonData.SetJsonType(JsonType.Object);
			foreach (string key in ((IDictionary)data).Keys)
			{
				jsonData[key] = data[key];
			}
			return jsonData;
		}

		public void ClearState()
		{
			this.NowDefenseAction = -1;
			this.AttackCommandTarget = null;
			this.ActionIndexQueue.Clear();
		}

		public string GetConfigName(string nowState)
        {
            if (nowState == "teamdefense")
			{
				return "defense";
				
			}
			return "attack";
		}

		public void UpdateAction(string nowState, bool needAction)
		{
			// Both names map to null, so no net is queried outside team attack.
			if (nowState == "null" || nowState == "teamdefense")
			{
				nowState = null;
			}
			if (nowState != this.NowState)
			{
				this.NowState = nowState;
				this.ClearState();
			}
			if (this.NowState != null && needAction)
			{
				string name = nowState + "_3";
				float[] output = DQNNet.Instance.Query(name, this.Extractors[this.NowState].GetFeature(null), RLStrategyActionCharacter.ACTION_COUNT[this.NowState]);
				int bestAction = IRLActionHandler.ArgMax(output);
				// Config is looked up as "attack" for every state except "teamdefense".
				int delay = this.config.ItemSubDict[GetConfigName(nowState)].delay;
				// The queue is padded to delay entries. When exactly delay entries remain, the
				// best action and 2*ignore blanks are added, then one entry is popped. With delay
				// 2 and ignore 1, calls 1 and 2 pop -1, call 3 applies the action chosen in call
				// 1, and after that one action is applied every third call. Net outputs from calls
				// that find more than delay entries are discarded.
				while (this.ActionIndexQueue.Count < delay)
				{
					this.ActionIndexQueue.Enqueue(-1);
				}
				if (this.ActionIndexQueue.Count == delay)
				{
					int ignore = this.config.ItemSubDict[GetConfigName(nowState)].ignore;
					ignore *= 2;
					this.ActionIndexQueue.Enqueue(bestAction);
					for (int i = 1; i <= ignore; i++)
					{
						this.ActionIndexQueue.Enqueue(-1);
					}
				}
				int actionIndex = this.ActionIndexQueue.Dequeue();
				if (actionIndex >= 0)
				{
					this.ApplyAction(actionIndex);
				}
			}
		}

		/// <summary>
		/// Orders characters by heightIndex, then by charID, so every method sees the same roster
		/// order.
		/// </summary>
		public int compare(Character x, Character y)
		{
			if (x.heightIndex.CompareTo(y.heightIndex) == 0)
			{
				return x.charID.CompareTo(y.charID);
			}
			return x.heightIndex.CompareTo(y.heightIndex);
		}

		public int GetMatchOpponentIndex(Character user)
		{
			List<Character> teammates = new List<Character>(Character.GetAllByTeam(this.Team));
			List<Character> opponents = new List<Character>(Character.GetAllByTeam(1 - this.Team));
			teammates.Sort((Character x, Character y) => this.compare(x, y));
			opponents.Sort((Character x, Character y) => this.compare(x, y));
			// With no defense action, the user marks the opponent at the same sorted index.
			if (this.NowDefenseAction == -1)
			{
				for (int i = 0; i < teammates.Count; i++)
				{
					if (teammates[i] == user)
					{
						return i;
					}
				}
			}
			// NowDefenseAction is read as base-3 digits, lowest first, one per sorted teammate.
			// For example, 14 = 2 + 1*3 + 1*9 assigns opponent indices 2, 1 and 1 to the first
			// three teammates.
			int defenseAction = this.NowDefenseAction;
			for (int j = 0; j < teammates.Count; j++)
			{
				if (teammates[j] == user)
				{
					return defenseAction % 3;
				}
				defenseAction /= 3;
			}
			// 4 means the user is not on Team.
			return 4;
		}

		public Character GetMatchOpponent(Character user)
		{
			List<Character> teammates = new List<Character>(Character.GetAllByTeam(this.Team));
			List<Character> opponents = new List<Character>(Character.GetAllByTeam(1 - this.Team));
			teammates.Sort((Character x, Character y) => this.compare(x, y));
			opponents.Sort((Character x, Character y) => this.compare(x, y));
			if (this.NowDefenseAction == -1)
			{
				for (int i = 0; i < teammates.Count; i++)
				{
					if (teammates[i] == user)
					{
						return opponents[i];
					}
				}
			}
			int defenseAction = this.NowDefenseAction;
			for (int j = 0; j < teammates.Count; j++)
			{
				if (teammates[j] == user)
				{
					// Assumes the decoded digit is a valid index into opponents.
					return opponents[defenseAction % 3];
				}
				defenseAction /= 3;
			}
			return null;
		}

		public void ApplyAction(int action)
		{
			string nowState = this.NowState;
			if (nowState != null)
			{
				if (!(nowState == "teamattack"))
				{
					if (nowState == "teamdefense")
					{
						this.NowDefenseAction = action;
					}
				}
				else
				{
					Character owner = Singleton<Ball>.Instance.owner;
					// Action 0, or any action while the ball is loose or held by the other team,
					// clears the command.
					if (action >= 1 && owner != null && owner.team == this.Team)
					{
						List<Character> list = new List<Character>(Character.GetAllByTeam(this.Team));
						list.Sort((Character x, Character y) => this.compare(x, y));
						Character firstOther = null;
						Character secondOther = null;
						// Collects the first non-owner teammate in sorted order and the last one
						// found after it.
						foreach (Character teammate in list)
						{
							if (owner != teammate)
							{
								if (firstOther == null)
								{
									firstOther = teammate;
								}
								else
								{
									secondOther = teammate;
								}
							}
						}
						// Odd actions target the first other teammate and even ones the second: 1
						// is PASS to the first, 2 PASS to the second, 3 SCREEN with the first, 4
						// SCREEN with the second.
						if (action % 2 == 1)
						{
							this.AttackCommandTarget = firstOther;
						}
						else
						{
							this.AttackCommandTarget = secondOther;
						}
						if (action < 3)
						{
							this.AttackCommand = RLStrategyActionCharacter.AttackCommandType.PASS;
						}
						else
						{
							this.AttackCommand = RLStrategyActionCharacter.AttackCommandType.SCREEN;
						}
						// The command persists only when this controller's user is the ball owner
						// for a pass or the target for a screen.
						if ((this.AttackCommand == RLStrategyActionCharacter.AttackCommandType.PASS && owner != this.Owner.user) || (this.AttackCommand == RLStrategyActionCharacter.AttackCommandType.SCREEN && this.AttackCommandTarget != this.Owner.user))
						{
							this.ClearState();
						}
					}
					else
					{
						this.ClearState();
					}
				}
			}
		}

		public Character AttackCommandTarget;

		public RLStrategyActionCharacter.AttackCommandType AttackCommand;

		private DeepLearningAIController Owner;

		public Dictionary<string, IExtractor> Extractors;

		/// <summary>
		/// Output sizes per net; 27 covers three base-3 digits for the defense assignment.
		/// </summary>
		public static Dictionary<string, int> ACTION_COUNT = new Dictionary<string, int>
		{
			{
				"teamattack",
				5
			},
			{
				"teamdefense",
				27
			}
		};

		/// <summary>
		/// Pending action indices, with -1 as a blank slot that applies nothing.
		/// </summary>
		public Queue<int> ActionIndexQueue;

		public RLConfigItem config;

		public float lastUpdateTime = -1f;

		public enum AttackCommandType
		{
			PASS,
			SCREEN,
			AREA
		}
	}
}
