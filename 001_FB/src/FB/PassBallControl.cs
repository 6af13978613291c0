/*
 * Moves the ball along a pass. On enable it resolves the receiver, intercepter and animation from
 * the ball state, gives the passer fever recovery when they are the user, a self deep-learning AI
 * or the observed character, and picks a mode that sets the start position and puts the catching
 * character into the matching behaviour. Each frame the recorded pass animation is turned about Y
 * so its start-to-stop direction follows the real start-to-end direction, and an offset is blended
 * from the start gap to the end gap. Single play and other modes use separate branches for setup
 * and for placement.
 */
namespace FB
{
	using UnityEngine;

	/// <summary>
	/// パスのときのボールのふるまい.
	/// </summary>
	public class PassBallControl : BallBehaviour
	{
		/// <summary>
		/// The mode picks the end point in GetEndPositionByMode, and for Receive it also makes the
		/// animation duration, not the state duration, set the flight time.
		/// </summary>
		public enum Mode
		{
			None,
			Receive,
			Intercept,
			InterceptCatch, // 検証用
			FeverInterceptCatch,  // フィーバー用
		}
		/// <summary>
		/// Set in OnEnable by the Initialize helpers or the switch, and reset to None in OnDisable.
		/// </summary>
		private Mode mode;

		/// <summary>パスを受け取る選手.</summary>
		private Character	receiver;

		/// <summary>インターセプトする選手.</summary>
		private Character	intercepter;

		/// <summary>ボールアニメーションデータ.</summary>
		private BallAnimation	anim;

		/// <summary>ボールの挙動インスタンス.</summary>
		public override BallBehaviour.ID ballBehavID {
			get {
				return BallBehaviour.ID.PASS;
			}
		}

		/// <summary>初期化 受取人、投げて人の位置情報.</summary>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void Initialize( bool value )
		{
			receiver = null;
			intercepter = null;
			anim = null;
			// With false all three stay null, so any later ManualUpdate only asks the host to
			// reset the ball.
			if( value ) {
				receiver	= Character.GetByID( state.passReceiver );
				intercepter	= Character.GetByID( state.passintercepter );
				anim = BallAnimation.Find( state.animation );
			}
		}

		/// <summary>インターセプト初期化.</summary>
		private void InitializeForIntercept()
		{
			// Restarts the flight from the passer's computed pass start point; intercepter is
			// dereferenced, so it must have resolved from state.passintercepter.
			mode = Mode.Intercept;
			Character passer = Character.GetByID(state.charID);
			state.position = Pass.GetStartPosition(passer, receiver, passer.state.charanim);
			intercepter.skill.ProcessFBTransition(CharacterBehaviour.ID.Intercept, false);
		}

		/// <summary>フィーバーインターセプト用初期化処理.</summary>
		private void InitializeForInterceptCatch()
		{
			mode = Mode.FeverInterceptCatch;
			Character passer = Character.GetByID(state.charID);
			state.position = Pass.GetStartPosition(passer, receiver, passer.state.charanim);

			// 通常のリプレイとは異なり、
			// ここで自プレイヤーの状態を変化させないと、
			// 自オブジェクトがカットをしないで終了してしまうので、
			// ボール側で画処理を行う.
			// フィーバー時のカットパーフェクトカットを行う場合は、
			// リプレイデータのカットキャラクタが自分ではないので、
			// この処理を行ってもOK
			if (state.charID != intercepter.charID && !ReplayManager.isReplayingMode) {
				// Skipped when the intercepter is the character in state.charID, or while a replay
				// is playing.
				intercepter.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverInterceptCatch, true);
			}
		}

		/// <summary>受取時初期化. </summary>
		private void InitializeForReceive()
		{
			mode = Mode.Receive;
			// With no receiver the mode is still Receive, but the start position and transition
			// are left as they were.
			if( receiver ) {
				state.position = Singleton<Ball>.Instance.transform.position;
				receiver.skill.ProcessFBTransition(CharacterBehaviour.ID.Receive, false);
			}
		}

		/// <summary>OnEnable.</summary>
		private void OnEnable()
		{	
			// Runs first because the branches below read receiver and anim.
			Initialize(true);

			/* フィーバーゲージリカバリ */
			Character passer = Character.GetByID(state.charID);
			if (passer != null) {
				ball.SetLastPass(passer);
			}

			// In observer mode only the observed character's pass recovers fever; in a match only
			// the user's or a self deep-learning AI's.
			if( Singleton<GameManager>.Instance.m_bMyObserverMode ) // リプレイ・ウォッチ観戦
			{
				Character observeChar = Character.GetByID( Singleton<CharacterManager>.Instance.m_uObserverTargetID );
				if( observeChar != null && passer == observeChar ) {
					passer.skill.fever.Recover(Fever.Action.Pass);
				}
			}
			else // 対戦
			{
				if (passer != null && (passer == Character.user || passer.IsSelfDeepLearningAI)) {
					passer.skill.fever.Recover(Fever.Action.Pass);
				}
			}

			if( GameModeHelper.singlePlay ) {
				// In single play a missing receiver or animation hands placement to the host and
				// returns before the throw sound and training events.
				if (receiver == null || anim == null) {
					if (HostController.Instance.host != null) {
						HostController.Instance.host.ResetBallPosition(state.time);
					}
					return;
				}

				// An alley-oop does not put the receiver into Receive; ManualUpdate takes its end
				// point from AlleyoopDunk instead.
				if( ball.state.passType != BallBehaviour.PassType.ALLEYOOP ) {
					receiver.skill.ProcessFBTransition(CharacterBehaviour.ID.Receive, false);
				}

				if( ball.state.charBehaviour == CharacterBehaviour.ID.FeverInterceptCatch ) {
					InitializeForInterceptCatch();
				}
			} else {
				// Behaviours not listed leave mode at None, so GetEndPositionByMode returns
				// Vector3.zero for them.
				switch(state.charBehaviour) {
				case CharacterBehaviour.ID.Intercept: // インターセプト
					InitializeForIntercept();
					break;
				case CharacterBehaviour.ID.InterceptCatch: // インターセプト用
					mode = Mode.InterceptCatch;
					break;
				case CharacterBehaviour.ID.FeverInterceptCatch: // フィーバーインターセプト用
					InitializeForInterceptCatch();
					break;
				case CharacterBehaviour.ID.Receive: // 受取
					InitializeForReceive();
					break;
				}
			}
			Sound.Play("throwing", ball.audioSource);

			if (GameModeHelper.isBasicTraining) {
				BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnPass);
			}
			else if (GameModeHelper.isTutorial) {
				TutorialManager.Invoke(TutorialBehaviour.TutorialEvent.OnPass);
			}
		}

		/// <summary>OnDisable.</summary>
		private void OnDisable()
		{
			mode = Mode.None;
			Initialize(false);
		}

		/// <summary>Update.</summary>
		private void Update()
		{
			ManualUpdate(Time.deltaTime);
		}

		/// <summary>マニュアル更新.</summary>
		/// <param name="deltaTime">デルタタイム.</param>
		public override void ManualUpdate( float deltaTime )
		{
			// Checked every frame, so a pass whose receiver or animation did not resolve keeps
			// asking the host to reset the ball.
			if (receiver == null || anim == null) {
				if (HostController.Instance.host != null) {
					HostController.Instance.host.ResetBallPosition(state.time);
				}
				return;
			}

			if (GameModeHelper.singlePlay) {
				// Progress from 0 at state.time to 1 at state.time plus anim.duration, clamped by
				// InverseLerp; with time 10, duration 0.5 and local 10.25, t is 0.5.
				float t = Mathf.InverseLerp(state.time, state.time+anim.duration, GameTime.local);

				// ボールの位置情報 任意の時間でアニメーションの場所まで決め打ち

				// 出発地点
				Vector3 start = state.position; 

				// 到着地点 誰から投げられたか？
				Vector3 end = ball.state.passType == BallBehaviour.PassType.ALLEYOOP ?
					receiver.skill.GetFBBehaviour<AlleyoopDunk>().GetBallInPosition() :
					receiver.skill.GetFBBehaviour<Receive>().GetBallInPosition( state.passType, state.IsLongPass() );

				// 出発地点から到着地点の方向ベクトルを算出 
				Vector3 start2end = end - start;

				// アニメーションの方向ベクトルを算出
				Vector3 animDir = anim.GetPositionByNormalized(1f) - anim.GetPositionByNormalized(0f); 

				// 算出したそれぞれの方向ベクトルから回転を算出しアニメーションの位置を補正
				Vector3 animStart = anim.GetPositionByNormalized(0f);
				Vector3 animStop  = anim.GetPositionByNormalized(1f);
				Vector3 animPos   = anim.GetPositionByNormalized(t);
				// Yaw only: if start2end heads 90 degrees and the animation heads 30, the
				// animation is turned by 60, and its heights are kept.
				Quaternion rot = Quaternion.Euler(
					0f, 
					Quaternion.LookRotation(start2end).eulerAngles.y - Quaternion.LookRotation(animDir).eulerAngles.y, 
					0f
				);
				animStart = rot * animStart;
				animStop = rot * animStop;
				animPos = rot * animPos;

				// 補正したアニメーションの位置から始終点を調整
				Vector3 currOffset = start - animStart;
				// currOffset moves the turned animation start onto the real start, next moves the
				// turned stop onto the real end, so at t 0 the ball is at start and at t 1 at end.
				Vector3 next = end - animStop;

				Vector3 en = Vector3.Slerp(currOffset, next, t);
				if (en.y <= 0) {
					en = en.YZero ();
				}

				// 現在位置の算出 回転後の位置 + プレイヤーへの補完位置
				transform.position = animPos + en;
				transform.rotation = rot * anim.GetRotationByNormalized(t);
			} else {
				Quaternion _rot = Quaternion.identity;
				transform.position = GetPosition(state, GameTime.local, out _rot);
				transform.rotation = _rot;
			}
		}

		/// <summary>パスボールの位置座標取得.</summary>
		/// <returns>ボールの位置座標.</returns>
		/// <param name="_state">ボールの状態.</param>
		/// <param name="time">時間.</param>
		public override Vector3 GetPosition(BallState _state, float time)
		{
			// 対人では Rotation を利用しないので、元に戻して対人策
			if( GameModeHelper.singlePlay ) {
				// Resolves the receiver again from the given state, but anim is still this pass's
				// field; only the position is returned.
				Character receiver	= Character.GetByID( _state.passReceiver );
				if( receiver == null || anim == null ) {
					return _state.position;
				}
				float t = Mathf.InverseLerp(_state.time, _state.time+anim.duration, time);

				// ボールの位置情報 任意の時間でアニメーションの場所まで決め打ち

				// 出発地点
				Vector3 start = _state.position; 

				// 到着地点 誰から投げられたか？
				Vector3 end = receiver.fsm.GetComponent<Receive>().GetBallInPosition( _state.passType, _state.IsLongPass() );

				// 出発地点から到着地点の方向ベクトルを算出 
				Vector3 start2end = end - start;

				// アニメーションの方向ベクトルを算出
				Vector3 animDir = anim.GetPositionByNormalized(1f) - anim.GetPositionByNormalized(0f); 

				// 算出したそれぞれの方向ベクトルから回転を算出しアニメーションの位置を補正
				Vector3 animStart = anim.GetPositionByNormalized(0f);
				Vector3 animStop  = anim.GetPositionByNormalized(1f);
				Vector3 animPos   = anim.GetPositionByNormalized(t);
				Quaternion _rot = Quaternion.Euler(
					0f, 
					Quaternion.LookRotation(start2end).eulerAngles.y - Quaternion.LookRotation(animDir).eulerAngles.y, 
					0f
				);
				animStart = _rot * animStart;
				animStop = _rot * animStop;
				animPos = _rot * animPos;

				// 補正したアニメーションの位置から始終点を調整
				Vector3 currOffset = start - animStart;
				Vector3 next = end - animStop;

				// Unlike ManualUpdate, this path keeps a negative y offset and takes the end point
				// from Receive even for an alley-oop.
				Vector3 result = Vector3.Slerp(currOffset, next, t);

				// 現在位置の算出 回転後の位置 + プレイヤーへの補完位置 本来はrotationも講師する必要があるんだけど使わないので知らね
				return animPos + result;
			} else {
				Quaternion _rot = Quaternion.identity;
				return GetPosition(_state, time, out _rot);
			}
		}

		/// <summary>
		/// Placement used outside single play; it also returns the ball rotation.
		/// </summary>
		public Vector3 GetPosition(BallState _state, float time, out Quaternion rotation)
		{
			// 到達時間はMode.Receiveの時だけアニメーション値を使う
			float endTime = (mode == Mode.Receive && anim != null) ? anim.duration : _state.duration;
			float t = Mathf.InverseLerp(_state.time, _state.time + endTime, time);

			// 出発地点
			Vector3 start = _state.position; 

			// 到着地点 誰から投げられたか？
			Vector3 end = GetEndPositionByMode(mode, _state);

			// 出発地点から到着地点の方向ベクトルを算出 
			Vector3 start2end = end - start;
			if (anim == null) {
				rotation = Quaternion.AngleAxis(0.0f, Vector3.zero);
				return Vector3.zero;
			}
			// アニメーションの方向ベクトルを算出
			Vector3 animDir = anim.GetPositionByNormalized(1f) - anim.GetPositionByNormalized(0f); 

			// 算出したそれぞれの方向ベクトルから回転を算出しアニメーションの位置を補正
			Vector3 animStart = anim.GetPositionByNormalized(0f);
			Vector3 animStop  = anim.GetPositionByNormalized(1f);
			Vector3 animPos   = anim.GetPositionByNormalized(t);
			Quaternion _rot = Quaternion.Euler(
				0f, 
				Quaternion.LookRotation(start2end).eulerAngles.y - Quaternion.LookRotation(animDir).eulerAngles.y, 
				0f
			);
			animStart = _rot * animStart;
			animStop = _rot * animStop;
			animPos = _rot * animPos;

			// 補正したアニメーションの位置から始終点を調整
			Vector3 currOffset = start - animStart;
			Vector3 next = end - animStop;

			// Linear blend here, where the single-play paths use Slerp; the endpoints still land
			// on start at t 0 and on end at t 1.
			Vector3 result = Vector3.Lerp(currOffset, next, t);
			if (result.y <= 0) {
				result = result.YZero ();
			}

			// 現在位置の算出 回転後の位置 + プレイヤーへの補完位置
			Vector3 pos = animPos + result;
			rotation = _rot * anim.GetRotationByNormalized(t);
			return pos;
		}

		/// <summary>
		/// モードによって終点の位置が違うので、それを考慮する.
		/// </summary>	
		/// <returns>終点の位置.</returns>
		private Vector3 GetEndPositionByMode(Mode mode, BallState _state)
		{
			// None, InterceptCatch and Receive without a receiver all keep Vector3.zero; Receive
			// aims at the receiver model's position, not at a hand point.
			Vector3 end = Vector3.zero;
			switch(mode) {
			case Mode.Receive:
				if (receiver != null) {
					end = receiver.model.transform.position;
				}
				break;
			case Mode.Intercept: // インターセプト
				end = intercepter.fsm.GetComponent<Intercept>().GetBallInPosition();
				break;
			case Mode.InterceptCatch:
				break;
			case Mode.FeverInterceptCatch: // フィーバー用インターセプト
				end = intercepter.fsm.GetComponent<FeverInterceptCatch>().GetBallInPosition();
				break;
			}
			return end;
		}
	}
}
