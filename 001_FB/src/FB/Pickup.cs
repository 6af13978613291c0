/*
 * Lets a character grab a loose ball and plays the pickup animation. CanBehaviour decides on the
 * server whether a pickup may start. The two Process methods then fill the shared character state
 * with a velocity aimed at where the ball is predicted to be BALL_IN_TIME from now. In single
 * play, ProcessSingleBehaviour also asks the ball for ownership. After the animation, OnAnimEnd
 * picks the next behaviour. In multiplayer, if ownership has not arrived yet, it sets
 * m_fEndPickUpTime, and Update then replays the animation until the ball is owned. Each method
 * first checks a Lua hook that replaces its body, then a Lua fix that runs before the body.
 */
using UnityEngine;
using LuaInterface;

namespace FB{
	public class Pickup : CharacterBehaviour
	{
		public float ballinTime;
		/// <summary>
		/// Starting value of BALL_IN_TIME.
		/// </summary>
		public const float MAX_DELAY = 0.05f;
		private const float RANGE = 0.9f;
		/// <summary>
		/// Distance short of the predicted ball position at which the approach stops; it is
		/// subtracted before the approach speed is computed.
		/// </summary>
		private const float BALL_IN_Z = 0.5f;
		/// <summary>
		/// A ball higher than this (world Y) cannot be picked up.
		/// </summary>
		private const float BALL_IN_MAX_Y = 1.7f;
		/// <summary>
		/// Lead time used to predict the ball position. ProcessSingleBehaviour overwrites it with
		/// 0.21, so on the same instance ProcessMultiBehaviour uses 0.05 until that has happened.
		/// </summary>
		public float BALL_IN_TIME = MAX_DELAY;
		/// <summary>
		/// Time of the last accepted pickup, used by the DELAY cooldown in CanBehaviour.
		/// </summary>
		private float lastTime;

		/// <summary>
		/// For each method, a non-null m_Hook_ function is called instead of the C# body. A
		/// non-null m_Fix_ function is called and the C# body still runs afterwards.
		/// </summary>
		private static LuaFunction m_Hook_Update = null;
		private static LuaFunction m_Fix_Update;
		private static LuaFunction m_Hook_PlayAnimationAgain;
		private static LuaFunction m_Fix_PlayAnimationAgain;
		private static LuaFunction m_Hook_OnAnimEnd;
		private static LuaFunction m_Fix_OnAnimEnd;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaFunction m_Hook_Determine;
		private static LuaFunction m_Fix_Determine;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;

		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Pickup; } }
		/// <summary>
		/// Minimum seconds between two accepted pickups by this behaviour.
		/// </summary>
		private const float DELAY = 1f;

		/// <summary>
		/// Acts only in multiplayer, and only while m_fEndPickUpTime is non-zero, which happens
		/// after the pickup animation ended without ownership.
		/// </summary>
		void Update()
		{
			if(m_Hook_Update != null){
				m_Hook_Update.Call(new object[]{this});
				return;
			}
			if(m_Fix_Update != null){
				m_Fix_Update.Call(new object[]{this});
			}
			if(!GameModeHelper.singlePlay && character.m_fEndPickUpTime > 0){
				// Ownership has arrived, so clearing the timestamp stops this polling before
				// switching to Dribble.
				if(Singleton<Ball>.Instance.IsOwner(character.charID)){
					character.m_fEndPickUpTime = 0;
					skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
				}else{
					if(character.animator.animEnd){
						PlayAnimationAgain();
					}
				}
			}
		}

		/// <summary>
		/// Restarts the current pickup clip. It stamps the state with the current time and forces
		/// the animator to replay even though the state name is unchanged.
		/// </summary>
		private void PlayAnimationAgain()
		{
			if(m_Hook_PlayAnimationAgain != null){
				m_Hook_PlayAnimationAgain.Call(new object[]{this});
				return;
			}
			if(m_Fix_PlayAnimationAgain != null){
				m_Fix_PlayAnimationAgain.Call(new object[]{this});
			}
		
			state.time = GameTime.local;

			state.forceAnimPlay = true;
			animator.OnCharacterStateChanged(state);
		}

		/// <summary>
		/// In single play, ownership decides the next behaviour: Dribble in training, Keep
		/// otherwise, and CharacterMove without the ball. In multiplayer, an owner goes to Dribble.
		/// A non-owner records the end time so Update keeps replaying until ownership is confirmed.
		/// </summary>
		public override void OnAnimEnd (string animState)
		{
			if(m_Hook_OnAnimEnd != null){
				m_Hook_OnAnimEnd.Call(new object[]{this, animState});
				return;
			}
			if(m_Fix_OnAnimEnd != null){
				m_Fix_OnAnimEnd.Call(new object[]{this, animState});
			}

			if(GameModeHelper.singlePlay)
			{
				if(Singleton<Ball>.Instance.IsOwner(character.charID) == true)
				{
					if(GameModeHelper.isTraining == true)
						skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
					else
						skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
				}
				else
					skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
				
				return;
			}

			if(Singleton<Ball>.Instance.IsOwner(character.charID)){
				skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
			}else
				character.m_fEndPickUpTime = GameTime.local;
		}
	
		/// <summary>
		/// Server-side gate for starting a pickup. The checks run in order and the first failure
		/// returns false. Only a full pass has side effects: it records lastTime (starting the
		/// one-second cooldown) and clears m_fEndPickUpTime, so calling this counts as an attempt.
		/// </summary>
		public override bool CanBehaviour ()
		{
			if(m_Hook_CanBehaviour != null){
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[]{this})[0]);
			}
			if(m_Fix_CanBehaviour != null){
				m_Fix_CanBehaviour.Call(new object[]{this});
			}

			if(!server)
				return false;

			// Blocks pickups for one second after a jump-ball toss, detected as a SHOOT state
			// whose animation name contains "jumpball".
			if(ball.state.behaviour == BallBehaviour.ID.SHOOT &&
				ball.state.animation.Contains("jumpball") && 
				GameTime.local - ball.state.time < 1.0f){
				return false;
			}

			// Stunned or knocked-down characters cannot pick up.
			if(character.state.behaviour == CharacterBehaviour.ID.Stun ||
				character.state.behaviour == CharacterBehaviour.ID.Stepback ||
				character.state.behaviour == CharacterBehaviour.ID.Falldown ||
				character.state.behaviour == CharacterBehaviour.ID.Fallback ||
				state.behaviour == CharacterBehaviour.ID.FalldownAir ){

				return false;
			}
						
			if(ball.state.behaviour == BallBehaviour.ID.OWNED)
				return false;

			if( ball.state.behaviour == BallBehaviour.ID.PASS) {
				return false;
			}
				
			// Grace windows after other ball events: 0.8 s after a physics ball (main mode only)
			// and 0.5 s after a steal, interception or failed receive. For example, a steal at
			// 10.0 and a check at 10.3 give 0.3 < 0.5, so the pickup is refused.
			if ( !GameModeHelper.isNotMainMode && Singleton<CharacterManager>.Instance.m_fStartPhysicBallTime > 0 )
			{
				float nTimeDelta = GameTime.local - Singleton<CharacterManager>.Instance.m_fStartPhysicBallTime;
				if ( nTimeDelta < 0.8f )
					return false;
			}

			if ( Singleton<CharacterManager>.Instance.m_fStartStealTime > 0 )
			{
				float nTimeDelta = GameTime.local - Singleton<CharacterManager>.Instance.m_fStartStealTime;
				if ( nTimeDelta < 0.5f )
					return false;
			}

			if ( Singleton<CharacterManager>.Instance.m_fStartInterCeptTime > 0 )
			{
				float nTimeDelta = GameTime.local - Singleton<CharacterManager>.Instance.m_fStartInterCeptTime;
				if ( nTimeDelta < 0.5f )
					return false;
			}


			if ( Singleton<CharacterManager>.Instance.m_fStartReceiveFailTime > 0 )
			{
				float nTimeDelta = GameTime.local - Singleton<CharacterManager>.Instance.m_fStartReceiveFailTime;
				if( nTimeDelta < 0.5f )
					return false;
			}

			Vector3 forward = transform.forward;
			forward.y = 0;
			float directionDelta = Vector3.Angle(moveInput, forward);
			
			float timeDelta = GameTime.local - lastTime;

			// Cooldown: with lastTime 5.0, a check at 5.8 fails and one at 6.1 passes.
			if(timeDelta <= DELAY){
				return false;
			}

			if(!ball.isActiveAndEnabled){
				return false;
			}

			// A shot ball counts only once it is loose; the later IsLooseBall check also rejects
			// any non-loose ball.
			if ( ball.state.behaviour == BallBehaviour.ID.SHOOT )
			{
				if ( !ball.IsLooseBall() )
					return false;
			}

		    if (ball.state.behaviour == BallBehaviour.ID.NONE)
				return false;

			// No pickups during goal or jump-ball phases, or during penetration actions other than
			// FeverDash.
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn ||
			   Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Jumpball ||
			   !ball.IsLooseBall() ||
			   ( CharacterBehaviourEx.GetActionType(character.state.behaviour) == CharacterState.ActionType.Penetration &&
			    character.state.behaviour != CharacterBehaviour.ID.FeverDash))
				return false;

			Vector3 ballPosition = Singleton<Ball>.Instance.transform.position;
			Vector3 charPosition = character.transform.position;
			float lineDist = character.GetComponent<Character>().radius * 0.7f;

			float dist = Vector3.Distance(character.transform.position.YZero(), ballPosition.YZero());
		
			if(ballPosition.y > BALL_IN_MAX_Y)
			{
				return false;
			}
								
			Vector3 test = character.transform.position;
			test.y = 0.0f;

			// Horizontal distance only. Together with the BALL_IN_MAX_Y check, the ball must be
			// within a 0.9 m radius and no higher than 1.7 m.
			float dist2 = Vector3.Distance(ballPosition.YZero(), test);

			if(RANGE < dist2)
			{
				return false;
			}

			////2D
			if (!GameModeHelper.isNotMainMode)
			{
				Vector3 wPos = Singleton<Ball>.Instance.transform.position;
				wPos.y = 0;

				Vector3 sPos = character.transform.position;
				sPos.y = 0;

				Vector3 dirDist = wPos - sPos;

				float dirDot = Vector3.Angle(transform.forward, dirDist);
				if (dirDot > 180)
				{
					return false;
				}
			}
			
			lastTime = GameTime.local;
			character.m_fEndPickUpTime = 0;

			return true;
		}
		
		/// <summary>
		/// Single-play path. It fixes the lead time at 0.21 s and aims the character at the ball's
		/// predicted position. It broadcasts the Pickup state, then asks the ball to switch
		/// ownership at the predicted arrival time.
		/// </summary>
		public override void ProcessSingleBehaviour ()
		{
			if(m_Hook_ProcessSingleBehaviour != null){
				m_Hook_ProcessSingleBehaviour.Call(new object[]{this});
				return;
			}
			if(m_Fix_ProcessSingleBehaviour != null){
				m_Fix_ProcessSingleBehaviour.Call(new object[]{this});
			}
			BALL_IN_TIME = 0.21f;

			Vector3 ballPosition = ball.PredictPosition(GameTime.local + BALL_IN_TIME);
			Vector3 dir = ballPosition.YZero() - position.YZero();
			float yaw = dir.Yaw();
			// Speed needed to close the gap minus BALL_IN_Z within the lead time. For example,
			// 0.92 m gives (0.92 - 0.5) / 0.21 = 2.0. Any gap of 0.5 m or less gives 0.
			float velocity = Mathf.Max(0, dir.magnitude - BALL_IN_Z) / BALL_IN_TIME;
			Vector3 velocityVector = velocity * dir.normalized;

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.velocity = velocityVector;
			state.targetVelocity = velocityVector;
			state.yaw = yaw;
			state.mecanim = "Pickup";
			state.charanim = "Pickup";
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.feverStyle = 0;

			// The state is broadcast before the ownership request; the request carries the same
			// arrival time used for the prediction.
			NotifyStateChanged(false);

			// owner change
			ball.SendOwnBallRequest(charID, GameTime.local + BALL_IN_TIME, charBehavID);
		}
        
		/// <summary>
		/// Reports whether ballPos lies inside a capsule of capsuleRadius around the segment from
		/// root to hand. The Lua hook returns the result at index 0 and a replacement ballVelocity
		/// at index 1. The C# path leaves ballVelocity untouched.
		/// </summary>
		public static bool Determine(Character character, bool movingForward, Vector3 root, Vector3 hand, Vector3 ballPos, ref Vector3 ballVelocity, float capsuleRadius)
		{
			if(m_Hook_Determine != null){
				object[] objs = m_Hook_Determine.Call(new object[]{character, movingForward, root, hand, ballPos, capsuleRadius});
				ballVelocity = (UnityEngine.Vector3)objs[1];
				return System.Convert.ToBoolean(objs[0]);
			}
			if(m_Fix_Determine != null){
				m_Fix_Determine.Call(new object[]{character, movingForward, root, hand, ballPos, capsuleRadius});
			}

			// During training replay, pickups always succeed, so recorded sequences play back
			// regardless of geometry.
			if( GameModeHelper.isTraining )
			{
				if ( Singleton<GameManager>.Instance.trainingManager.GetRecorderMode() == Recorder.Mode.Play )
					return true;
			}

			// Lifts root to hand height, so the capsule axis lies horizontally at hand level.
			root.y = hand.y;

			float intersectionDist = 0f;
			bool bRet = true;
			bRet = Math3d.CapsulePointIntersectionWithCapsuleEndPoints(root, hand, capsuleRadius, ballPos, ref intersectionDist);
			if (!bRet)
				return false;

			return true;
		}

		/// <summary>
		/// Multiplayer path. It fills the same approach state as the single-play path and also
		/// stores the predicted ball position. It pins the character's movement to its current
		/// position: a stop when it has no direction, otherwise an interpolation whose start and
		/// destination are both the current position. It then notifies with an extra flag during
		/// AttackReady and after a CharacterStop otherwise.
		/// </summary>
		public override void ProcessMultiBehaviour ()
		{
			if(m_Hook_ProcessMultiBehaviour != null){
				m_Hook_ProcessMultiBehaviour.Call(new object[]{this});
				return;
			}
			if(m_Fix_ProcessMultiBehaviour != null){
				m_Fix_ProcessMultiBehaviour.Call(new object[]{this});
			}

			Vector3 charPos = transform.position;
			float ballTime = GameTime.local + BALL_IN_TIME;
			Vector3 ballPosition = ball.PredictPosition(ballTime);
			Vector3 dir = ballPosition.YZero() - transform.position.YZero();
			float yaw = dir.Yaw();
			float velocity = Mathf.Max(0, dir.magnitude - BALL_IN_Z) / BALL_IN_TIME;
			Vector3 velocityVector = velocity * dir.normalized;
			
			// Briefly blocks input for user characters of type USER_ORIGINAL.
			if(character.charType == CharacterType.USER_ORIGINAL){
				DisableInputForSeconds(0.1f);
			}
			
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = transform.position.YZero();
			state.velocity = velocityVector;
			state.targetVelocity = velocityVector;
			state.yaw = yaw;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.feverStyle = 0;
			
			state.ballPos = ballPosition;
			state.targetPosition = transform.position;
						
			if(character.m_vDirection.x == 0.0f && character.m_vDirection.y == 0.0f && character.m_vDirection.z == 0.0f)
			{
				character.CollideStop(transform.position);

				character.state.position = transform.position;
			}
			else
			{
				character.state.position = transform.position;
				character.m_vStart = transform.position;
				character.m_vCurPos = transform.position;
				character.m_vDest = state.targetPosition;
				character.m_bInter = true;	
			}

			// Seconds since the last shoot-receive, sent along as ServerLastestTime.
			float nLastestTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
			float nLastestShootTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;

			state.ServerLastestTime = nLastestTime;
			state.success = true;

			if(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
			{
				state.mecanim = "Pickup";
				state.charanim = null;
				NotifyStateChanged(true);
			}
			else
			{
				state.mecanim = "Pickup";
				state.charanim = null;
				character.CharacterStop(character.transform.position);
				NotifyStateChanged(false);
			}
		}
	}
}
