/*
 * Runs the fever charge shot: the character winds up a shot while a gauge fills, and the gauge
 * value when charging ends sets a Good, Nice or Perfect rating. StartFeverChargeShot picks a left,
 * right or straight shooting animation and publishes the character state. It then starts the
 * ShootDelay coroutine, which fills gaugeValue each frame. Charging ends either when the gauge
 * reaches MAX_TIME or when OnFeverInputChanged sees the fever input released. Both endings rate
 * the gauge through GetAdditionalPercent, play the matching sound and send the state in Start
 * mode. CalculateProbability reads the same gaugeValue to add the charge bonus to the shoot
 * percent. Each method first checks a static Lua function pair: a non-null Hook replaces the
 * method body, and a non-null Fix runs before it.
 */
using System;
using System.Collections;
using UnityEngine;

// バスケフィーバー チャージシュート

namespace FB {
	public class FeverChargeShot : CharacterBehaviour {
		/// <summary>
		/// The order matters: (int)step picks both the text sprite index and the sound name, so
		/// Good is 0, Nice is 1 and Perfect is 2.
		/// </summary>
		private enum Step {
			Good,
			Nice,
			Perfect,
		} 

		/// <summary>
		/// The lower-cased names of these values are the animation inventory category keys.
		/// </summary>
		private enum Type {
			Ready,
			Shoot,
			ShootLeft,
			ShootRight,
		}

		/// <summary>
		/// The gauge is full at this value, which ends the ShootDelay loop.
		/// </summary>
		private const float MAX_TIME	= 1f;

		/// <summary>
		/// Charge progress. ShootDelay resets it to 0 and raises it each frame.
		/// GetAdditionalPercent and CalculateProbability read it to pick the step.
		/// </summary>
		private float gaugeValue = 0f;

		private const string UI_GAUGE	= "uiState_fever_charge_shot_gauge";
		private const string UI_TEXT	= "uiState_fever_charge_shot_text";

		/// <summary>
		/// Animation event name that hides both charge UI effects in OnAnimEvent.
		/// </summary>
		private const string EVENT_NAME = "chargeui_off";
		// SE
		private const string FILE_NAME_FORMAT
										= "se_charge_{0}";

		/// <summary>
		/// Category keys built from the Type names, for example "shootleft".
		/// </summary>
		private string ready			= Type.Ready.ToString().ToLower();
		private string shoot			= Type.Shoot.ToString().ToLower();
		private string shootLeft		= Type.ShootLeft.ToString().ToLower();
		private string shootRight		= Type.ShootRight.ToString().ToLower();
		
		public override CharacterBehaviour.ID charBehavID {
			get { return CharacterBehaviour.ID.FeverChargeShot; }
		}

		// TYPE
		private Type	type;
		/// <summary>
		/// Last rating set by GetAdditionalPercent. It is read right after that call to choose the
		/// sound file.
		/// </summary>
		private Step	step;

		/// <summary>
		/// Handle to the running ShootDelay coroutine, or null when nothing is charging.
		/// OnFeverInputChanged acts only while it is non-null.
		/// </summary>
		private Coroutine	coroutine;

		// UI
		private UIFeverChargeShotGauge	uiGauge;
		private UIFeverChargeShotText	uiText;

		//射撃モーション位置
		private bool	isLeft	= false;

		/// <summary>
		/// For each method below, the Hook function, when set, is called in place of the body. The
		/// Fix function, when set, is called first and the body then runs.
		/// </summary>
		private static LuaInterface.LuaFunction	m_Hook_Initialize;
		private static LuaInterface.LuaFunction	m_Fix_Initialize;
		private static LuaInterface.LuaFunction	m_Hook_InitializeUI;
		private static LuaInterface.LuaFunction	m_Fix_InitializeUI;
		private static LuaInterface.LuaFunction	m_Hook_CanBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_CanBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction	m_Fix_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction	m_Hook_StartAction;
		private static LuaInterface.LuaFunction	m_Fix_StartAction;
		private static LuaInterface.LuaFunction	m_Hook_OnAnimEvent;
		private static LuaInterface.LuaFunction	m_Fix_OnAnimEvent;
		private static LuaInterface.LuaFunction	m_Hook_StartFeverChargeReady;
		private static LuaInterface.LuaFunction	m_Fix_StartFeverChargeReady;
		private static LuaInterface.LuaFunction	m_Hook_ShootDelay;
		private static LuaInterface.LuaFunction	m_Fix_ShootDelay;
		private static LuaInterface.LuaFunction	m_Hook_OnFeverInputChanged;
		private static LuaInterface.LuaFunction	m_Fix_OnFeverInputChanged;
		private static LuaInterface.LuaFunction	m_Hook_SendActionStart;
		private static LuaInterface.LuaFunction	m_Fix_SendActionStart;
		private static LuaInterface.LuaFunction	m_Hook_StartFeverChargeShot;
		private static LuaInterface.LuaFunction	m_Fix_StartFeverChargeShot;
		private static LuaInterface.LuaFunction	m_Hook_FindType;
		private static LuaInterface.LuaFunction	m_Fix_FindType;
		private static LuaInterface.LuaFunction	m_Hook_CalculateProbability;
		private static LuaInterface.LuaFunction	m_Fix_CalculateProbability;
		private static LuaInterface.LuaFunction	m_Hook_GetAdditionalPercent;
		private static LuaInterface.LuaFunction	m_Fix_GetAdditionalPercent;

		/// <summary>
		/// The animation inventory is built before the UI is initialised and before base.Initialize
		/// runs.
		/// </summary>
		public override bool Initialize ()
		{
			if(m_Hook_Initialize != null)
			{
				return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null)
			{
				m_Fix_Initialize.Call(this);
			}
			SetAnimationInventory(false);
			// UI初期化
			InitializeUI();
			
			return base.Initialize();
		}

		/// <summary>
		/// Builds the inventory only on first use or when reset is true. Otherwise the existing
		/// inventory is left untouched.
		/// </summary>
		public override void SetAnimationInventory (bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if(animationInventory == null)
				{
					animationInventory	= new AnimationInventory();
				}
				else
				{
					animationInventory.Reset();
				}
				// Registers ready, shootleft and shootright in the category list. Then all four
				// keys are mapped to their fever_charge_shot animation names.
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { ready, shootLeft, shootRight });
				animationInventory.AddItemToInventory(ready, 		"fever_charge_shot_ready");
				animationInventory.AddItemToInventory(shoot,		"fever_charge_shot_shoot");
				animationInventory.AddItemToInventory(shootLeft,	"fever_charge_shot_left");
				animationInventory.AddItemToInventory(shootRight,	"fever_charge_shot_right");
			}
		}
		
		/// <summary>
		/// Plays each UI effect only long enough to get its component, then stops it at once. If
		/// the gauge effect returns null, the method returns early and uiText stays null.
		/// </summary>
		private void InitializeUI()
		{
			if(m_Hook_InitializeUI != null)
			{
				m_Hook_InitializeUI.Call(this);
				return;
			}
			if (m_Fix_InitializeUI != null)
			{
				m_Fix_InitializeUI.Call(this);
			}
			// Play returns the effect's GameObject. The gauge component is cached from it for
			// ShootDelay to update.
			var go = character.effect.Play(UI_GAUGE);
			if (go == null)
			{
				return;
			}
			uiGauge = go.GetComponent<UIFeverChargeShotGauge>();
			if (uiGauge != null)
			{
				// The thresholds are cumulative times, so each gauge band is the difference
				// between two of them. With Good 0.5, Nice 0.7 and Perfect 0.8, the bands are 0.5,
				// 0.2, 0.1 and 0.2, and the last band fills the gauge up to 1.
				float good	= character.stat.global.FeverChargeShotGoodTime;
				float nice	= (character.stat.global.FeverChargeShotNiceTime - character.stat.global.FeverChargeShotGoodTime);
				float perfect	= (character.stat.global.FeverChargeShotPerfectTime - character.stat.global.FeverChargeShotNiceTime);
				float nice2		= 1f - (good + nice + perfect);
				uiGauge.Initialize(new float[] { good, nice, perfect, nice2 });
			}
			character.effect.Stop(UI_GAUGE);

			// The text component is cached the same way and starts on sprite 0, the Good sprite.
			var text = character.effect.Play(UI_TEXT);
			uiText = text.GetComponent<UIFeverChargeShotText>();
			if (uiText != null)
			{
				uiText.SetSprite(0);
			}
			character.effect.Stop(UI_TEXT);
		}

		public override bool CanBehaviour()
		{
			if(m_Hook_CanBehaviour != null)
			{
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null)
			{
				m_Fix_CanBehaviour.Call(this);
			}
			// Every check runs, and any one of them can clear the flag: the ball-clear game state,
			// not owning the ball, or standing outside the allowed area.
			bool canBehav	= true;

			// Behaviorがボール取りの瞬間だったら
			if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
			{
				canBehav = false;
			}

			if (!ball.IsOwner(character.charID))
			{
				canBehav	= false;
			}

			if (!IsWithinCorrectArea())
			{
				canBehav	= false;
			}
			return canBehav;
		}

        /// <summary>
        /// Multiplayer and single play both enter through StartFeverChargeShot.
        /// </summary>
        public override void ProcessMultiBehaviour() {
			if(m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null)
			{
				m_Fix_ProcessMultiBehaviour.Call(this);
			}
			StartFeverChargeShot();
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
			StartFeverChargeShot();
		}

		/// <summary>
		/// Only the left and right shooting animations open an ankle-break window.
		/// </summary>
		public override void StartAction ()
		{
			if(m_Hook_StartAction != null)
			{
				m_Hook_StartAction.Call(this);
				return;
			}
			if (m_Fix_StartAction != null)
			{
				m_Fix_StartAction.Call(this);
			}
			// アンクルブレイクするかもしれないので足関連
			if (state.category == shootLeft || state.category == shootRight)
			{
				// The window opens and closes at the times of the ankleBreakEnabled and
				// ankleBreakDisabled events of the current animation.
				skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);
			}
		}

		public override void OnAnimEvent (string evt)
		{
			if(m_Hook_OnAnimEvent != null)
			{
				m_Hook_OnAnimEvent.Call(this, evt);
				return;
			}
			if (m_Fix_OnAnimEvent != null)
			{
				m_Fix_OnAnimEvent.Call(this, evt);
			}
			// Both UI effects are hidden when the animation sends this event.
			if (evt == EVENT_NAME)
			{
				character.effect.Stop(UI_GAUGE);
				character.effect.Stop(UI_TEXT);
			}
		}
		
		//フィーバーチャージ撃ち準備
		private void StartFeverChargeReady ()
		{
			if(m_Hook_StartFeverChargeReady != null)
			{
				m_Hook_StartFeverChargeReady.Call(this);
				return;
			}
			if (m_Fix_StartFeverChargeReady != null)
			{
				m_Fix_StartFeverChargeReady.Call(this);
			}
			// isLeft stays true unless the move input is at a positive signed angle from the
			// direction to the rim, measured around the up axis with height removed.
			isLeft = true;

			var diffrimDirection = VectorEx.YZero(rim.position - position);
			var val = VectorEx.SignedAngle(diffrimDirection, moveInput, Vector3.up);

			if (val > 0f)
			{
				isLeft = false;
			}
			// Sets up the ready pose that faces the rim, with zero velocity and no collision.
			type	= Type.Ready;

			// チャージショットのモーション判断
			animationInventory.SetCategory(type.ToString());
			
			// 送信ステート/
			state.behaviour	= charBehavID;
			state.turn	= gameManager.state.turn;
			state.time	= GameTime.local;
			state.position = VectorEx.YZero(position);
			
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rim.position);

			state.mecanim	= animationInventory.name;
			state.charanim	= animationInventory.name;

			state.collision = false;
			state.targetPosition = GetMoveStopPosition();
			// In multiplayer, fever is consumed and the character is stopped. The state is also
			// sent in Prepare mode with no ball or shot position.
			if(!GameModeHelper.singlePlay)
			{
				character.skill.ConsumeFever(this);
				character.CharacterStop(character.transform.position);
				state.shootfutureposition = null;
				state.ballPos = null;
				state.actionmode = CharacterState.ActionMode.Prepare;
			}

			animationInventory.SetStateCategory();
			// アニメーションインベントリーのアクティベートをチェック
			animationInventory.Reset();
			
			NotifyStateChanged(false);
			// Charging starts here, so the gauge fill follows the state notification.
			coroutine	= StartCoroutine(ShootDelay());

			// In training skill play, the training manager is told about the behaviour change.
			if (GameModeHelper.isTraining == true && gameManager.trainingManager.trainingState == TrainingManager.State.SkillPlay)
			{
				gameManager.trainingManager.OnCharacterStateChanged(charBehavID);
			}
		}

		// チャージ状態を保持
		private IEnumerator ShootDelay()
		{
			// When the hook is set, the coroutine ends at once and the gauge is never filled.
			if(m_Hook_ShootDelay != null)
			{
				m_Hook_ShootDelay.Call(this);
				yield break;
			}
			if (m_Fix_ShootDelay != null)
			{
				m_Fix_ShootDelay.Call(this);
			}
			// チャージ初期化
			gaugeValue		= 0f;
			// The gauge effect is shown again. It was stopped during InitializeUI.
			character.effect.Play(UI_GAUGE);

			// ゲージMAXまで、ずっと回す
			while (gaugeValue < MAX_TIME)
			{
				// The gauge rises by deltaTime times FeverChargeShotSpeed each frame. At speed 2
				// it reaches 1 in about 0.5 seconds, and the last frame can overshoot 1.
				gaugeValue += Time.deltaTime * character.stat.global.FeverChargeShotSpeed;
				uiGauge.slider.value	= gaugeValue;

				if (DebugUI.isOn)
				{
					DebugUI.Text(character.transform, "gaugeValue", gaugeValue);
				}
				yield return null;
			}

			// A full gauge is at or above every threshold below 1, so GetAdditionalPercent falls
			// through to its last branch and rates it Good.
			character.effect.Play(UI_TEXT);

			// シュート
			GetAdditionalPercent();
			// SE
			SoundManager.Instance.PlaySFX(string.Format(FILE_NAME_FORMAT, (int)step));
			// The handle is cleared before sending, so a later input release cannot finish the
			// shot a second time.
			coroutine		= null;
			SendActionStart();
		}

		public override void OnFeverInputChanged (bool _feverInput)
		{
			if(m_Hook_OnFeverInputChanged != null)
			{
				m_Hook_OnFeverInputChanged.Call(this, _feverInput);
				return;
			}
			if (m_Fix_OnFeverInputChanged != null)
			{
				m_Fix_OnFeverInputChanged.Call(this, _feverInput);
			}
			// Releasing fever input while charging stops the fill early and ends the shot with the
			// current gauge value. With no charge running, the release is ignored.
			if (_feverInput == false && coroutine != null)
			{
				StopCoroutine(coroutine);
				coroutine	= null;
				//演出 Play中に外すと演出が終わるまで、外れない
				character.effect.Play(UI_TEXT);
				
				// シュート
				GetAdditionalPercent();
				// SE
				SoundManager.Instance.PlaySFX(string.Format(FILE_NAME_FORMAT, (int)step));

				SendActionStart();
			}
		}

		/// <summary>
		/// Switches the stored state to Start mode and sends it at once, outside the usual
		/// notification path.
		/// </summary>
		private void SendActionStart()
		{
			if(m_Hook_SendActionStart != null)
			{
				m_Hook_SendActionStart.Call(this);
				return;
			}
			if (m_Fix_SendActionStart != null)
			{
				m_Fix_SendActionStart.Call(this);
			}
			state.actionmode = CharacterState.ActionMode.Start;
			character.SendCharacterStateImmediately(state);
		}

		//フィーバーチャージ撃ち
		private void StartFeverChargeShot ()
		{
			if(m_Hook_StartFeverChargeShot != null)
			{
				m_Hook_StartFeverChargeShot.Call(this);
				return;
			}
			if (m_Fix_StartFeverChargeShot != null)
			{
				m_Fix_StartFeverChargeShot.Call(this);
			}
			// No move input gives a straight shot. Otherwise a positive signed angle from the rim
			// direction gives ShootRight, and zero or negative gives ShootLeft.
			if (moveInput == Vector3.zero)
			{
				type = Type.Shoot;
			}
			else
			{
				Vector3 d	= VectorEx.YZero(rim.position - position);
				float signedAngle	= VectorEx.SignedAngle(d, moveInput, Vector3.up);
				if (signedAngle > 0f)
				{
					type	= Type.ShootRight;
				}
				else
				{
					type	= Type.ShootLeft;
				}
			}

			// チャージショットのモーション判断
			animationInventory.SetCategory(type.ToString());

			// 送信ステート
			state.behaviour	= charBehavID;
			state.turn	= gameManager.state.turn;
			state.time	= GameTime.local;
			state.position = VectorEx.YZero(position);

			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rim.position);
			
			state.mecanim	= animationInventory.name;
			state.charanim	= animationInventory.name;

			state.lookTarget = 0;
			state.collision = false;
			state.targetPosition = GetMoveStopPosition();

			// The three-point flag marks a long shot in multiplayer state and feeds the
			// single-play shoot request.
			bool threePoint = character.IsThreePoint();
			// Multiplayer only fills the state in Prepare mode, with the hand and root positions
			// and the ball-out time. The Start mode is sent later by SendActionStart.
			if (!GameModeHelper.singlePlay)
			{
				state.isLongPass = threePoint;
				state.shootmarked	= stat.shootMarked;
				state.ballPos = animationInventory.GetHandPositionInWorld();
				state.shootfutureposition = animationInventory.GetRootPositionInWorld();
				character.CharacterStop(character.transform.position);
				character.m_fBallOutTime = animationInventory.ballOutTime;
				state.actionmode = CharacterState.ActionMode.Prepare;
			}
			else
			{
				// Single play sends the range shoot request right away, timed to the animation's
				// ball-out time.
				SendShootRequest(true,
					new ShootRequest(BallBehaviour.Type.RANGE_SHOOT,
									 animationInventory.ballOutTime,
									 threePoint,
									 animationInventory.GetHandPositionInWorld()),
					new BallAnimationSearch(position));
			}

			// The state category is set first, because the ankle-break times are read from the
			// animation stored in state.charanim.
			animationInventory.SetStateCategory();
			// アンクルブレイクするかもしれないからアニメーションセットを行なってから
			// アンクルブレイクの処理を行なう
			skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);

			NotifyStateChanged(false);
			// The gauge starts filling after the state has been announced.
			coroutine	= StartCoroutine(ShootDelay());
		}
		
		//近影か遠影か編み分け
		private BallBehaviour.Type FindType ()
		{
			if(m_Hook_FindType != null)
			{
				return (BallBehaviour.Type)m_Hook_FindType.Call(this)[0];
			}
			if (m_Fix_FindType != null)
			{
				m_Fix_FindType.Call(this);
			}
			// A shot is near or range based only on the horizontal distance to the rim, tested
			// against the stage's near zone.
			var horizontalDistance = Vector3.Distance(VectorEx.YZero(rim.position), VectorEx.YZero(position));
			if(stage.IsInsideNearZone(horizontalDistance))
			{
				return BallBehaviour.Type.NEAR_SHOT;
			}
			else
			{
				return BallBehaviour.Type.RANGE_SHOOT;
			}
		}

		protected override float CalculateProbability()
		{
			if(m_Hook_CalculateProbability != null)
			{
				return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
			}
			if (m_Fix_CalculateProbability != null)
			{
				m_Fix_CalculateProbability.Call(this);
			}
			
			// GetAdditionalPercent also sets step and the text sprite as a side effect.
			float additionalPercent = GetAdditionalPercent();

			// The charge bonus goes in as the additional percent. The second argument is 0.
			var rate = stat.GetShootPercent(charBehavID, 0f, additionalPercent);

			if(DebugUI.isOn)
			{
				DebugUI.Text("feverChargeShotpercent", additionalPercent, false);
			}

			return rate;
		}

		/// <summary>
		/// チャージの追加算出
		/// </summary>
		private float GetAdditionalPercent()
		{
			if(m_Hook_GetAdditionalPercent != null)
			{
				return Convert.ToSingle(m_Hook_GetAdditionalPercent.Call(this)[0]);
			}
			if (m_Fix_GetAdditionalPercent != null)
			{
				m_Fix_GetAdditionalPercent.Call(this);
			}
			float percent;

			// The thresholds are checked in ascending order, and the first one above the gauge
			// value wins. With Good 0.5, Nice 0.7 and Perfect 0.8, a gauge of 0.75 rates Perfect
			// and a gauge of 0.9 falls back to Good.
			if (gaugeValue < stat.global.FeverChargeShotGoodTime)
			{
				percent	= stat.global.FeverChargeShotGoodPercent;
				step	= FeverChargeShot.Step.Good;
			}
			else if (gaugeValue < stat.global.FeverChargeShotNiceTime)
			{
				percent	= stat.global.FeverChargeShotNicePercent;
				step	= FeverChargeShot.Step.Nice;
			}
			else if (gaugeValue < stat.global.FeverChargeShotPerfectTime)
			{
				percent	= stat.global.FeverChargeShotPerfectPercent;
				step	= FeverChargeShot.Step.Perfect;
			}
			else
			{
				// Charging past the Perfect threshold counts as Good again.
				percent	= stat.global.FeverChargeShotGoodPercent;
				step	= FeverChargeShot.Step.Good;
			}

			// The text sprite is updated only when InitializeUI found the component.
			if (uiText != null)
			{
				uiText.SetSprite((int)step);
			}

			return percent;
			
		}
	}
}
