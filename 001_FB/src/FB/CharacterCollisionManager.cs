/*
 * Every frame, Update tests each pair of characters from Character.GetAll for overlap, using a
 * base radius of 0.7 × Character.radius that is scaled by each side's current behaviour. Before
 * any test, each CharacterPosition moves its closedChars into beforeClosedChars and empties
 * closedChars. The previous frame's contacts stay readable while this frame's are rebuilt. For
 * each character the inner loop stops at the first overlapping other. Both are then added to each
 * other's closedChars and told through OnCharacterCollision, while near misses raise
 * OnPredictCharacterCollision. CheckObstacleTowardToTarget is a separate static query for
 * opponents in a cone toward a point.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

namespace FB
{
	public class CharacterCollisionManager : MonoBehaviour {

		/// <summary>
		/// Widens a boxing-out character's radius: with Character.radius 1 it becomes 0.7 × 1.8 =
		/// 1.26 instead of 0.7.
		/// </summary>
		public const float BOXOUT_COLLISION_SCALE = 1.8f;
		/// <summary>
		/// At 1 the defence and move scales leave the base 0.7 × radius unchanged wherever they are
		/// applied.
		/// </summary>
		public const float DEFENCE_COLLISION_SCALE = 1f;
		public const float MOVE_COLLISION_SCALE = 1f;

		/// <summary>
		/// Optional Lua functions. When a hook is set it runs in place of the method and the method
		/// returns; when only a fix is set it runs first and the body continues. The same pair
		/// guards each method below.
		/// </summary>
		static LuaInterface.LuaFunction m_Fix_Update = null;
		static LuaInterface.LuaFunction m_Hook_Update = null;

		void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(new object[] { this });
				return;
			}
			if (m_Fix_Update != null)
			{
				m_Fix_Update.Call(new object[] { this });
			}
			CharacterCollision();
		}

		static LuaInterface.LuaFunction m_Hook_CharacterCollision = null;
		static LuaInterface.LuaFunction m_Fix_CharacterCollision = null;

		void CharacterCollision()
		{
			if (m_Hook_CharacterCollision != null)
			{
				m_Hook_CharacterCollision.Call(new object[] { this });
				return;
			}
			if (m_Fix_CharacterCollision != null)
			{
				m_Fix_CharacterCollision.Call(new object[] { this });
			}

			List<Character> chars = Character.GetAll();
			// All swaps must finish before any pair is tested, because the pair loop adds to both
			// characters' closedChars and a later swap would clear entries already added; swapping
			// also reuses the old list object, so no list is allocated per frame.
			for (int i = 0; i < chars.Count; i++)
			{
				CharacterPosition charPosition = chars[i].GetComponent<CharacterPosition>();
				List<Character> swap = charPosition.beforeClosedChars;
				charPosition.beforeClosedChars = charPosition.closedChars;
				charPosition.closedChars = swap;
				charPosition.closedChars.Clear();
			}

			for (int i = 0; i < chars.Count; i++)
			{
				Character me = chars[i];
				Character other = null;
				Character collided = null;
				bool isCollided = false;
				float distance = 0f;
				// myRadius is set once per character and only reassigned inside the inner loop, so
				// a value set while testing one other carries over to the next.
				float myRadius = me.GetComponent<Character>().radius * 0.7f;
				float otherRadius = 0f;

				if (me.state.behaviour == CharacterBehaviour.ID.Boxout)
				{
					myRadius = me.GetComponent<Character>().radius * 0.7f * BOXOUT_COLLISION_SCALE;
				}

				for (int j = 0; j < chars.Count; j++)
				{
					if (i == j)
						continue;

					other = chars[j];
					otherRadius = other.GetComponent<Character>().radius * 0.7f;
					if (other.state.behaviour == CharacterBehaviour.ID.Boxout)
					{
						otherRadius = other.GetComponent<Character>().radius * 0.7f * BOXOUT_COLLISION_SCALE;
					}

					if (me.state.behaviour == CharacterBehaviour.ID.CharacterMove)
					{
						if (other.state.behaviour == CharacterBehaviour.ID.CharacterMove ||
							other.state.behaviour == CharacterBehaviour.ID.Defstance ||
							other.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
							other.state.behaviour == CharacterBehaviour.ID.OffenceScreen)
						{
							myRadius = me.GetComponent<Character>().radius * 0.7f * MOVE_COLLISION_SCALE;
							otherRadius = other.GetComponent<Character>().radius * 0.7f * MOVE_COLLISION_SCALE;
						}
					}
					if (other.state.behaviour == CharacterBehaviour.ID.CharacterMove)
					{
						if (me.state.behaviour == CharacterBehaviour.ID.CharacterMove ||
							me.state.behaviour == CharacterBehaviour.ID.Defstance ||
							me.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
							me.state.behaviour == CharacterBehaviour.ID.OffenceScreen)
						{
							myRadius = me.GetComponent<Character>().radius * 0.7f * MOVE_COLLISION_SCALE;
							otherRadius = other.GetComponent<Character>().radius * 0.7f * MOVE_COLLISION_SCALE;
						}
					}

					distance = Vector3.Distance(VectorEx.YZero(me.position), VectorEx.YZero(other.position));

					// The three branches differ only in which defender's radius is recomputed with
					// the defence scale; the tests that follow are the same in each.
					if (me.state.behaviour == CharacterBehaviour.ID.Defstance ||
						me.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
						me.state.behaviour == CharacterBehaviour.ID.StuckDefence)
					{
						myRadius = me.GetComponent<Character>().radius * 0.7f * DEFENCE_COLLISION_SCALE;
						// Overlap means centres closer than the sum of radii: with both radii 0.7,
						// a distance of 1.2 collides (1.2 < 1.4) and the break ends the search, so
						// each character records at most one collision from its own pass.
						if (distance < myRadius + otherRadius)
						{
							collided = other;
							isCollided = true;
							break;
						}
						// Near miss: within 2.1 (2 × 0.7 + 0.7) me is told about other, and the
						// mirrored test tells other about me; each pair is visited from both
						// sides, so these callbacks can fire twice per pair per frame.
						if (distance < 2f * myRadius + otherRadius)
						{
							me.OnPredictCharacterCollision(other);
						}
						if (distance < myRadius + 2f * otherRadius)
						{
							other.OnPredictCharacterCollision(me);
						}
					}
					else if (other.state.behaviour == CharacterBehaviour.ID.Defstance ||
						other.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
						other.state.behaviour == CharacterBehaviour.ID.StuckDefence)
					{
						otherRadius = other.GetComponent<Character>().radius * 0.7f * DEFENCE_COLLISION_SCALE;
						if (distance < myRadius + otherRadius)
						{
							isCollided = true;
							collided = other;
							break;
						}
						if (distance < 2f * myRadius + otherRadius)
						{
							me.OnPredictCharacterCollision(other);
						}
						if (distance < myRadius + 2f * otherRadius)
						{
							other.OnPredictCharacterCollision(me);
						}
					}
					else
					{
						if (distance < myRadius + otherRadius)
						{
							collided = other;
							isCollided = true;
							break;
						}
						if (distance < 2f * myRadius + otherRadius)
						{
							me.OnPredictCharacterCollision(other);
						}
						if (distance < myRadius + 2f * otherRadius)
						{
							other.OnPredictCharacterCollision(me);
						}
					}
				}

				if (isCollided)
				{
					// A pair can be found again when the outer loop reaches the other character,
					// so the same character can appear twice in one closedChars list in one frame.
					me.m_bOnCollide = true;
					if (collided != null)
					{
						me.GetComponent<CharacterPosition>().closedChars.Add(collided);
						collided.GetComponent<CharacterPosition>().closedChars.Add(me);
						me.OnCharacterCollision(collided);
						collided.OnCharacterCollision(me);
					}
				}
				else
				{
					me.m_bOnCollide = false;
					// Only when m_fBoundMoveSpeed is at or below -1000 does a non-colliding
					// character clear m_bOnColMove and, when me.server is set, re-request its
					// current behaviour; Pass is mapped to CharacterMove and other behaviours get
					// no transition.
					if (me.m_fBoundMoveSpeed <= -1000f)
					{
						if (me.m_bOnColMove)
						{
							me.m_bOnColMove = false;
						}
						if (me.server)
						{
							if (me.state.behaviour == CharacterBehaviour.ID.CharacterMove || me.state.behaviour == CharacterBehaviour.ID.Pass)
							{
								me.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
							}
							else if (me.state.behaviour == CharacterBehaviour.ID.Dribble)
							{
								me.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
							}
							else if (me.state.behaviour == CharacterBehaviour.ID.AutoDefstance)
							{
								me.skill.ProcessFBTransition(CharacterBehaviour.ID.AutoDefstance, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when any opponent lies within checkAngle degrees of the direction to the target and
		/// nearer than withinPercent of the target distance. With defaults and a target 10 away, an
		/// opponent 4 away and 20° off line counts, one 6 away does not. A target on the character
		/// gives checkDistance 0 and false.
		/// </summary>
		public static bool CheckObstacleTowardToTarget(Character character, Vector3 targetPosition, float checkAngle = 30f, float withinPercent = 0.5f)
		{
			List<Character> opponents = Character.GetAllByTeam(character.opponentTeam);
			Vector3 toTarget = VectorEx.YZero(targetPosition - character.position);
			float checkDistance = Vector3.Distance(VectorEx.YZero(targetPosition), VectorEx.YZero(character.position)) * withinPercent;

			for (int i = 0; i < opponents.Count; i++)
			{
				Character opponent = opponents[i];
				Vector3 toOpponent = VectorEx.YZero(opponent.position) - VectorEx.YZero(character.position);
				float distance = Vector3.Distance(VectorEx.YZero(opponent.position), VectorEx.YZero(character.position));
				float angle = Vector3.Angle(toOpponent, toTarget);
				if (angle < checkAngle && distance < checkDistance)
				{
					return true;
				}
			}
			return false;
		}
	} // class CharacterCollisionManager
} // namespace FB
