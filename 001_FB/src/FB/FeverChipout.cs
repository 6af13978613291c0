/*
 * Handles the fever chipout, a tip of a shot ball while it is in flight. CanBehaviour allows the
 * move only while the ball is in its shoot behaviour. Single play and multiplayer each predict
 * where the ball will be at the animation's "ball_in" event. They turn the character toward that
 * point and stretch the root motion forward so the hand can reach it. Single play sends the
 * FEVERCHIPOUT ball request itself, and only when the hand is close enough and TimeCheck allows
 * it. Multiplayer instead sends the character state at once. When the animation ends, the
 * character goes back to CharacterMove.
 */
using System;
using UnityEngine;

namespace FB {
	// バスケフィーバー　チップアウト
	public class FeverChipout : CharacterBehaviour {
		/// <summary>
		/// Animation name. Both start methods set it to "chipout" again before use.
		/// </summary>
		private string anim = "chipout";

		/// <summary>
		/// A non-null Hook replaces the matching method body. A non-null Fix runs before the body.
		/// </summary>
		private static LuaInterface.LuaFunction	m_Hook_OnAnimEnd;
		private static LuaInterface.LuaFunction	m_Fix_OnAnimEnd;
		private static LuaInterface.LuaFunction	m_Hook_CanBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_CanBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_TimeCheck;
		private static LuaInterface.LuaFunction	m_Fix_TimeCheck;
		private static LuaInterface.LuaFunction	m_Hook_SingleStartChipout;
		private static LuaInterface.LuaFunction	m_Fix_SingleStartChipout;
		private static LuaInterface.LuaFunction	m_Hook_MultiStartChipout;
		private static LuaInterface.LuaFunction	m_Fix_MultiStartChipout;

		public override CharacterBehaviour.ID charBehavID {
			get { return CharacterBehaviour.ID.FeverChipout; }
		}

		/// <summary>
		/// Whatever animation ends, the behaviour hands control back to character movement.
		/// </summary>
		public override void OnAnimEnd (string animEnd)
		{
			if(m_Hook_OnAnimEnd != null)
			{
				m_Hook_OnAnimEnd.Call(this, animEnd);
				return;
			}
			if (m_Fix_OnAnimEnd != null)
			{
				m_Fix_OnAnimEnd.Call(this, animEnd);
			}
			skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
		}
		
		/// <summary>
		/// Allowed only while the ball is in the SHOOT behaviour.
		/// </summary>
		public override bool CanBehaviour ()
		{
			if(m_Hook_CanBehaviour != null)
			{
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null)
			{
				m_Fix_CanBehaviour.Call(this);
			}
			if(ball.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				return true;
			}
			return false;
		}

		public override void ProcessMultiBehaviour ()
		{
			if(m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null)
			{
				m_Fix_ProcessMultiBehaviour.Call(this);
			}
			MultiStartChipout();
		}
		
		public override void ProcessSingleBehaviour ()
		{
			if(m_Hook_ProcessSingleBehaviour != null)
			{
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null)
			{
				m_Fix_ProcessSingleBehaviour.Call(this);
			}
			SingleStartChipout();
		}

		/// <summary>
		/// Returns true once the ball's shot animation has reached its last RimCollision event, or
		/// at once when the animation has no such event. It returns false while the ball is not
		/// shooting.
		/// </summary>
		private bool TimeCheck()
		{
			if(m_Hook_TimeCheck != null)
			{
				return Convert.ToBoolean(m_Hook_TimeCheck.Call(this)[0]);
			}
			if (m_Fix_TimeCheck != null)
			{
				m_Fix_TimeCheck.Call(this);
			}
			if (ball.state.behaviour != BallBehaviour.ID.SHOOT)
			{
				return false;
			}
			var movingAnimation = BallAnimation.Find(ball.state.animation);
			var rim_collision = movingAnimation.FindEventLast("RimCollision");

			if (rim_collision == null)
			{
				return true;
			}
			
			// The rim hit time is the shot's start time in the ball state plus the event's offset.
			float rimtime = ball.state.time + rim_collision.time;

			if (GameTime.local < rimtime)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Single play: the local state is always published. The ball request is sent only when a
		/// tip is possible.
		/// </summary>
		private void SingleStartChipout()
		{
			if(m_Hook_SingleStartChipout != null)
			{
				m_Hook_SingleStartChipout.Call(this);
				return;
			}
			if (m_Fix_SingleStartChipout != null)
			{
				m_Fix_SingleStartChipout.Call(this);
			}
			anim			= "chipout";

			// The "ball_in" event gives the time from animation start to contact, and the ball and
			// root positions at that moment.
			var ballIn		= AnimEvent(anim, "ball_in");
			float future	= GameTime.local + ballIn.time;
			var ballposition	= ball.PredictPosition(future);
			
			float yaw			= VectorEx.Yaw(ballposition - position);
			// The predicted ball is moved into the character's frame, with yaw taken from the
			// character to the ball. So z is the forward distance.
			ballposition		= VectorEx.WorldToLocalPoint(VectorEx.YZero(position), yaw, ballposition);
			
			var ballMoveDistance	= ballposition - ballIn.ballPosition;
			
			var animScale			= Vector3.one;
			// The forward root motion is scaled so the hand reaches the ball, clamped to -1..1.
			// With root z 1.0, event ball z 1.5 and predicted z 2.0, the scale is 0.5.
			animScale.z				= Mathf.Clamp(ballMoveDistance.z / ballIn.rootPosition.z, -1f, 1f);
			
			var dribbleOffset		= ballIn.rootPosition;
			dribbleOffset.Scale(animScale);
			
			// Expected hand point after scaling. Its sideways offset is zeroed next.
			Vector3 p0				= dribbleOffset + ballIn.ballPosition;
			
			// 正面以外の移動はしてほしくないから固定
			p0.x = 0f;
			// ホーム、チップアウトしてもらっちゃ困る時はチップアウトをかまさない。
			if(ball.state.behaviour != BallBehaviour.ID.SHOOT ||
			   ball.state.goalIn ||
			   ball.position.y < 2.0f ||
			   Vector3.Distance(VectorEx.YZero(ball.position), VectorEx.YZero(position)) > 3.0f)
			{
				// No tip is tried when the ball is no longer shooting, has already gone in, is
				// below 2.0 height, or is more than 3.0 away horizontally. The animation still
				// plays.
				state.behaviour				= charBehavID;
				state.turn	= gameManager.state.turn;
				
				state.time					= GameTime.local;
				
				state.position				= VectorEx.YZero(position);
				state.yaw					= yaw;
				state.velocity = Vector3.zero;
				state.targetVelocity = Vector3.zero;
				state.mecanim				= anim;
				state.charanim				= anim;
				state.rootAnimScale			= animScale;
				state.lookTarget			= 0;
				
				NotifyStateChanged(false);
			}
			else
			{
				Vector3 p1	= ballposition;
				
				// The distance returned by Math3d.DistancePointFromLineSegment for dribbleOffset
				// against the p0–p1 segment decides whether the hand is close enough.
				float Distance	= Math3d.DistancePointFromLineSegment(dribbleOffset, p0, p1);
				// The reach limit is 1.2 times the table's rebound hand range. TimeCheck is only
				// asked when the hand passes this check.
				bool checkAll	= Distance <= table.legacyStat.reboundHandRange * 1.2f;
				if (checkAll == true)
				{
					checkAll	= TimeCheck();
				}
				
				state.behaviour				= charBehavID;
				state.turn	= gameManager.state.turn;
				
				state.time					= GameTime.local;
				
				state.position				= VectorEx.YZero(position);
				state.yaw					= yaw;
				state.velocity = Vector3.zero;
				state.targetVelocity = Vector3.zero;
				state.mecanim				= anim;
				state.charanim				= anim;
				state.rootAnimScale			= animScale;
				state.lookTarget			= 0;
				state.feverStyle			= 0;
				
				NotifyStateChanged(false);
				
				if (checkAll == true)
				{
					// The ball animation is looked up for the character's level and position. The
					// request is timed to the future contact time and carries the predicted ball
					// position.
					BallAnimation chipOutAnimation	= BallAnimation.Find(BallBehaviour.Type.FEVERCHIPOUT, character.stat.level, position, false, 0f);
					
					ballposition	= ball.PredictPosition(future);
					ball.SendShootRequest(charBehavID,
						BallBehaviour.Type.FEVERCHIPOUT,
						charID,
						future,
						chipOutAnimation.name,
						false,
						0f,
						false,
						stat.shootMarked,
						ballposition);
				}
			}
		}

		/// <summary>
		/// Multiplayer: the same reach geometry as in single play, but no ball request is sent
		/// here. The state is always sent directly.
		/// </summary>
		private void MultiStartChipout()
		{
			if(m_Hook_MultiStartChipout != null)
			{
				m_Hook_MultiStartChipout.Call(this);
				return;
			}
			if (m_Fix_MultiStartChipout != null)
			{
				m_Fix_MultiStartChipout.Call(this);
			}
			// A local copy of the current transform position is used in this method.
			Vector3	position	= transform.position;
			anim			= "chipout";
			
			var ballIn		= AnimEvent(anim, "ball_in");
			float future	= GameTime.local + ballIn.time;
			var ballposition	= ball.PredictPosition(future);
			
			float yaw			= VectorEx.Yaw(ballposition - position);
			ballposition		= VectorEx.WorldToLocalPoint(
										VectorEx.YZero(position), yaw, ballposition);
			
			var ballMoveDistance	= ballposition - ballIn.ballPosition;
			
			var animScale			= Vector3.one;
			animScale.z				= Mathf.Clamp(
										ballMoveDistance.z / ballIn.rootPosition.z, -1f, 1f);
			
			var dribbleOffset		= ballIn.rootPosition;
			dribbleOffset.Scale(animScale);
			
			Vector3 p0				= dribbleOffset + ballIn.ballPosition;
			
			// 正面以外の移動はしてほしくないから固定
			p0.x = 0f;
			// ホーム、チップアウトしてもらっちゃ困る時はチップアウトをかまさない。
			if(ball.state.behaviour != BallBehaviour.ID.SHOOT ||
			   ball.state.goalIn ||
			   ball.position.y < 2.0f ||
			   Vector3.Distance(VectorEx.YZero(ball.position), VectorEx.YZero(position)) > 3.0f)
			{
				state.behaviour				= charBehavID;
				state.turn	= gameManager.state.turn;
				state.time						= GameTime.local;
				state.position					= VectorEx.YZero(position);
				state.yaw						= yaw;
				
				state.velocity					= Vector3.zero;
				state.targetVelocity			= Vector3.zero;
				
				state.rootAnimScale				= animScale;
				state.lookTarget				= 0;
				
				// The state is notified with null animation names, and the names are filled in
				// afterwards for the direct send.
				state.shootpercent				= 100.0f;
				state.mecanim					= null;
				state.charanim					= null;
				
				NotifyStateChanged(true);
				
				state.mecanim					= anim;
				state.charanim					= anim;
				// The target position is where the chipout animation ends, for this body shape and
				// yaw.
				state.targetPosition = CharacterAnimation.Find(character.table.bodyShape, state.charanim)
				                         .GetWorldPositionByAnimEnd(character, state.yaw);

				// CharacterCommand Send
				character.SendCharacterStateImmediately(state);
			}
			else
			{
				Vector3 p1	= ballposition;
				
				float distance		= Math3d.DistancePointFromLineSegment(dribbleOffset, p0, p1);
				bool checkAll		= distance <= table.legacyStat.reboundHandRange * 1.2f;
				if (checkAll == true)
				{
					checkAll		= TimeCheck();
				}

				state.behaviour				= charBehavID;
				state.turn	= gameManager.state.turn;

				state.time						= GameTime.local;
				state.position					= VectorEx.YZero(position);
				state.yaw						= yaw;
				
				state.velocity					= Vector3.zero;
				state.targetVelocity			= Vector3.zero;
				
				state.rootAnimScale				= animScale;
				state.lookTarget				= 0;
				
				state.feverStyle				= 0;

				state.shootpercent				= 100f;
				state.shootmarked				= stat.shootMarked;
				// The tip case also sends the predicted contact position of the ball and the
				// shooter's current position.
				state.ballPos					= ball.PredictPosition(future);
				state.shootfutureposition		= state.position;
				state.mecanim					= null;
				state.charanim					= null;

				NotifyStateChanged(true);
				
				state.mecanim					= anim;
				state.charanim					= anim;
				state.targetPosition = CharacterAnimation.Find(character.table.bodyShape, state.charanim)
				                         .GetWorldPositionByAnimEnd(character, state.yaw);

				// キャラコマンドセンド
				character.SendCharacterStateImmediately(state);
			}
		}
	}
}	
