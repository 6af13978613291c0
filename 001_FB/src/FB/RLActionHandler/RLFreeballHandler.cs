/*
 * Picks the immediate action for an AI character while no one holds the ball. The constructor
 * builds two action tables from config: ActionMeta for the learned model, with metas that share a
 * press merged, and ImmeActionDict of rule-driven actions keyed by skill ID. TryImmeAction then
 * tries rule actions in a fixed priority, using IsNearestFromBall and ShouldMoveForwardBall, and
 * stores its choice in nowAction. Every method can be replaced or preceded by a Lua function held
 * in its static hook and fix fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using LuaInterface;

// 处理自由球（无人控球）状态
namespace FB.RLActionHandler {
	public class RLFreeballHandler : IRLActionHandler {
		/// <summary>
		/// These hold the times of the last declined rebound roll, the last declined diving-catch
		/// roll and the last boxout. They are passed back to CheckCanImmiAction and
		/// CheckCanFeverTime on later calls.
		/// </summary>
		float lastForbidReboundTime = -1;
		float lastForbidDivingcatchTime = -1;
		float lastFeverTime = -100.0f;
        static LuaFunction m_Fix_GetName;
        static LuaFunction m_Hook_IsNearestFromBall;
        static LuaFunction m_Fix_IsNearestFromBall;
        static LuaFunction m_Hook_compare;
        static LuaFunction m_Fix_compare;
        static LuaFunction m_Hook_ShouldMoveForwardBall;
        static LuaFunction m_Fix_ShouldMoveForwardBall;
        static LuaFunction m_Hook_TryImmeAction;
        static LuaFunction m_Fix_TryImmeAction;

        /// <summary>
        /// Both skill lists come from config under this handler's name, which is freeball unless a
        /// hook returns another, and each kept meta must name a behaviour the user has.
        /// </summary>
        public RLFreeballHandler (Character user, int playerCount) : base (user, playerCount) {
            var deepLearningSkillSet = new HashSet<int>();
            var probModelModelSkillList = RLAIConfig.instance.ModelSkillListDict[GetName()];
            foreach (var skillID in probModelModelSkillList)
            {
                deepLearningSkillSet.Add(skillID);
            }

            var ruleSkillSet = new HashSet<int>();
            var ruleSkillList = RLAIConfig.instance.RuleSkillListDict[GetName()];
            foreach (var skillID in ruleSkillList)
            {
                ruleSkillSet.Add(skillID);
            }

            ActionMeta = new List<RLActionInputMeta>();
            ImmeActionDict = new Dictionary<int, RLActionInputMeta>();
            foreach (var meta in RLActionLoader.Instance.MetaList) {
                if (deepLearningSkillSet.Contains(meta.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)meta.id) && meta.name != "Passreq") {
                    bool isSamePress = false;
                    // A meta merges into every existing entry with the same press, not just the
                    // first, and is appended only when no entry matched.
                    for (int i = 0; i < ActionMeta.Count; i++) {
                        if (ActionMeta[i].IsSamePress(meta)) {
                            isSamePress = true;
                            ActionMeta[i] = RLActionInputMeta.MergeSamePressMeta(ActionMeta[i], meta);
                        }
                    }
                    if (!isSamePress) {
                        ActionMeta.Add(meta);
                    }
                }
                // The first meta seen for each rule skill ID wins, and later metas with that ID
                // are ignored.
                if (ruleSkillSet.Contains(meta.id) && !ImmeActionDict.ContainsKey(meta.id) && user.IsContainFBBehaviour((CharacterBehaviour.ID)meta.id)) {
                    ImmeActionDict[meta.id] = meta;
                }
            }
        }
		
		public override string GetName () {
            if (m_Hook_GetName != null)
            {
                return Convert.ToString(m_Hook_GetName.Call(this)[0]);
            }
            if (m_Fix_GetName != null)
            {
                m_Fix_GetName.Call(this);
                
            }
            return "freeball";
        }

		// 判断是否当前人是最接近球的
		public bool IsNearestFromBall() {
            if (m_Hook_IsNearestFromBall != null)
            {
                return Convert.ToBoolean(m_Hook_IsNearestFromBall.Call(this)[0]);
            }
            if (m_Fix_IsNearestFromBall != null)
            {
                m_Fix_IsNearestFromBall.Call(this);
                
            }
			// Distance ignores height. On a tie the earlier character in the list stays nearest
			// because the comparison is strict, and an empty list yields false.
			Character nearest = null;
			float distance = -1;
			var chars = Character.GetAll();
			for (int i = 0; i < chars.Count; i++) {
				var d = (chars[i].position - Singleton<Ball>.Instance.position).YZero().magnitude;
				if (nearest == null || d < distance) {
					distance = d;
					nearest = chars[i];
				}
			}
			return nearest == User;
		}

		private Dictionary<int, RLActionInputMeta> ImmeActionDict;
		public int compare(Character x, Character y) {
            if (m_Hook_compare != null)
            {
                return Convert.ToInt32(m_Hook_compare.Call(this, x, y)[0]);
            }
            if (m_Fix_compare != null)
            {
                m_Fix_compare.Call(this, x, y);
                
            }
			// Orders by heightIndex, then by charID, so two characters compare equal only when
			// both values match.
			int z = x.heightIndex.CompareTo(y.heightIndex);
			if (0 != z) {
				return z;
			} else {
				return x.charID.CompareTo(y.charID);
			}
		}
		
		// 根据状态判断是否应该主动上前追球
		public bool ShouldMoveForwardBall () {
            if (m_Hook_ShouldMoveForwardBall != null)
            {
                return Convert.ToBoolean(m_Hook_ShouldMoveForwardBall.Call(this)[0]);
            }
            if (m_Fix_ShouldMoveForwardBall != null)
            {
                m_Fix_ShouldMoveForwardBall.Call(this);
                
            }
			var ball = Singleton<Ball>.Instance.position;
			// With the ball within 1 unit of the free-throw spot horizontally and above height
			// 1.5, only the teammate that sorts last moves in, meaning the highest heightIndex and
			// then the highest charID.
			if ((ball - Define.POS_FREETHROW).YZero().magnitude < 1f && ball.y > 1.5f) {
				var chars = new List<Character>(Character.GetAllByTeam(User.team));
				chars.Sort((x, y) => {
                    return compare (x, y);
				});
				if (chars.Last () == User) {
					return true;
				}
			}
			// In team play, a ball below 1.5 is chased only by the nearest character, and never by
			// a PG or an SG.
			if (PlayerCount > 1 &&
				ball.y < 1.5f &&
				User.gamePosition != Character.GamePosition.PG &&
				User.gamePosition != Character.GamePosition.SG &&
				IsNearestFromBall()) {
				return true;
			}
			// When alone on a team, the character chases whenever the nearest opponent is over 3
			// away. Otherwise it chases only a ball at or below height 1 that is horizontally
			// closer to it than to the opponent.
			if (PlayerCount == 1) {
				if (GetNearestOpponentDistance(User) > 3f) {
					return true;
				}
				if (ball.y > 1f) {
					return false;
				}
				var opp = Character.GetByTeam(User.opponentTeam);
				if ((opp.position - ball).Y_Zero().magnitude > (User.position - ball).Y_Zero().magnitude) {
					return true;
				}
			}
			return false;
		}

        public override bool TryImmeAction()
        {
            if (m_Hook_TryImmeAction != null)
            {
                return Convert.ToBoolean(m_Hook_TryImmeAction.Call(this)[0]);
            }
            if (m_Fix_TryImmeAction != null)
            {
                m_Fix_TryImmeAction.Call(this);
                
            }
            //投篮时靠近篮筐则强力卡位
			if (CheckCanFeverTime(lastFeverTime)
				&& ImmeActionDict.ContainsKey(312)
				&& User.skill.CanFBBehaviour(CharacterBehaviour.ID.PowerBoxout)
                && Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT
                && Vector3.Distance(Singleton<Stage>.Instance.rim.position.Y_Zero(), User.position.YZero()) < 3d)
			{
				// Reached only when the fever timer check passes, skill 312 is present,
				// PowerBoxout is allowed, the ball is in the SHOOT state and the rim is within 3
				// units horizontally; the action faces the rim.
				nowAction = ImmeActionDict[312].GenerateAction(
					(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
					User.state.yaw
				);
                // Recording this time lets CheckCanFeverTime see this boxout on later calls.
                lastFeverTime = GameTime.local;
				return true;
			}

			if (CheckCanImmiAction(lastForbidReboundTime)
				&& User.GetComponent<DeepLearningAIController>().CanRebound(User)
			) {
				// Random.value spans 0 to 1, so the roll spans 0 to 100. With Rebound_probability
				// 30, a roll of 45 declines and stamps lastForbidReboundTime, while a roll of 20
				// tries a rebound skill.
				float randomnum = UnityEngine.Random.value * 100F;

				if (randomnum > config.Rebound_probability)
				{
					lastForbidReboundTime = GameTime.local;
				}
				else
				{
					// Tries 402 when PowerRebound is allowed, then 202, 103 and 1. If none of
					// these is in the table, control falls through to the diving-catch check.
					if (ImmeActionDict.ContainsKey(402)
						&& User.skill.CanFBBehaviour(CharacterBehaviour.ID.PowerRebound)
					)
					{
						nowAction = ImmeActionDict[402].GenerateAction(
							(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
							User.state.yaw
						);
						return true;
					}
					if (ImmeActionDict.ContainsKey(202)) {
						nowAction = ImmeActionDict[202].GenerateAction(
							(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
							User.state.yaw
						);
						return true;
					}
					if (ImmeActionDict.ContainsKey(103)) {
						nowAction = ImmeActionDict[103].GenerateAction(
							(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
							User.state.yaw
						);
						return true;
					}
					if (ImmeActionDict.ContainsKey(1)) {
						nowAction = ImmeActionDict[1].GenerateAction(
							(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
							User.state.yaw
						);
						return true;
					}
				}
			}
			if (CheckCanImmiAction(lastForbidDivingcatchTime)
				&& ImmeActionDict.ContainsKey(304)
				&& User.GetComponent<DeepLearningAIController>().CanDivingcatch(User)
			) {
				// Uses the same roll as rebounds, but against Divingcatch_probability; a decline
				// stamps lastForbidDivingcatchTime.
				float randomnum2 = UnityEngine.Random.value * 100F;

				if (randomnum2 > config.Divingcatch_probability)
				{
					lastForbidDivingcatchTime = GameTime.local;
				}
				else
				{
					nowAction = ImmeActionDict[304].GenerateAction(
						(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
						User.state.yaw
					);
					return true;
				}
			}

			// Skill 1 also serves as the alley-oop action when the state machine's AlleyoopDunk
			// component allows it.
			AlleyoopDunk alleyoopDunk = User.fsm.GetComponent<AlleyoopDunk>();
			if (alleyoopDunk != null
				&& alleyoopDunk.CanAlleyoopDunkAI()
				&& ImmeActionDict.ContainsKey(1)
			) {
				nowAction = ImmeActionDict[1].GenerateAction(
					(Singleton<Stage>.Instance.rim.position - User.position).Yaw(),
					User.state.yaw
				);
				return true;
			}

			if (ShouldMoveForwardBall ()) {

				// 朝球的方向移动
				var movePos = (Singleton<Ball>.Instance.position - User.position).Y_Zero();
				// Within 0.1 of the ball horizontally, no move is issued and the method returns
				// false. Otherwise the x and z of the unit direction become the move.
				if (movePos.magnitude > 0.1f) {
					movePos = movePos.normalized;
					nowAction = RLAction.MakeMoveAction(movePos.x, movePos.z);
					return true;
				}
			}

			return false;
		}

        static LuaFunction m_Hook_GetName = null;
    }
}
