/*
 * Drives a character through catching a pass, from the waiting pose to the hand-off into the next
 * behaviour. In single play, ProcessSingleBehaviour sets a waiting or running pose and sets mode
 * to Waiting. OnEnableCoroutine then waits until the chosen animation's ball_in event lines up
 * with the end of the ball's flight, and OnAnimEnd calls EndReceive(string). In multi play,
 * ProcessMultiBehaviour computes the start time, and Update walks mode through Waiting, Received,
 * InputWaiting, ReceiveEnd and None, calling ReceiveBall and EndReceive. Most methods first check
 * a static Lua function: a Hook replaces the C# body, while a Fix runs before it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace FB
{
	public class Receive : CharacterBehaviour
	{
		private const float LIMIT_LATENCY    = 0.15f;

		/// <summary>
		/// Set false when the coroutine starts, true on the "Jump" sound event, and false again on
		/// "land", at animation end and in OnDisable.
		/// </summary>
		public  bool        isJumping        = true;
		public  bool        fever_Start      = false;
		/// <summary>
		/// Receive animation chosen in StartMultiReceive; Update, OnAnimEnd, ReceiveBall and
		/// EndReceive(string) treat "receive_overhead" differently from every other value.
		/// </summary>
		public  string      m_StrReceiveAnim;

		/// <summary>
		/// Horizontal (XZ) distance between passer and receiver below which any non-overhead pass
		/// uses the fast receive animations.
		/// </summary>
		private const float SHORT_RECEIVE_DIST = 3.0f;

		/// <summary>
		/// True when the receive happens while running. ProcessSingleBehaviour sets it from
		/// animator speed and CheckMoveReceive sets it from distance to the move destination.
		/// GetReceiveAnimation clears it whenever it picks a standing animation, so its value after
		/// that call decides the running or standing branches elsewhere.
		/// </summary>
		public bool  m_bIsMoveReceive   = false;
		/// <summary>
		/// Stamped with GameTime.local when EndReceive finishes a running receive.
		/// </summary>
		public float m_fEndReceiveTime  = 0;
        /// <summary>
        /// Ball yaw relative to the character's facing, cached by GetBallAngle. The single-play
        /// path of GetReceiveAnimation reads the value cached earlier; the multi-play path
        /// refreshes it first.
        /// </summary>
        private float fBallYaw;
        /// <summary>
        /// Side receives need the yaw inside (40, 120] on the right or [-120, -40) on the left. For
        /// example, 90 with the ball on the right gives receiverun_right, while 150 falls through
        /// to the front/back test.
        /// </summary>
        private const float ANGLE_DEFAULT = 40f;
        private const float ANGLE_BACK_RECEIVE = 120f;

        /// <summary>
        /// Mode drives Update in multi play. In single play, OnEnableCoroutine proceeds only from
        /// Waiting and leaves the mode at ReceiveEnd.
        /// </summary>
        public enum Mode {
			None,
			Waiting,
			Received,
			InputWaiting,
			ReceiveEnd,
		};

        /// <summary>
        /// Game time at which the receive animation must start so that its ball_in event lands when
        /// the ball's flight animation ends; Update compares GameTime.local against it.
        /// </summary>
        public float m_fReceiveAnimStartTime = 0f;
        /// <summary>
        /// Local time plus the ball flight duration, taken when StartMultiReceive runs.
        /// </summary>
        public float m_fRealBallInTime = 0f;

		// ローカルでのみ使用する
		private Mode       mode            = Mode.Waiting;
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Receive; } }

		/// <summary>
		/// Ground-level position taken in StartMultiReceive; multi-play GetBallInPosition uses it
		/// as the origin of the ball_in point.
		/// </summary>
		private Vector3    passStartPosition = Vector3.zero;
		/// <summary>
		/// Deadline on the elapsedTime clock, set by OnAnimEnd to 0.1 s after the animation ends.
		/// </summary>
		private float      m_inputWaitingTime;
		/// <summary>
		/// Sum of Time.deltaTime from Update in multi play; OnDisable resets it to zero.
		/// </summary>
		private float      elapsedTime;
		private string     selectedAnim = string.Empty;
		private BallBehaviour.PassType m_selectedPassType; // Receiveのパスのタイプを記録しておく
		/// <summary>
		/// Latched by rectangle input on the server when a ReceiveAndRun behaviour exists, and
		/// cleared by StartReceive. It lets EndReceive try ReceiveAndRun even if the button is no
		/// longer held.
		/// </summary>
		private bool       transferReceiveAndRun;
		/// <summary>
		/// Cached ball_in event filled lazily by GetBallInPosition or GetPhysicBallInPosition.
		/// OnDisable clears it so the next receive looks it up again.
		/// </summary>
		private CharacterAnimation.Event selectedEvent;

		public bool isLand = false;
		public bool receiveAnd_feverStart = false;

		/// <summary>
		/// Looks up the "ball_in" event of the receive animation for the ball's current pass.
		/// Because it goes through GetReceiveAnimation, it also records the pass type and may clear
		/// m_bIsMoveReceive.
		/// </summary>
		private CharacterAnimation.Event GetBallInEvent(BallBehaviour.PassType passType, bool longPass)
		{
			string animation = GetReceiveAnimation(ball.state.passType, ball.state.isLongPass);
			var evt = AnimEvent(animation, "ball_in");
			return evt;
		}

        /// <summary>
        /// Drops the character position to y = 0, converts the ball position into the character's
        /// local frame using its state yaw, and returns the yaw of that local point.
        /// </summary>
        private float GetBallAngle()
        {
            if (m_Hook_GetBallAngle != null)
            {
                return System.Convert.ToSingle(m_Hook_GetBallAngle.Call(new object[]{this})[0]);
            }
            if (m_Fix_GetBallAngle != null) {
                m_Fix_GetBallAngle.Call(new object[]{this});
            }
            Vector3 hip_pos = this.character.transform.position;
            hip_pos.y = 0f;
            Vector3 ball_local = VectorEx.WorldToLocalPoint(hip_pos, character.state.yaw, ball.position);
            float local_yaw = VectorEx.Yaw(ball_local);
            return local_yaw;
        }

		/// <summary>
		/// Picks the receive animation by priority: a short-range fast receive, then single-play or
		/// multi-play rules by sender, fumble, pass type and length, then side, front or back
		/// running receives, then receive_chest. It records the pass type and, on most standing
		/// outcomes, clears m_bIsMoveReceive.
		/// </summary>
		private string GetReceiveAnimation(BallBehaviour.PassType passType, bool longPass)
		{
			m_selectedPassType = passType;

			// FBレシーブアニメ条件変更(2012/12/20)
			if (ball.passSender != null && passType != BallBehaviour.PassType.OVERHEAD ) {
				Vector3 sendPos = ball.passSender.transform.position;
				sendPos.y = 0.0f;
				Vector3 receivePos = character.transform.position;
				receivePos.y = 0.0f;
				float dist = Vector3.Distance(sendPos, receivePos);

				if( dist < SHORT_RECEIVE_DIST)
				{
					//走り中のレシーブか否かでアニメーション変更
					if( m_bIsMoveReceive){
						return "receiverun_fast";
					}else{
						return "receive_fast" ;
					}
				}
			}

			// The single-play rules are checked in order, so a fumble (m_bReceiveFail) beats pass
			// type, and any overhead or short pass ends the choice before the running tests.
			if (GameModeHelper.singlePlay) {
				if (ball.passSender == null) { m_bIsMoveReceive = false; return "receive_chest"; }
				if (character.m_bReceiveFail) { m_bIsMoveReceive = false; return "receive_overhead"; }
				if (passType == BallBehaviour.PassType.OVERHEAD &&  longPass ) { m_bIsMoveReceive = false; return "receive_overhead"; }
				if (passType == BallBehaviour.PassType.OVERHEAD && !longPass ) { m_bIsMoveReceive = false; return "receive_high"; }
				if (passType == BallBehaviour.PassType.SHORTPASS             ) { m_bIsMoveReceive = false; return "receive_chest"; }

				if( m_bIsMoveReceive ){
					// The cross product of facing with the direction to the ball points up when
					// the ball is on the right, because Unity's cross product of forward with
					// right is up. So lrDot above zero means right and below zero means left.
					Vector3 selfToBall = ball.transform.position - character.transform.position;
					Vector3 cross=new Vector3(0f,1f,0f);
					Vector3 cross_ret=Vector3.Cross(character.m_vDirection,selfToBall);
					float lrDot = Vector3.Dot(cross_ret,cross);
					if(lrDot>0){
                        if (fBallYaw > ANGLE_DEFAULT && fBallYaw <= ANGLE_BACK_RECEIVE)
                        {
							return "receiverun_right" ;
						}
					} else if (lrDot<0){
                        if (fBallYaw < -ANGLE_DEFAULT && fBallYaw >= -ANGLE_BACK_RECEIVE)
                        {
							return "receiverun_left" ;
						}
					}
					
					// Positive means the ball is ahead and negative means behind. If it is exactly
					// zero and the yaw is outside the side band, control reaches the standing
					// fallback below.
					float frontDot = Vector3.Dot(character.m_vDirection,selfToBall);
					if(frontDot>0) {
						return "receiverun_chest" ;
					}else if (frontDot<0){
						return "receiverun_back" ;
					}
					
				}
				
				m_bIsMoveReceive = false;
				return "receive_chest" ;
			}

			// Multi-play rules. With no sender, or a long overhead pass, the receive is always a
			// standing one.
			if (ball.passSender == null) { m_bIsMoveReceive = false; return "receive_chest"; }
			if (passType == BallBehaviour.PassType.OVERHEAD &&  longPass ) { m_bIsMoveReceive = false; return "receive_overhead"; }
			
			// Standing short passes choose by type here; other combinations go on to the yaw-based
			// running choice or the final receive_chest.
			if ((!m_bIsMoveReceive) && (!longPass)) {
				if (passType == BallBehaviour.PassType.OVERHEAD ) { return "receive_high"; }
				if (passType == BallBehaviour.PassType.SHORTPASS) { return "receive_chest"; }
			}

            // Refreshed here because in multi play nothing else has updated fBallYaw since the
            // previous receive.
            fBallYaw = GetBallAngle();
			if( m_bIsMoveReceive ){
				Vector3 selfToBall = ball.transform.position - character.transform.position;
				Vector3 cross=new Vector3(0f,1f,0f);
				Vector3 cross_ret=Vector3.Cross(character.m_vDirection,selfToBall);
				float lrDot = Vector3.Dot(cross_ret,cross);
				if(lrDot>0){
                    if (fBallYaw > ANGLE_DEFAULT && fBallYaw <= ANGLE_BACK_RECEIVE)
                    {
						return "receiverun_right" ;
					}
				} else if (lrDot<0){
                    if (fBallYaw < -ANGLE_DEFAULT && fBallYaw >= -ANGLE_BACK_RECEIVE)
                    {
						return "receiverun_left" ;
					}
				}
				
				float frontDot = Vector3.Dot(character.m_vDirection,selfToBall);
				if(frontDot>0) {
					return "receiverun_chest" ;
				}else if (frontDot<0){
					return "receiverun_back" ;
				}
				
			}
			
			return "receive_chest" ;
		}

		/// <summary>
		/// Decides in multi play whether the receive is a running one. It stops the character if
		/// the bound move speed is at or below -1000, or if the character is within 0.01 of its
		/// destination m_vDest; otherwise it marks a running receive.
		/// </summary>
		private void CheckMoveReceive()
		{
			if (m_Hook_CheckMoveReceive != null)
			{
				m_Hook_CheckMoveReceive.Call(new object[]{this});
				return;
			}
			if (m_Fix_CheckMoveReceive != null) {
				m_Fix_CheckMoveReceive.Call(new object[]{this});
			}
			if (character.m_fBoundMoveSpeed <= -1000f)
			{
				m_bIsMoveReceive = false;
				character.CharacterStop(character.transform.position);
				return;
			}

			float dist = Vector3.Distance(transform.position, character.m_vDest);
			if (dist < 0.01)
			{
				m_bIsMoveReceive = false;
				character.CharacterStop(character.transform.position);
			}
			else
			{
				m_bIsMoveReceive = true;
			}
		}

		/// <summary>
		/// Always returns true unless a Hook overrides it. Before that it refreshes the running
		/// flag in multi play, forces a standing receive for long overhead passes, and stamps the
		/// receive start time on the character.
		/// </summary>
		public override bool CanBehaviour()
		{
			if (m_Hook_CanBehaviour != null)
			{
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[]{this})[0]);
			}
			if (m_Fix_CanBehaviour != null) {
				m_Fix_CanBehaviour.Call(new object[]{this});
			}
			if (!GameModeHelper.singlePlay)
			{
				CheckMoveReceive();
			}
			if (ball.state.passType == BallBehaviour.PassType.OVERHEAD && ball.state.isLongPass)
			{
				m_bIsMoveReceive = false;
			}
			character.m_fStartReceiveTime = GameTime.local;
			return true;
		}
		/// <summary>
		/// Single play only. For example, with a ball state time of 10, a flight duration of 1.2
		/// and a ball_in offset of 0.4, the animation starts at 10.8, so ball_in falls at 11.2 when
		/// the ball arrives. If no ball animation is found, the duration counts as 0.
		/// </summary>
		public override IEnumerator OnEnableCoroutine()
		{
			if (m_Hook_OnEnableCoroutine != null)
			{
				m_Hook_OnEnableCoroutine.Call(new object[]{this});
				yield break;
			}
			if (m_Fix_OnEnableCoroutine != null) {
				m_Fix_OnEnableCoroutine.Call(new object[]{this});
			}
			isJumping = false;
			// レシーブモード設定
			if (GameModeHelper.singlePlay)
			{
				// Only a receive prepared by ProcessSingleBehaviour (mode Waiting) proceeds. Mode
				// is set to ReceiveEnd below, so the same receive is not started twice.
				if(mode != Mode.Waiting) { yield break; }

				string animation = GetReceiveAnimation(ball.state.passType, ball.state.IsLongPass());
				var ballIn = AnimEvent(animation, "ball_in");
				var ballAnim = BallAnimation.Find(ball.state.animation);
				float ballAnimDuration = 0f;
				if (ballAnim == null)
				{
				}
				else
				{
					ballAnimDuration = ballAnim.duration;
				}
				var receiveStartTime = ball.state.time + ballAnimDuration - ballIn.time;

				//20140612 レシーブファンブル
				if (character.m_bReceiveFail)
				{
					// On a fumble, a physics ball is requested at the ball_in position for time +
					// duration + offset; with the numbers above that is 11.6.
					var physicsBallIn = ball.state.time + ballAnimDuration + ballIn.time;
					ball.SendPhysicsBallRequest(charID, physicsBallIn, charBehavID, GetBallInPosition(ball.state.passType, ball.state.isLongPass), state.ballVelocity);
				}

				yield return WaitForGameTime(receiveStartTime-0);
				// After the wait, if the ball has left the PASS behaviour and a switch to
				// CharacterMove succeeds, the receive is abandoned.
				if(ball.state.behaviour != BallBehaviour.ID.PASS && character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false)) 
				{
					yield break;
				}

				mode = Mode.ReceiveEnd;
				state.behaviour = charBehavID;
				state.turn = Singleton<GameManager>.Instance.state.turn;
				// Stamped with the scheduled start time rather than the current time, so the
				// animation is timed against the ball's arrival.
				state.time = receiveStartTime;
				state.position = position.YZero();
				// A running receive keeps its velocity and yaw; a standing one stops and turns to
				// face the ball.
				if(!m_bIsMoveReceive)
				{
 					state.velocity = Vector3.zero;
					state.targetVelocity = Vector3.zero;
					state.yaw = VectorEx.Yaw(ball.position - position);
				}

				// The overhead receive turns off character collision.
				if(animation == "receive_overhead")
				{
					state.collision = false;
				}
				state.mecanim = animation;
				state.charanim = animation;
				state.rootAnimScale = null;
				state.forceAnimPlay = false;
				state.lookTarget = 0;
				state.feverStyle = 0;
				NotifyStateChanged();
			}
		}

		// 初期化処理
		private void StartReceive()
		{
			if (m_Hook_StartReceive != null)
			{
				m_Hook_StartReceive.Call(new object[]{this});
				return;
			}
			if (m_Fix_StartReceive != null) {
				m_Fix_StartReceive.Call(new object[]{this});
			}
			// Clears the latch from any earlier receive before a new one starts.
			transferReceiveAndRun = false;
		}

		// ボタン操作を拾う * Update間隔より重いフレームが来た時に入力漏れを拾うため、Update外で入力検知する
		public override void OnRectangleInputChanged(bool _dribbleInput)
		{
			if (m_Hook_OnRectangleInputChanged != null)
			{
				m_Hook_OnRectangleInputChanged.Call(new object[]{this, _dribbleInput});
				return;
			}
			if (m_Fix_OnRectangleInputChanged != null) {
				m_Fix_OnRectangleInputChanged.Call(new object[]{this, _dribbleInput});
			}
			// Only the server latches the input, and only when the character has a ReceiveAndRun
			// behaviour to switch to.
			if ( server && _dribbleInput ) //走り込みレシーブキック
			{
				if (skill.GetFBBehaviour<ReceiveAndRun>() != null) { transferReceiveAndRun = true; }
			}
		}

		// 単機専用の終了処理
		public override void ProcessSingleBehaviour()
		{
			if (m_Hook_ProcessSingleBehaviour != null)
			{
				m_Hook_ProcessSingleBehaviour.Call(new object[]{this});
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call(new object[]{this});
			}
			StartReceive();

			// OnEnableCoroutine only goes ahead while mode is Waiting.
			mode = Mode.Waiting;

			// 走り込みの判定
			if ( animator.velocityRealZ > 1.0f )
			{
				//走ってる
				m_bIsMoveReceive = true;
			}
			else
			{
				m_bIsMoveReceive = false;
			}

			// Caches the yaw here because the single-play rules in GetReceiveAnimation read
			// fBallYaw without recomputing it.
			fBallYaw = GetBallAngle();
			state.behaviour  = charBehavID;
			state.turn       = Singleton<GameManager>.Instance.state.turn;
			state.time       = GameTime.local;

			// 姿勢切り替え処理
			if( !m_bIsMoveReceive ){ 
				// A standing receive snaps to the ground, faces the ball, stops and plays
				// receive_wait. A running receive keeps moving with the Move animation.
				state.position        = position.YZero();
				state.yaw             = VectorEx.Yaw(ball.position - position);
				state.velocity        = Vector3.zero;
				state.targetVelocity  = Vector3.zero;
				state.mecanim         = "receive_wait";
				state.charanim        = "receive_wait";
			}else if( m_bIsMoveReceive ){
				state.mecanim   = "Move";
				state.charanim  = "Move";
			}
			state.rootAnimScale   = null;
			state.forceAnimPlay   = false;
			state.lookTarget      = 0;
			NotifyStateChanged();
		}
		
		// 複機専用の初期化処理
		public void StartMultiReceive()
		{
			if (m_Hook_StartMultiReceive != null)
			{
				m_Hook_StartMultiReceive.Call(new object[]{this});
				return;
			}
			if (m_Fix_StartMultiReceive != null) {
				m_Fix_StartMultiReceive.Call(new object[]{this});
			}
			// Taken before any movement so that GetBallInPosition has a fixed origin for the rest
			// of this receive.
			passStartPosition = position.YZero();

			mode = Mode.Waiting;

			float passEnd = 0.0f;
			// This call may clear m_bIsMoveReceive, which CanBehaviour set, so the running or
			// standing branch below follows the chosen animation.
			m_StrReceiveAnim = GetReceiveAnimation(ball.state.passType, ball.state.isLongPass);
			var ballIn = AnimEvent(m_StrReceiveAnim, "ball_in");
			passEnd = ballIn.time;
			
			var ballAnim = BallAnimation.Find(ball.state.animation);
			float ballAnimDuration = (ballAnim != null) ? ballAnim.duration : 0f;
			// Same timing rule as single play. With a ball time of 5, a duration of 0.8 and an
			// offset of 0.3, the start time is 5.5.
			m_fReceiveAnimStartTime = ball.state.time + ballAnimDuration - passEnd;
			m_fRealBallInTime = GameTime.local + ballAnimDuration;
			
			float timerEvent = ballAnimDuration - passEnd;
			character.receivedStates.Clear();
			
			state.behaviour = charBehavID;
			state.turn      = Singleton<GameManager>.Instance.state.turn;
			state.time      = GameTime.local;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			// The standing branch keeps the ball state's character as the look target; the running
			// branch resets it to 0 below.
			state.lookTarget = ball.state.charID;
			state.feverStyle = 0;
			state.giveMeTheBall = false;

			// 姿勢切り替え
			if( !m_bIsMoveReceive ){ 
				state.mecanim = "receive_wait";
				state.charanim = "receive_wait";
				state.position = character.transform.position;
				// Stops movement, aims the target at GetMoveStopPosition and sends a move packet
				// at once, so other machines see the stop.
				character.StopMove();
				state.yaw = VectorEx.Yaw(ball.position - position);
				state.targetPosition = GetMoveStopPosition();
				character.RapidSendMovePacket("NormalReceive");	//レシーブ時にMoveパケットを送信する #3303  #3456
			}else if( m_bIsMoveReceive ){
				state.mecanim = "Move";
				state.charanim = "Move";
				character.m_bZMoveCollide = false;
				// The running receive keeps moving along the input direction at the stat speed and
				// predicts the target position one unit of time ahead.
				float moveSpeed = stat.GetMovementSpeed();
				state.velocity = moveInput * moveSpeed;
				state.targetVelocity = state.velocity;
				state.position = transform.position;
				state.targetPosition = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, 1.0f);
				state.lookTarget = 0;
				state.yaw = VectorEx.Yaw(moveInput);				
				character.RapidSendMovePacket("MoveReceive");	//レシーブ時にMoveパケットを送信する #3303  #3456
			}
			NotifyStateChanged();
		}
		
		// 複機専用の終了処理
		public override void ProcessMultiBehaviour()
		{
			if (m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(new object[]{this});
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call(new object[]{this});
			}
			// StartReceive must run first, so the latch is cleared before this receive's input
			// arrives.
			StartReceive();
			StartMultiReceive();
		}

		private void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(new object[]{this});
				return;
			}
			if (m_Fix_Update != null) {
				m_Fix_Update.Call(new object[]{this});
			}
			// On the server, a steal in progress stops the state machine for this frame.
			if (server && CheckSteal(character)) return;
			if (GameModeHelper.singlePlay) { return; }

			elapsedTime += Time.deltaTime;

			switch (mode) {
			case Mode.Waiting:
				// Waiting turns into Received once the precomputed start time has passed.
				if (GameTime.local > m_fReceiveAnimStartTime) {
					ReceiveBall();
				}
				break;
			case Mode.InputWaiting:
				// After the 0.1 s input window, non-overhead receives end here; overhead receives
				// are ended by OnAnimEnd through EndReceive(string).
				if (elapsedTime > m_inputWaitingTime) {
					if(m_StrReceiveAnim != "receive_overhead")
					{
						EndReceive();
					}
					mode = Mode.ReceiveEnd;
				}
				break;
			// ReceiveEnd lasts exactly one frame before the mode becomes None and Update stops
			// acting.
			case Mode.ReceiveEnd:
				mode = Mode.None;
				break;
			}

		}

		/// <summary>
		/// Returns true whenever the ball is owned through Steal or StealAndCatch, or is in flight
		/// (PHYSICS) through Steal or MoveSteal, whether or not a stun starts. The stealer is
		/// stunned only if this character's matching steal flag is set and the stealer is found.
		/// </summary>
		public bool CheckSteal(Character character)
		{
			BallState ballState = Singleton<Ball>.Instance.state;
			if (ballState.behaviour == BallBehaviour.ID.OWNED)
			{
				switch(ballState.charBehaviour)
				{
				case CharacterBehaviour.ID.Steal:
				{
					var stealer = Character.GetByID(ballState.charID);
					if (character.m_Steal && stealer != null)
					{
						var stun = character.skill.GetFBBehaviour<Stun>();
						stun.StartStun(stealer, false, Stun.Mode.Defalut, true);
					}
					return true;
				}
				case CharacterBehaviour.ID.StealAndCatch:
					// For StealAndCatch, the stun only applies when this character does not own
					// the ball, but the result is true either way.
					if (!ball.IsOwner(character.charID))
					{
						var stealer = Character.GetByID(ballState.charID);
						if (character.m_StealCatch && stealer != null)
						{
							var stun = character.skill.GetFBBehaviour<Stun>();
							stun.StartStun(stealer, false, Stun.Mode.StealAndCatch, true);
						}
					}
					return true;
				}
			}
			else if (ballState.behaviour == BallBehaviour.ID.PHYSICS)
			{
				if(ball.IsOwner(charID)){
					switch(ballState.charBehaviour){
						case CharacterBehaviour.ID.Steal:{
							var stealer = Character.GetByID(ballState.charID);
							if(character.m_Steal && stealer!=null){
								var stun = character.skill.GetFBBehaviour<Stun>();
								stun.StartStun(stealer, false, Stun.Mode.Defalut, true);
							}
							return true;
						}
						case CharacterBehaviour.ID.MoveSteal:{
							var stealer = Character.GetByID(ballState.charID);
							if(character.m_MoveSteal && stealer!=null){
								var stun = character.skill.GetFBBehaviour<Stun>();
								stun.StartStun(stealer, false, Stun.Mode.Defalut, true);
							}
							return true;
						}
					}
				}else{
					switch(ballState.charBehaviour){
						case CharacterBehaviour.ID.Steal:{
							var stealer = Character.GetByID(ballState.charID);
							if(character.m_Steal && stealer!=null){
								var stun = character.skill.GetFBBehaviour<Stun>();
								stun.StartStun(stealer, false, Stun.Mode.Defalut, true);
							}
							return true;
						}
						case CharacterBehaviour.ID.MoveSteal:{
							var stealer = Character.GetByID(ballState.charID);
							if(character.m_MoveSteal && stealer!=null){
								var stun = character.skill.GetFBBehaviour<Stun>();
								stun.StartStun(stealer, false, Stun.Mode.Defalut, true);
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		public override void OnAnimSound(string evt)
		{
			if (m_Hook_OnAnimSound != null)
			{
				m_Hook_OnAnimSound.Call(new object[]{this, evt});
				return;
			}
			if (m_Fix_OnAnimSound != null) {
				m_Fix_OnAnimSound.Call(new object[]{this, evt});
			}
			// Only the "Jump" and "land" events matter here; every other sound event is ignored.
			switch(evt)
			{
				case "Jump":
					isJumping = true;
					break;
				case "land":
					isLand = true;
					isJumping = false;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// In single play it ends the receive at once. In multi play a Received state moves to
		/// InputWaiting with a deadline 0.1 s later; for example, at elapsedTime 1.35 the deadline
		/// is 1.45. A non-overhead receive that already owns the ball ends straight away, while
		/// overhead receives always end through EndReceive(string).
		/// </summary>
		public override void OnAnimEnd(string animState)
		{
			if (m_Hook_OnAnimEnd != null)
			{
				m_Hook_OnAnimEnd.Call(new object[]{this, animState});
				return;
			}
			if (m_Fix_OnAnimEnd != null) {
				m_Fix_OnAnimEnd.Call(new object[]{this, animState});
			}
			isJumping = false;
			isLand = false;
			if (GameModeHelper.singlePlay) {
				EndReceive (animState);
			} else {
				if (mode == Mode.Received) {
					if(m_StrReceiveAnim != "receive_overhead") 
					{
						if(IsBallOwner()) EndReceive ();
					}
					m_inputWaitingTime = elapsedTime + 0.1f;
					mode = Mode.InputWaiting;
				}
				
				if (m_StrReceiveAnim == "receive_overhead")
				{
					EndReceive (animState);
				}
			}
		}

		/// <summary>
		/// In single play the point comes from the current state position and yaw, and going
		/// through GetReceiveAnimation can change m_bIsMoveReceive. In multi play it uses the
		/// cached event, placed at passStartPosition and facing the ball.
		/// </summary>
		public Vector3 GetBallInPosition(BallBehaviour.PassType passType, bool longPass)
		{
			if (GameModeHelper.singlePlay) {
				var evt = AnimEvent(GetReceiveAnimation(passType, longPass), "ball_in");
				return VectorEx.LocalToWorldPoint(state.position, state.yaw, evt.ballPosition);
			}

			if (selectedEvent == null)
				selectedEvent = GetBallInEvent(passType, longPass);
			return VectorEx.LocalToWorldPoint(passStartPosition, VectorEx.Yaw(ball.position - passStartPosition), selectedEvent.ballPosition);
		}

		/// <summary>
		/// Falls back to the receive_overhead ball_in event if nothing is cached yet. The cache is
		/// shared with GetBallInPosition, so whichever runs first fixes the event for this receive.
		/// </summary>
		public Vector3 GetPhysicBallInPosition()
		{
			if (m_Hook_GetPhysicBallInPosition != null)
			{
				return (Vector3)m_Hook_GetPhysicBallInPosition.Call(new object[]{this})[0];
			}
			if (m_Fix_GetPhysicBallInPosition != null) {
				m_Fix_GetPhysicBallInPosition.Call(new object[]{this});
			}
			if (selectedEvent == null)
			{
				selectedEvent = AnimEvent("receive_overhead", "ball_in");
			}
    		var ball_pos = this.ball.transform.position;
			return VectorEx.LocalToWorldPoint(this.character.transform.position, VectorEx.Yaw(ball_pos - this.character.transform.position), selectedEvent.ballPosition);
		}

		/// <summary>
		/// Starts the receive animation in multi play. A standing receive stops, faces the ball and
		/// sets its stop target; a running receive only sets mecanim and leaves charanim null.
		/// </summary>
		private void ReceiveBall()
		{
			if (m_Hook_ReceiveBall != null)
			{
				m_Hook_ReceiveBall.Call(new object[]{this});
				return;
			}
			if (m_Fix_ReceiveBall != null) {
				m_Fix_ReceiveBall.Call(new object[]{this});
			}
			fBallYaw = GetBallAngle();
         
			state.behaviour  = charBehavID;
			state.turn       = Singleton<GameManager>.Instance.state.turn;
			state.time       = GameTime.local;
			state.position   = character.transform.position;

			// レシーブ時の姿勢切り替え
			if( !m_bIsMoveReceive ){ 
				state.velocity         = Vector3.zero;
				state.targetVelocity   = Vector3.zero;
				state.yaw              = VectorEx.Yaw(ball.position - character.transform.position);
				state.mecanim          = m_StrReceiveAnim;
				state.charanim         = m_StrReceiveAnim;
				state.targetPosition   = GetMoveStopPosition();
			}else{
				state.mecanim          = m_StrReceiveAnim;
				state.charanim         = null;
			}
			if(m_StrReceiveAnim=="receive_overhead")
			{
				state.collision = false;
			}
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.feverStyle = 0;
			NotifyStateChanged();
			
			// The server pushes a move packet and the full state at once, and mode Received lets
			// OnAnimEnd continue the sequence.
			if (server) {character.RapidSendMovePacket("ReceiveBall");character.SendCharacterStateImmediately(state); }  //レシーブ時にMoveパケットを送信する #3303  #3456
			mode = Mode.Received;
		}

		/// <summary>
		/// Counts the character as owner if the ball is owned by it now, or if the ball's pending
		/// next state gives it to this character.
		/// </summary>
		private bool IsBallOwner()
		{
			var isOwner = false;
			if(ball.state.behaviour == BallBehaviour.ID.OWNED)
			{
				if (ball.IsOwner(charID))
				{
					isOwner = true;
				}
			}
			else if(ball.nextState != null && ball.nextState.behaviour == BallBehaviour.ID.OWNED)
			{
				if (ball.nextState.charID == this.charID)
				{
					isOwner = true;
				}
			}
			return isOwner;
		}

		/// <summary>
		/// Tries follow-ups in order and stops at the first transition that succeeds. On the
		/// server, for non-overhead animations, it tries BackstepJumpShot during fever,
		/// JumpShotQuick on circle input, and ReceiveAndRun on rectangle input or the latch, then
		/// Keep. A client with a running receive writes a Dribble state directly. A character that
		/// does not own the ball tries CharacterMove.
		/// </summary>
		private void EndReceive()
		{
			if (m_Hook_EndReceive != null)
			{
				m_Hook_EndReceive.Call(new object[]{this});
				return;
			}
			if (m_Fix_EndReceive != null) {
				m_Fix_EndReceive.Call(new object[]{this});
			}
			if(IsBallOwner()){
				if( server && state.charanim != "receive_overhead" && state.charanim != string.Empty) {
					if( character.fever_start && character.skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepJumpShot, false) ) { return; }
					
					if (character.input.circle && character.skill.ProcessFBTransition(CharacterBehaviour.ID.JumpShotQuick, false)) { return; }
					
					if ( rectangleInput || transferReceiveAndRun )
					{
						if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.ReceiveAndRun, false)) { return; }
					}
				}
                
				if(server) {
                    
					if( m_bIsMoveReceive ){ //レシーブ足踏み中
						m_fEndReceiveTime = GameTime.local;
						if(skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false)) { return; } 
					}else{
						if(skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false)) { return; } 
					}
				} else {
                    
					if( m_bIsMoveReceive ){ //レシーブ足踏み中
						m_fEndReceiveTime = GameTime.local;
						CharacterState s = character.state;
						s.behaviour = CharacterBehaviour.ID.Dribble;
						s.time = GameTime.local;
						s.lookTarget = 0;
						s.markTarget = 0;
						s.charanim = null;
						s.mecanim  = "dribble_relax_rhand";
						character.SetCharacterState(s);
					}else{
						if(skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false)) { return; } 
					}
				}
			}else{
				if(skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false)) { return; } 
			}
		}

		// @param animState = "Normal.receive_chest"
		private void EndReceive(string animState)
		{
			if (m_Hook_EndReceive_1 != null)
			{
				m_Hook_EndReceive_1.Call(new object[]{this, animState});
				return;
			}
			if (m_Fix_EndReceive_1 != null) {
				m_Fix_EndReceive_1.Call(new object[]{this, animState});
			}
			isJumping = false;
			isLand = false;
			
			//20140612 レシーブファンブル
			if( character.m_bReceiveFail && m_StrReceiveAnim == "receive_overhead")
			{
				Singleton<CharacterManager>.Instance.m_fStartReceiveFailTime = GameTime.local;
				if(character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false)) { return; } 
			}
			
			if(IsBallOwner()) {
                
				if(server && state.charanim != "receive_overhead" && state.charanim != string.Empty) {
					if( character.fever_start && character.skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepJumpShot, false) ) { return; }
					if (circleInput && character.skill.GetFBBehaviour<JumpShotQuick>() && character.skill.ProcessFBTransition(CharacterBehaviour.ID.JumpShotQuick, false)) { return; }
					
					if ( rectangleInput||transferReceiveAndRun ) {
						if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.ReceiveAndRun, false)) { return; } 
					}
				}

				if(GameModeHelper.isTraining) {
					if(skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false)) { return; }
                } else if(m_bIsMoveReceive) {
					if(skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false)) { return; } 
				} else {
					if(skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false)) { return; } 
				}
			}else{
				if(character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false)) { return; } 
			}
		}

		/// <summary>
		/// Resets the per-receive cache, clock and flags. Mode None keeps Update idle until the
		/// next ProcessMultiBehaviour sets Waiting.
		/// </summary>
		private void OnDisable()
		{
			if (m_Hook_OnDisable != null)
			{
				m_Hook_OnDisable.Call(new object[]{this});
				return;
			}
			if (m_Fix_OnDisable != null) {
				m_Fix_OnDisable.Call(new object[]{this});
			}
			selectedEvent = null;
			elapsedTime = 0f;
			mode = Mode.None;
			isJumping = false;
			isLand = false;
		}

		/// <summary>
		/// Receive packets are never skipped. While the ball is in PASS, every other packet is
		/// dropped except CharacterMove, which is relabelled with the current behaviour before the
		/// base check.
		/// </summary>
		public override bool CheckSkipMovePacket(ref MovePacket _movePacket){
			if( _movePacket.behaviour == CharacterBehaviour.ID.Receive ){
				AnimationData actionData = Singleton<GameManager>.Instance.GetAnimationDataByID( _movePacket.mecanimid );
				return false;
            }else{
				if(Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS)
				{
					if(_movePacket.behaviour != CharacterBehaviour.ID.CharacterMove) return true;
					_movePacket.behaviour = character.state.behaviour;
				}
			}
			return base.CheckSkipMovePacket(ref _movePacket);
		}
		/// <summary>
		/// Static slots shared by every Receive instance. When a Hook is set, its method calls it
		/// and returns; when a Fix is set, it is called and the C# body then runs. Both start as
		/// null.
		/// </summary>
		private static LuaInterface.LuaFunction m_Hook_GetBallAngle = null;
		private static LuaInterface.LuaFunction m_Fix_GetBallAngle = null;
		private static LuaInterface.LuaFunction m_Hook_CheckMoveReceive = null;
		private static LuaInterface.LuaFunction m_Fix_CheckMoveReceive = null;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_OnEnableCoroutine = null;
		private static LuaInterface.LuaFunction m_Fix_OnEnableCoroutine = null;
		private static LuaInterface.LuaFunction m_Hook_StartReceive = null;
		private static LuaInterface.LuaFunction m_Fix_StartReceive = null;
		private static LuaInterface.LuaFunction m_Hook_OnRectangleInputChanged = null;
		private static LuaInterface.LuaFunction m_Fix_OnRectangleInputChanged = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_StartMultiReceive = null;
		private static LuaInterface.LuaFunction m_Fix_StartMultiReceive = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_Update = null;
		private static LuaInterface.LuaFunction m_Fix_Update = null;
		private static LuaInterface.LuaFunction m_Hook_OnAnimSound = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimSound = null;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Hook_GetPhysicBallInPosition = null;
		private static LuaInterface.LuaFunction m_Fix_GetPhysicBallInPosition = null;
		private static LuaInterface.LuaFunction m_Hook_ReceiveBall = null;
		private static LuaInterface.LuaFunction m_Fix_ReceiveBall = null;
		private static LuaInterface.LuaFunction m_Hook_EndReceive = null;
		private static LuaInterface.LuaFunction m_Fix_EndReceive = null;
		private static LuaInterface.LuaFunction m_Hook_EndReceive_1 = null;
		private static LuaInterface.LuaFunction m_Fix_EndReceive_1 = null;
		private static LuaInterface.LuaFunction m_Hook_OnDisable = null;
		private static LuaInterface.LuaFunction m_Fix_OnDisable = null;
    }
}
