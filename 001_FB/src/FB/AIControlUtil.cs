/*
 * Answers an AI's questions about the current court situation: who holds the ball, which playing
 * state a character is in, whether a path or spot is blocked, and where to stand, pass or face.
 * Most methods read the shared Ball, Stage rim, GameManager state and Character registry rather
 * than taking them as arguments, so their answers change from frame to frame. The state
 * classifiers are built from the smaller ball predicates and check them in a fixed priority order.
 * Geometry helpers mostly flatten positions to the ground plane with YZero before measuring. The
 * one stored value is a public static distance.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using FE;

namespace FB
{
	/// <summary>
	/// Collections of Helper functions for AI; 
	/// </summary>
	/// <remarks>
	/// this class should be a collections of pure-functions, 
	/// no external resources should be stored in this class 
	/// such as instances of Character, Instances of ball, as well an instance of stage.
	/// </remarks>
	internal static class AIControlUtil
	{	
		#region inline functions
	
		/// <summary>
		/// Public, static and writable, so any assignment changes it for every caller; in this file
		/// only the one-argument FaceToAttacker reads it.
		/// </summary>
		public static float INGAME_CENTER_MAX_DEFENSE_DISTANCE = 4f;
		
		/// <summary>
		/// The components are drawn separately and the vector is not normalized, so its length can
		/// be anywhere from near zero up to about 1.41.
		/// </summary>
		public static Vector3 RandomDirection()
		{
			return new Vector3(UnityEngine.Random.Range ( -1.0f, 1.0f ), 0.0f, UnityEngine.Random.Range ( -1.0f, 1.0f ));
		}
		
		public static Vector3 RandomInsidePosiiton()
		{
			return new Vector3(UnityEngine.Random.Range( (float)(-4.0), (float)(4.0)), 0.0f, UnityEngine.Random.Range( (float)(8.0), (float)(10.0)));
		}
		
		public static Vector3 RandomOutSidePosiiton()
		{
			return new Vector3(UnityEngine.Random.Range( (float)(-6.0), (float)(6.0)), 0.0f, UnityEngine.Random.Range( (float)(4.0), (float)(6.0)));
		}
		
		public static Vector3 RandomPosiiton()
		{
			return new Vector3(UnityEngine.Random.Range( (float)(-6.50), (float)(6.50)), 0.0f, UnityEngine.Random.Range( (float)(4.0), (float)(13.0)));
		}
		
		/// <summary>
		/// Takes a chance in percent. For example, 30 gives true about 30% of the time. Zero or
		/// negative values always give false, and 100 or more always gives true because the draw
		/// never exceeds 100.
		/// </summary>
		public static bool Percent(float percent)
		{
			return (percent > 0 && UnityEngine.Random.Range( (float)(0f), (float)(100f) ) <= percent);
		}
		#endregion
		
		#region main logics
		
		public static Character GetTarget(uint targetId)
		{
			return Character.GetByID(targetId);
		}
		
		/// <summary>
		/// Puts a character into Keep while it holds the ball and into CharacterMove otherwise.
		/// Ownership is compared against the Ball singleton, not the ball's loose state.
		/// </summary>
		public static void DefaultAnim(Character character)
		{
			if (Singleton<Ball>.Instance.owner != character)
			{
				character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
			}
			else
			{
				character.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false);
			}
	
		}
		
		/// <summary>
		/// Returns a one-element list holding only dest; start is not read.
		/// </summary>
		public static List<Vector3> RequestDestWayPoints(Vector3 start, Vector3 dest)
		{
			List<Vector3> result = new List<Vector3>() {dest};
			return result;
		}
		
		/// <summary>
		/// Maps a world position to a grid cell by shifting x by 7.5, shifting z by 14, taking the
		/// absolute value of z, and truncating both to int. For example, (0.3, y, 10) becomes x=7.8
		/// and z=-4, then 4, giving Point(7, 4).
		/// </summary>
		public static Algorithms.Point GetCellPoint(Vector3 vec)
		{
		
			float x = vec.x;
			float z = vec.z;
			x += 7.5f;
			z -= 14f;
			if (z < 0f)
			{
				z = -z;
			}
			Algorithms.Point p = new Algorithms.Point((int)x, (int)z);
			return p;
		}
		
		/// <summary>
		/// Turns grid nodes back into world points with X-7.5 and 14-Y, the reverse of
		/// GetCellPoint's shifts. Because each point is inserted at index 0, the output runs in
		/// reverse node order. An empty node list gives an empty list.
		/// </summary>
		public static List<Vector3> OptimizeWayPoint(Vector3 startPos, Vector3 endPos, List<Algorithms.PathFinderNode> paths)
		{
		
			List<Vector3> list = new List<Vector3>();
			if (paths.Count == 0)
			{
				return list;
			}
			Algorithms.PathFinderNode pathFinderNode = paths[0];
			// With one or two nodes, the result is [paths[1] if present, paths[0], endPos]. endPos
			// is appended only on this branch; longer paths end at the converted first node.
			if (paths.Count < 3)
			{
				Vector3 item = new Vector3(pathFinderNode.X - 7.5f, 0f, 14f - pathFinderNode.Y);
				list.Insert(0, item);
				if (paths.Count == 2)
				{
					item = new Vector3(paths[1].X - 7.5f, 0f, 14f - paths[1].Y);
					list.Insert(0, item);
				}
				list.Add(endPos);
				return list;
			}
			
			Algorithms.PathFinderNode pathFinderNode2 = paths[1];
			for (int i = 0; i < paths.Count; i++)
			{
				Algorithms.PathFinderNode node = paths[i];
				Vector3 item = new Vector3(node.X - 7.5f, 0f, 14f - node.Y);
				list.Insert(0, item);
			}
			return list;
		}
		
		
		
		public static bool Is1On1()
		{
			if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_4ON4 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1)
			{
				return true;
			}
			return false;
		}
		
		 /// <summary>
		 /// Returns the short code for each of the five positions, or null for any other enum
		 /// value.
		 /// </summary>
		 public static string ConvertGamePositionToString(Character.GamePosition gamePosition)
		{
			switch (gamePosition)
			{
			case Character.GamePosition.C:
				return "C";
			case Character.GamePosition.SG:
				return "SG";
			case Character.GamePosition.PF:
				return "PF";
			case Character.GamePosition.SF:
				return "SF";
			case Character.GamePosition.PG:
				return "PG";
			}
			return null;
		}
		
		
		/// <summary>
		/// Compares squared ground distance with 0.3, so the points must be within about 0.55 units
		/// of each other.
		/// </summary>
		public static bool CloseEnough(Vector3 p1, Vector3 p2)
		{
			return (VectorEx.YZero(p1) - VectorEx.YZero(p2)).sqrMagnitude < 0.3f;
		}
		
		public static bool isBoundary(Vector3 pos)
		{
			return Mathf.Abs(pos.x) > 7f || Mathf.Abs(pos.z) > 13.5f;
		}
		
		/// <summary>
		/// True when the two characters' ground-plane circles touch or overlap, with 0.1 of slack.
		/// </summary>
		public static bool CloseEnoughDefence(Character p1, Character p2)
		{
			float dis = p1.radius + p2.radius;
			return (Vector3.Distance( VectorEx.YZero(p1.position), VectorEx.YZero(p2.position)) < dis + 0.1f);
		}
		
		
		/// <summary>
		/// Gives the point on the line from the attacker toward the rim that lies markDistance from
		/// the attacker. For example, with the rim 5 units straight ahead and markDistance 1, the
		/// point is 1 unit toward the rim. If the attacker is at the rim, the zero vector stays
		/// zero after Normalize, so the attacker's own position is returned.
		/// </summary>
		public static Vector3 GetSutableDepencePosition(Character depender, Character attacker)
		{
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position) - VectorEx.YZero(attacker.position);
			vector.Normalize();
			return VectorEx.YZero(attacker.position) + vector * depender.GetComponent<AIControl>().aiCoreData.aiParameter.markDistance;
		}
		
		/// <summary>
		/// Passes when the defender is within 0.7 of the spot from GetSutableDepencePosition.
		/// </summary>
		public static bool VerifyDefencePosition(Character depender, Character attacker)
		{
			Vector3 sutableDepencePosition = GetSutableDepencePosition(depender, attacker);
			if (Vector3.Distance(sutableDepencePosition, depender.position) < 0.7f)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// True while nobody holds the ball but it is not counted as loose, for example while a
		/// pass or shot is in flight.
		/// </summary>
		public static bool IsLoseBallAir(Ball ball)
		{
			if (ball.owner == null && !ball.IsLooseBall())
			{
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// A rebound window exists only for a missed shot whose animation has a RimCollision event.
		/// The absolute event times are the state's start time plus the event offsets. The window
		/// opens REBOUND_KNIFE_REBOUND_BIOS before the last rim hit and closes 0.8 before ground
		/// contact.
		/// </summary>
		public static bool IsReboundState(Ball ball)
		{
			if (ball.owner == null)
			{
				BallBehaviour.ID behaviour = ball.state.behaviour;
				if (behaviour != BallBehaviour.ID.SHOOT)
				{
					return false;
				}
				BallAnimation ballAnimation = BallAnimation.Find(ball.state.animation);
				if (ballAnimation == null)
				{
					return false;
				}
				if (ballAnimation.goalIn)
				{
					return false;
				}
				BallAnimation.Event animationEvent = ballAnimation.FindEventLast("RimCollision");
				if (animationEvent == null)
				{
					return false;
				}
				float time = ball.state.time + animationEvent.time;
				if (GameTime.local < time - AIConstant.REBOUND_KNIFE_REBOUND_BIOS)
				{
					return false;
				}
				float groundTime = ball.state.time + ballAnimation.FindEvent("GroundCollision").time;
				if (GameTime.local > groundTime - 0.8f)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Holding the ball does not count while the ball is flagged loose.
		/// </summary>
		public static bool IsBallOwner(Ball ball, uint CharId)
		{
			if (ball.IsOwner(CharId) && !ball.IsLooseBall())
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only members of the attacking team qualify. During a pass, true is returned for any of
		/// them. Otherwise true needs a teammate other than the character itself to hold the ball,
		/// so the holder gets false here; GetPlayingState catches the holder earlier as Ball.
		/// </summary>
		public static bool IsMyTeamBall(Ball ball, Character character)
		{
			int attackTeam = Singleton<GameManager>.Instance.state.attackTeam;
			if (character.team != attackTeam)
			{
				return false;
			}
			if (ball.state.behaviour == BallBehaviour.ID.PASS)
			{
				return true;
			}
			List<Character> allByAttackTeam = Character.GetAllByAttackTeam();
			for (int i = 0; i < allByAttackTeam.Count; i++)
			{
				Character teammate = allByAttackTeam[i];
				if (teammate != character && AIControlUtil.IsBallOwner(ball, teammate.charID))
				{
					return true;
				}
			}
			return false;
		}
	
		public static bool IsTeamOwnBall(Ball ball, List<Character> characters)
		{
			for (int i = 0; i < characters.Count; i++)
			{
				Character character = characters[i];
				if (AIControlUtil.IsBallOwner(ball, character.charID))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Any non-attacking character is defending during a pass. Otherwise the answer follows
		/// whether Character.GetAttacker has a different team, and false is returned when there is
		/// no attacker.
		/// </summary>
		public static bool IsDefence(Ball ball, Character character)
		{
			if (character.team != Singleton<GameManager>.Instance.state.attackTeam && ball.state.behaviour == BallBehaviour.ID.PASS)
			{
				return true;
			}
			Character attacker = Character.GetAttacker();
			if (attacker == null)
			{
				return false;
			}
			if (attacker.team != character.team)
			{
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// The checks run in priority order, and the first match wins. Ownership beats the rebound
		/// window, an in-flight ball beats team possession, and loose ball beats defence.
		/// Reordering them changes the state for characters that meet several conditions, such as a
		/// passer's teammate during a pass.
		/// </summary>
		public static AIInternalState GetPlayingState(Ball ball, Character character)
		{
			if (IsBallOwner(ball, character.charID))
			{
				return AIInternalState.Ball;
			}
			if (IsReboundState(ball))
			{
				return AIInternalState.Rebound;
			}
			if (IsLoseBallAir(ball))
			{
				return AIInternalState.LoseBall_Air;
			}
			if (IsMyTeamBall(ball, character))
			{
				return AIInternalState.Offence;
			}
			if (ball.IsLooseBall())
			{
				return AIInternalState.LoseBall;
			}
			if (IsDefence(ball, character))
			{
				return AIInternalState.Defence;
			}
			return AIInternalState.Idle;
		}
	
		/// <summary>
		/// Same idea as GetPlayingState for the ball-clear phase, with defence as the fallback
		/// instead of Idle.
		/// </summary>
		public static AIInternalState GetBallClearState(Ball ball, Character character)
		{
			if (AIControlUtil.IsBallOwner(ball, character.charID))
			{
				return AIInternalState.BallClear;
			}
			if (AIControlUtil.IsMyTeamBall(ball, character))
			{
				return AIInternalState.Offence_BallClear;
			}
			if (ball.IsLooseBall())
			{
				return AIInternalState.LoseBall;
			}
			return AIInternalState.Defence_BallClear;
		}
		
		/// <summary>
		/// Unlike IsTeamOwnBall, always checks the Ball singleton.
		/// </summary>
		public static bool CheckTeamBallOwned(List<Character> characters)
		{
			for (int i = 0; i < characters.Count; i++)
			{
				Character character = characters[i];
				if (AIControlUtil.IsBallOwner(Ball.Instance, character.charID))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// First rejects targets outside x in [-6.5, 6.5] and z in [3, 13]. It then projects every
		/// other character onto the straight segment from the mover to the target. The path counts
		/// as blocked when a projection that is not at either endpoint lies closer than the two
		/// radii combined. Projections equal to an endpoint are skipped, so a character sitting
		/// just past the target does not block. Unity's Vector3 == is an approximate comparison.
		/// </summary>
		public static bool IsMovable(Character character, Vector3 targetPoint)
		{
			if (targetPoint.z < 3 || targetPoint.z > 13 || targetPoint.x < (-6.5) || targetPoint.x > 6.5)
			{
				return false;
			}
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character)
				{
					continue;
				}
				Vector3 p = Math3d.ProjectPointOnLineSegment(character.position, targetPoint, other.position);
				if (p == character.position || targetPoint == p)
				{
					continue;
				}
				if (Vector3.Distance(FEVectorEx.Y_Zero(other.position), FEVectorEx.Y_Zero(p)) < other.radius + character.radius)
				{
					return false;
				}
			}
			return true;
		}
		
		public static bool IsPositionInMyArea(Character character, Vector3 targetPoint)
		{
			if (Vector3.Distance(character.position, targetPoint) < character.radius)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Uses the same segment test as IsMovable but in full 3D distance. It returns the last
		/// blocking character in the GetAll list order, not the nearest one, and null when none
		/// block.
		/// </summary>
		public static Character GetCloseBlockCharacter(Character character, Vector3 targetPoint)
		{
			Character result = null;
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character)
				{
					continue;
				}
				float radiusSum = other.radius + character.radius;
				Vector3 p = Math3d.ProjectPointOnLineSegment(character.position, targetPoint, other.position);
				if (p == character.position || targetPoint == p)
				{
					continue;
				}
				if (Vector3.Distance(p, other.position) < radiusSum)
				{
					result = other;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Picks the nearest teammate by 3D distance. Returns null if the character has no
		/// teammates or none is closer than 100.
		/// </summary>
		public static Character GetSutablePassMemeber(Character character)
		{
			float minDistance = 100f;
			Character result = null;
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character)
				{
					continue;
				}
				if (other.team != character.team)
				{
					continue;
				}
				float distance = Vector3.Distance(character.position, other.position);
				if (distance < minDistance)
				{
					minDistance = distance;
					result = other;
				}
			}
			return result;
		}
		
		/// <summary>
		/// True when any other character's centre is within that character's own radius of the
		/// target.
		/// </summary>
		public static bool IsOccupied(Character character, Vector3 target)
		{
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character)
				{
					continue;
				}
				if (Vector3.Distance(other.position, target) <= other.radius)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Looks for an opponent within 30 degrees of the character-to-rim direction and within 1.5
		/// of the point one radius-sum ahead, that is, where a defender in contact would stand.
		/// </summary>
		public static bool CheckFrontDepender(Character character)
		{
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position) - VectorEx.YZero(character.position);
			vector.Normalize();
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character || character.team == other.team)
				{
					continue;
				}
				if (Vector3.Angle(VectorEx.YZero(other.position) - VectorEx.YZero(character.position), vector) > 30f)
				{
					continue;
				}
				if (Vector3.Distance(VectorEx.YZero(character.position) + vector * (character.radius + other.radius), VectorEx.YZero(other.position)) < 1.5f)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns 100 when no opponent is closer, which includes the case of having no opponents.
		/// </summary>
		public static float GetMinEnemyDistnace(Character character)
		{
			float minDistance = 100f;
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character || character.team == other.team)
				{
					continue;
				}
				float distance = Vector3.Distance(VectorEx.YZero(other.position), VectorEx.YZero(character.position));
				if (distance < minDistance)
				{
					minDistance = distance;
				}
			}
			return minDistance;
		}
		
		public static Character GetCloseEnemyCharacter(Character character)
		{
			float minDistance = 100f;
			Character result = null;
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character || character.team == other.team)
				{
					continue;
				}
				float distance = Vector3.Distance(VectorEx.YZero(other.position), VectorEx.YZero(character.position));
				if (distance < minDistance)
				{
					minDistance = distance;
					result = other;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Here the direction points from the rim to the character, away from the basket. The
		/// current attacker must be on the other team, inside a 30-degree cone, and within 1 of the
		/// contact point.
		/// </summary>
		public static bool CheckFrontBallOffender(Character character)
		{
			Vector3 vector = VectorEx.YZero(character.position) - VectorEx.YZero(Singleton<Stage>.Instance.rim.position);
			vector.Normalize();
			Character attacker = Character.GetAttacker();
			if (attacker == null)
			{
				return false;
			}
			if (attacker == character || character.team == attacker.team)
			{
				return false;
			}
			if (Vector3.Angle(VectorEx.YZero(attacker.position) - VectorEx.YZero(character.position), vector) > 30f)
			{
				return false;
			}
			if (Vector3.Distance(VectorEx.YZero(character.position) + vector * (character.radius + attacker.radius), VectorEx.YZero(attacker.position)) > 1f)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Never true within 2 of the rim. An opponent counts only if it is nearer the rim than the
		/// character (its rim distance plus both radii must not exceed the character's), within 10
		/// degrees of the line to the rim, and within 1.5 of the contact point.
		/// </summary>
		public static bool CanCrossOver(Character character)
		{
			float rimDistance = Vector3.Distance(VectorEx.YZero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(character.position));
			if (rimDistance < 2f)
			{
				return false;
			}
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position) - VectorEx.YZero(character.position);
			vector.Normalize();
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character || character.team == other.team)
				{
					continue;
				}
				if (Vector3.Distance(VectorEx.YZero(Singleton<Stage>.Instance.rim.position), VectorEx.YZero(other.position)) + character.radius + other.radius > rimDistance)
				{
					continue;
				}
				if (Vector3.Angle(VectorEx.YZero(other.position) - VectorEx.YZero(character.position), vector) > 10f)
				{
					continue;
				}
				if (Vector3.Distance(VectorEx.YZero(character.position) + vector * (character.radius + other.radius), VectorEx.YZero(other.position)) < 1.5f)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Keeps the original distance and sweeps the direction outward in 10-degree steps, trying
		/// +10, -10, +20, -20 and so on up to ±190. It returns the first spot that IsMovable
		/// accepts. Vector3.zero signals that none was found.
		/// </summary>
		public static Vector3 GetAlternativePoint(Character character, Vector3 target)
		{
			Vector3 vector = target - character.position;
			float distance = Vector3.Distance(character.position, target);
			vector.Normalize();
			for (int i = 1; i < 20; i++)
			{
				Quaternion rotation = Quaternion.Euler(0f, i * 10, 0f);
				Quaternion rotation2 = Quaternion.Euler(0f, i * -10, 0f);
				Vector3 offset = new Vector3();
				offset = rotation * vector;
				offset *= distance;
				if (IsMovable(character, character.position + offset))
				{
					return character.position + offset;
				}
				offset = rotation2 * vector;
				offset *= distance;
				if (IsMovable(character, character.position + offset))
				{
					return character.position + offset;
				}
			}
			return Vector3.zero;
		}
		
		public static bool IsGuard(Character character)
		{
			if (character.gamePosition == Character.GamePosition.SG || character.gamePosition == Character.GamePosition.PG)
			{
				return true;
			}
			return false;
		}
		
		public static Vector3 Get3PointArea()
		{
			CourtMapInfo courtMapByShootInfo = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
			return courtMapByShootInfo.GetSuitablePosition();
		}
		
		public static List<Vector3> Get3PointAreas()
		{
			CourtMapInfo courtMapByShootInfo = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
			return courtMapByShootInfo.GetSuitablePositions();
		}
	
		/// <summary>
		/// Unmarked means no opponent's edge is within 2 units of the character's edge.
		/// </summary>
		public static bool IsNoMark(Character character)
		{
			return !AIControlUtil.CheckInRangeDepender(character, 2f);
		}
		
		/// <summary>
		/// Keeps only the three-point slots that IsMovable accepts and returns the one nearest the
		/// character's ground position. Vector3.zero means there is no slot list, no reachable
		/// slot, or none within 100.
		/// </summary>
		public static Vector3 Get3LineEscapeRoute(Character character)
		{
			List<Vector3> areas = Get3PointAreas();
			List<Vector3> list = new List<Vector3>();
			if (areas == null)
			{
				return Vector3.zero;
			}
			for (int i = 0; i < areas.Count; i++)
			{
				Vector3 vector = areas[i];
				if (!IsMovable(character, vector))
				{
					continue;
				}
				list.Add(vector);
			}
			if (list == null)
			{
				return Vector3.zero;
			}
			Vector3 result = Vector3.zero;
			float minDistance = 100f;
			for (int j = 0; j < list.Count; j++)
			{
				Vector3 point = list[j];
				float distance = Vector3.Distance(VectorEx.YZero(character.position), point);
				if (distance < minDistance)
				{
					minDistance = distance;
					result = point;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Acts only while the character holds the ball. The first requesting teammate who is not
		/// AI gets a forced pass. AI requesters met before that teammate have their request flag
		/// cleared instead. If nothing was passed and the holder is in Keep after dribbling, it
		/// passes to the first other attacking teammate in list order.
		/// </summary>
		public static bool ProcessPass(Character character, AIBehaviourControl control)
		{
			List<Character> allByAttackTeam = Character.GetAllByAttackTeam();
			bool result = false;
			
			if (Ball.Instance.IsOwner(character.charID))
			{
				for (int i = 0; i < allByAttackTeam.Count; i++)
				{
					Character teammate = allByAttackTeam[i];
					if (teammate.state.giveMeTheBall)
					{
						if (!teammate.isAI)
						{
							control.ForcePass(teammate);
							result = true;
							break;
						}
						teammate.state.giveMeTheBall = false;
					}
				}
				if (!result && character.state.behaviour == CharacterBehaviour.ID.Keep && character.fsm.GetComponent<Dribble>().dribbled)
				{
					for (int j = 0; j < allByAttackTeam.Count; j++)
					{
						Character teammate = allByAttackTeam[j];
						if (teammate != character)
						{
							control.Pass(teammate);
							result = true;
							break;
						}
					}
				}
			}
			return result;
		}
		
		public static float GetRimBallDistance()
		{
			return Vector3.Distance(VectorEx.YZero(Ball.Instance.position), VectorEx.YZero(Singleton<Stage>.Instance.rim.position));
		}
		
		public static float GetRimCharacterDistance(Character character)
		{
			return Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(Singleton<Stage>.Instance.rim.position));
		}
		
		/// <summary>
		/// Gives the signed angle from world forward to the ground direction toward the rim, as
		/// VectorEx.SignedAngle measures it.
		/// </summary>
		public static float GetRimCharacterSignedAngle(Character character)
		{
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position) - VectorEx.YZero(character.position);
			vector.Normalize();
			return VectorEx.SignedAngle(Vector3.forward,vector);
		}
		
		/// <summary>
		/// The yaw comes from the rim-to-attacker direction, so the result does not depend on where
		/// the facing character stands. Nothing happens when there is no attacker.
		/// </summary>
		public static void FaceToAttacker(Character character)
		{
			Character attacker = Character.GetAttacker();
			if (attacker == null)
			{
				return;
			}
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position);
			Vector3 toAttacker = VectorEx.YZero(attacker.position) - vector;
			toAttacker.Normalize();
			Vector3 position = VectorEx.YZero(vector) + toAttacker * (INGAME_CENTER_MAX_DEFENSE_DISTANCE - attacker.radius);
			character.state.yaw = VectorEx.Yaw(attacker.position - vector);
		}
		
		public static void FaceToAttacker(Character defChar, Character attChar)
		{
			if (defChar == null || attChar == null)
			{
				return;
			}
			Vector3 vector = VectorEx.YZero(Singleton<Stage>.Instance.rim.position);
			defChar.state.yaw = VectorEx.Yaw(attChar.position - vector);
		}
		
		/// <summary>
		/// Requires a ShotBlock component that allows blocking. The dunk-block pair of checks can
		/// approve on its own; otherwise the AI shot-block check decides.
		/// </summary>
		public static bool Blockable(Character character)
		{
			ShotBlock component = character.fsm.GetComponent<ShotBlock>();
			if (component == null)
			{
				return false;
			}
			if (!component.CanShotBlock())
			{
				return false;
			}
			if (component.CanDunkBlock() && component.CanDunkBlockAI())
			{
				return true;
			}
			if (!component.CanShotBlockAI())
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Prefers the ball's current SHOOT state and falls back to a queued next SHOOT state. The
		/// shooter must be within 1.5, or within 2 for a hook shot. The block window then opens 0.5
		/// before that state's time; for example, a state time of 10 allows blocking once
		/// GameTime.local passes 9.5.
		/// </summary>
		public static bool CanShotBlock(Character character)
		{
			BallState ballState = null;
			if (Ball.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				ballState = Ball.Instance.state;
			}
			if (ballState == null && Ball.Instance.nextState != null && Ball.Instance.nextState.behaviour == BallBehaviour.ID.SHOOT)
			{
				ballState = Ball.Instance.nextState;
			}
			if (ballState == null)
			{
				return false;
			}
			Character byID = Character.GetByID(ballState.charID);
			if (byID == null)
			{
				return false;
			}
			if (Vector3.Distance(byID.position, character.position) > 1.5)
			{
				if (byID.state.behaviour == CharacterBehaviour.ID.HookShot)
				{
					if (Vector3.Distance(byID.position, character.position) > 2f)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (ballState != null && GameTime.local > ballState.time - 0.5f)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Matches by equal heightIndex and takes the first attacker found. As a side effect it
		/// stores that attacker's id as the character's markTarget. When nothing matches it returns
		/// null and leaves markTarget unchanged.
		/// </summary>
		public static Character GetMyTarget(Character character)
		{
			List<Character> allByAttackTeam = Character.GetAllByAttackTeam();
			List<Character> allByDefenceTeam = Character.GetAllByDefenceTeam();
			for (int i = 0; i < allByAttackTeam.Count; i++)
			{
				Character attacker = allByAttackTeam[i];
				if (character.heightIndex == attacker.heightIndex)
				{
					character.state.markTarget = attacker.charID;
					return attacker;
				}
			}
			return null;
		}
		
		public static float GetDistance(Character character, Character character2)
		{
			return Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(character2.position));
		}
		
		/// <summary>
		/// Measures edge to edge: with radii 0.5 each and distance 2, an opponent counts if the
		/// centres are under 3 apart.
		/// </summary>
		public static bool CheckInRangeDepender(Character character, float distance)
		{
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other == character || character.team == other.team)
				{
					continue;
				}
				float radiusSum = character.radius + other.radius;
				if (Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(other.position)) < radiusSum + distance)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Includes every character, the holder too. Returns 100 when none is closer.
		/// </summary>
		public static float GetMinBallCharacterDistance()
		{
			List<Character> all = Character.GetAll();
			float minDistance = 100f;
			for (int i = 0; i < all.Count; i++)
			{
				Character character = all[i];
				float distance = Vector3.Distance(VectorEx.YZero(character.position), VectorEx.YZero(Ball.Instance.position));
				if (distance < minDistance)
				{
					minDistance = distance;
				}
			}
			return minDistance;
		}
		
		/// <summary>
		/// Blocked while a pass is flying to this character. Otherwise only the listed behaviours
		/// accept input, and Keep, Dribble and Postup need the character to own the ball as well.
		/// </summary>
		public static bool IsInputPossible(Character character)
		{
			Ball instance = Ball.Instance;
			if (instance.state.behaviour == BallBehaviour.ID.PASS && instance.state.passReceiver == character.charID)
			{
				return false;
			}
			CharacterBehaviour.ID characterBehaviour = character.GetComponent<AIBehaviourControl>().GetCharacterBehaviour();
			if (characterBehaviour == CharacterBehaviour.ID.CharacterMove || (characterBehaviour == CharacterBehaviour.ID.Keep && IsBallOwner(instance, character.charID)) || (characterBehaviour == CharacterBehaviour.ID.Dribble && IsBallOwner(instance, character.charID)) || characterBehaviour == CharacterBehaviour.ID.Defstance || (characterBehaviour == CharacterBehaviour.ID.Postup && IsBallOwner(instance, character.charID)) || characterBehaviour == CharacterBehaviour.ID.OffenceScreen || characterBehaviour == CharacterBehaviour.ID.Faceup)
			{
				return true;
			}
			return false;
		}
		
		public static Character FindGamePosition(List<Character> team, Character.GamePosition gamePoistion)
		{
			for (int i = 0; i < team.Count; i++)
			{
				Character character = team[i];
				if (character.gamePosition == gamePoistion)
				{
					return character;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Both bounds are strict, so a character exactly at the rim's ground position does not
		/// count.
		/// </summary>
		public static bool IsCenterArea(Character character)
		{
		
			float distance = GetRimCharacterDistance(character);
			if (distance > 0f && distance < 1f)
			{
				return true;
			}
			return false;
		}
		
		public static bool IsThreePointArea(Character character)
		{
			float distance = GetRimCharacterDistance(character);
			if (distance > 7f && distance < 9f)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Applies only when a teammate holds the ball in the 7 to 9 band from the rim and the
		/// nearest opponent is within 3. The result is the point halfway toward that opponent. Any
		/// failed check breaks the loop and yields Vector3.zero.
		/// </summary>
		public static Vector3 FindGoodOffencePosition(Character character)
		{
			List<Character> all = Character.GetAll();
			for (int i = 0; i < all.Count; i++)
			{
				Character other = all[i];
				if (other != character && character.team == other.team && Ball.Instance.owner == other)
				{
					if (!IsThreePointArea(other))
					{
						break;
					}
					Character closeEnemyCharacter = GetCloseEnemyCharacter(character);
					if (closeEnemyCharacter == null)
					{
						break;
					}
					float distance = GetDistance(character, closeEnemyCharacter);
					if (distance > 3f)
					{
						break;
					}
					return Vector3.MoveTowards(character.position, closeEnemyCharacter.position, distance / 2f);
				}
			}
			return Vector3.zero;
		}
		
		/// <summary>
		/// Both court maps are fetched before the switch. Centres draw from their position map with
		/// 25, PF and SF from theirs with 9, and both guards from the three-point map with 25. Any
		/// other position gives Vector3.zero.
		/// </summary>
		public static Vector3 GetSutablePosition(Character character)
		{
			CourtMapInfo courtMapByGamePosition = AIDataWarehouse.Instance.GetCourtMapByGamePosition(character.gamePosition);
			CourtMapInfo courtMapByShootInfo = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
			Character.GamePosition gamePosition = character.gamePosition;
			switch (gamePosition)
			{
			case Character.GamePosition.C:
				return courtMapByGamePosition.GetSuitablePosition(25u);
			case Character.GamePosition.SG:
				return courtMapByShootInfo.GetSuitablePosition(25u);
			case Character.GamePosition.PF:
				return courtMapByGamePosition.GetSuitablePosition(9u);
			case Character.GamePosition.SF:
				return courtMapByGamePosition.GetSuitablePosition(9u);
			case Character.GamePosition.PG:
				return courtMapByShootInfo.GetSuitablePosition(25u);
			}
			return Vector3.zero;
		}
		
		/// <summary>
		/// Both AIConstant bounds are exclusive.
		/// </summary>
		public static bool IsFaceupPlace(Character character)
		{
			float distance = GetRimCharacterDistance(character);
			if (distance > AIConstant.FaceUpPlaceMin && distance < AIConstant.FaceUpPlaceMax)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
