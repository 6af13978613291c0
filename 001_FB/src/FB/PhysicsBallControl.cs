/*
 * Ball behaviour for loose, physics-driven flight after steals, intercepts, blocks, failed catches
 * and other deflections. On enable it turns on the stage colliders, clears the last passer,
 * records the physics start time, places the ball and then releases the rigidbody with the state
 * velocity as an impulse, followed by sounds, effects and vibration chosen by the causing
 * behaviour. Each frame the ball is clamped by the stage's Z bound for the character, and position
 * queries extrapolate the current horizontal velocity. Disabling turns the colliders off again and
 * makes the rigidbody kinematic.
 */
namespace FB
{
	using UnityEngine;

	/// <summary>
	/// 物理挙動のときのボールのふるまい.
	/// </summary>
	public class PhysicsBallControl : BallBehaviour
	{
		/// <summary>ボールの挙動インスタンス.</summary>
		public override BallBehaviour.ID ballBehavID { get { return BallBehaviour.ID.PHYSICS; } }

		/// <summary>初期化.</summary>
		/// <param name="value">On:再生 Off:停止.</param>
		public void Initialize(bool value)
		{
			// Both true and false store the current game time; value is not read.
			Singleton<CharacterManager>.Instance.m_fStartPhysicBallTime = GameTime.local;
		}

		/// <summary>OnEnable.</summary>
		private void OnEnable()
		{
			// かわされたり、弾かれたりした場合、ゴールポストに当たれるようにしておく
			Singleton<Stage>.Instance.SetActiveColliders( true );

			ball.SetLastPass(null);
			Initialize(true);

			// インターセプト die直後にインターセプトすると、無敵にならないため、無敵になるようにタイムを登録
			ball.InterceptCooldownTime();

			// The start point depends on the cause: the intercepter's ball-in point, the
			// receiver's physics-ball point, or the state position for everything else.
			if (state.charBehaviour == CharacterBehaviour.ID.Intercept) {
				Character intercepter = Character.GetByID(state.passintercepter);
				if (intercepter != null) {
					transform.position = intercepter.skill.GetFBBehaviour<Intercept>().GetBallInPosition();
				}
			}
			else if (state.charBehaviour == CharacterBehaviour.ID.Receive) {
				Character receiver = Character.GetByID(state.passReceiver);
				if (receiver != null) {
					if (GameModeHelper.singlePlay) {
						transform.position = receiver.skill.GetFBBehaviour<Receive>().GetPhysicBallInPosition();
						// In single play a zero velocity is replaced with the receiver's stored
						// ball velocity, so the impulse below is not zero.
						if (state.velocity.x == 0 &&
						    state.velocity.y == 0 &&
						    state.velocity.z == 0) {
							state.velocity = receiver.state.ballVelocity;
						}
					}
					else {
						transform.position = receiver.skill.GetFBBehaviour<Receive>().GetPhysicBallInPosition();
					}
				}
			}
			else {
				ball.ballEffectController.SetLifetimeSmoothTrail(false);
				transform.position = state.position;
			}

			// The body must stop being kinematic before AddForce, since forces do not move
			// kinematic rigidbodies; Impulse changes velocity at once by velocity divided by mass.
			rigidbody.isKinematic = false;
			rigidbody.AddForce(state.velocity, ForceMode.Impulse);

			Character c = Character.GetByID( state.charID );

			// Steal and intercept play the steal sound and a state effect on the causing
			// character; the commentary voice plays only during a game.
			if (state.charBehaviour == CharacterBehaviour.ID.Steal ||
				state.charBehaviour == CharacterBehaviour.ID.Intercept) {

				Sound.Play("steal", c);
				if ((c != null) && (c.effect != null)) {
					switch(state.charBehaviour) {
					case CharacterBehaviour.ID.Steal:
						c.effect.Play("uiState_still");
						break;
					case CharacterBehaviour.ID.Intercept:
						c.effect.Play("uiState_intercept");
						break;
					}
				}
				if( gameManager.isDuringGame )	{
					gameManager.npcController.mcu.PlaySound(state.charBehaviour.ToString(), MCU.Voice.Type.Null);
				}

			} else if (state.charBehaviour.GetActionType() == CharacterState.ActionType.Block) {

				Sound.Play("block", ball.audioSource);
				if( gameManager.isDuringGame )	gameManager.npcController.mcu.PlaySound(state.charBehaviour.ToString(), MCU.Voice.Type.Null);

			} else if (state.charBehaviour.GetActionType() == CharacterState.ActionType.Pass)	{
				// A pass makes fail sounds only when the causing character has m_bReceiveFail set.
				if( c != null && c.m_bReceiveFail ) {
					gameManager.npcController.mcu.PlaySound("LongpassFail", MCU.Voice.Type.Null);
					Sound.Play("longpass_fail", ball.audioSource);
				}
			}

			ball.FlashEffect();

			Viberate();

			if (GameModeHelper.isBasicTraining) {
				BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnPhysics);
			}
			else if (GameModeHelper.isTutorial) {
				TutorialManager.Invoke(TutorialBehaviour.TutorialEvent.OnPhysics);
			}
		}

		/// <summary>
		/// Vibrates only for the observed character in observer mode or the user in a match:
		/// intensity 1 for block, 0 for intercept or steal, nothing for other action types. It
		/// reads the character's current behaviour, not state.charBehaviour.
		/// </summary>
		protected override void Viberate(int intensity = 0)
		{
			Character c = Character.GetByID(state.charID);

			if (c != null) {
				if( Singleton<GameManager>.Instance.m_bMyObserverMode ) // リプレイ・ウォッチ観戦
				{
					// キャラクター
					Character observeChar = Character.GetByID( Singleton<CharacterManager>.Instance.m_uObserverTargetID );
					if( observeChar != null && c == observeChar ) {
						switch (c.state.behaviour.GetActionType()) {
						case CharacterState.ActionType.Block:
							base.Viberate(1);
							break;
						case CharacterState.ActionType.Intercept:
						case CharacterState.ActionType.Steal:
							base.Viberate(0);
							break;
						}
					}
				}
				else // 対戦
				{
					if (c == Character.user) {
						switch (c.state.behaviour.GetActionType()) {
						case CharacterState.ActionType.Block:
							base.Viberate(1);
							break;
						case CharacterState.ActionType.Intercept:
						case CharacterState.ActionType.Steal:
							base.Viberate(0);
							break;
						}
					}
				}
			}
		}

		/// <summary>OnDisable.</summary>
		private void OnDisable()
		{
			// ボール位置再調整対策 OnDisable で止めてるやつを コライダーを OFF した
			if( Singleton<Stage>.Instance != null ) {
				Singleton<Stage>.Instance.SetActiveColliders( false );
			}

			Initialize(false);
			// Made kinematic again only while the object stays active.
			if (gameObject.activeInHierarchy) {
				rigidbody.isKinematic = true;
			}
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
			Character c = Character.GetByID( state.charID );
			// Clamped every frame so the rolling ball stays within the stage's Z bound.
			Vector3 zbound = Singleton<Stage>.Instance.ZBoundStageInBall (c, transform.position);
			transform.position = zbound;
		}

		/// <summary>物理干渉ボールの位置座標取得.</summary>
		/// <returns>ボールの位置座標.</returns>
		/// <param name="_state">ボールの状態.</param>
		/// <param name="time">時間.</param>
		public override Vector3 GetPosition(BallState _state, float time)
		{
			// Vertical speed is dropped: with velocity (2, 5, 0) and time 0.5 seconds ahead, the
			// prediction moves 1 unit in x only; a past time gives a negative step.
			Vector3 velocity = rigidbody.velocity;
			velocity.y = 0;
			float diffTime = time - GameTime.local;
			Vector3 diffVelocity = velocity * diffTime;
			Vector3 position = transform.position + diffVelocity;

			Character c = Character.GetByID( state.charID );
			return Singleton<Stage>.Instance.ZBoundStageInBall(c, position);
		}
	}
}
