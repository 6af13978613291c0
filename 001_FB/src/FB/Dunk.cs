/*
 * Decides whether a character can dunk and then plays the dunk. CanBehaviour runs CanDunk, which
 * picks a near, middle or far dunk type from the flat distance to the rim and sets that type as
 * the animation inventory category. ProcessMultiBehaviour and ProcessSingleBehaviour roll or force
 * the shot result, fill the shared state and send it; the single path also sends a shoot request
 * to the ball. On the server, OnAnimEnd stamps m_fEndDunkTime on the character, and Update then
 * waits up to MAX_DELAY for a scored shot before choosing Ceremony or CharacterMove.
 * dunkSuccessEffect, set only for the local user's or the observed player's success, gates a
 * vibration at the "ball_out" event.
 */
using UnityEngine;
using static FB.MCU;

namespace FB {
	public class Dunk : CharacterBehaviour {
		/// <summary>
		/// Category and clip pair stored by FixAnimationClip and used by SetAnimationInventory in
		/// place of the three default clips.
		/// </summary>
		private struct FixedAnimation {
			public string type;
			public string animationClipName;
		}

		public enum Type { Neardunk, Middunk, Fardunk };

		public enum Cheat { None, Fail, Success }

		/// <summary>
		/// Result of the single-mode dunk, decided in ProcessSingleBehaviour before the ball clip
		/// is chosen.
		/// </summary>
		public bool goalIn;
		/// <summary>
		/// Overrides the single-mode roll: Fail forces 0 percent and a miss, Success forces 100
		/// percent and a goal.
		/// </summary>
		public Cheat cheat = Cheat.None;

		/// <summary>
		/// Written through ref by CanDunk inside CanBehaviour, and then used as the inventory
		/// category.
		/// </summary>
		Type currentType = Type.Neardunk;

		// 덩크슛 실행시 공이 밀어넣어지는 시간
		public const float MAX_DELAY = 0.05f;

		/// <summary>
		/// Reset at the start of each process call and set only on a successful dunk by the local
		/// user or the observed player.
		/// </summary>
		protected bool dunkSuccessEffect = false;
		bool isAnimationClipFixed = false;
		FixedAnimation fixedAnimation;

		public override CharacterBehaviour.ID charBehavID { get { return ID.Dunk; } }

		public override bool Initialize() {
			SetAnimationInventory();
			return true;
		}

        /// <summary>
        /// The dunk state turns collision off, so collision is restored here when only this
        /// component is disabled while its object stays active.
        /// </summary>
        void OnDisable() {
            if (gameObject.activeInHierarchy) {
                state.collision = true;
            }
        }

		public override void OnAnimEvent( string evt ) {
			if (!server) return;

			// Server only: a tap vibration plays at the clip's "ball_out" event, and only when the
			// dunk was flagged as a success.
			if ((evt == "ball_out") && (dunkSuccessEffect == true)) {
				NativeUtility.instance.Vibrate((int)NativeUtility.InputDeviceManager.VibrateType.Tap);
			}
		}

		void Update() {
			// Example: OnAnimEnd stamps 10.00. At 10.03 the gap is 0.03, within MAX_DELAY, so a
			// SHOOT ball with goalIn switches to Ceremony; otherwise it keeps waiting. At 10.06
			// the gap exceeds 0.05 and the character returns to CharacterMove. Zeroing the stamp
			// stops further checks.
			if ( server && GameModeHelper.isTraining == false && character.m_fEndDunkTime > 0.0f ) {
				var diffTime = GameTime.local - character.m_fEndDunkTime;
				if ( diffTime <= MAX_DELAY ) {
					if ( ball.state.behaviour == BallBehaviour.ID.SHOOT && ball.state.goalIn == true ) {
						character.m_fEndDunkTime = 0.0f;
						skill.ProcessFBTransition ( CharacterBehaviour.ID.Ceremony );
					} 
				} else if ( diffTime > MAX_DELAY ) {
					character.m_fEndDunkTime = 0.0f;
					skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
				}
			}
		}

		// called when animation ends
		public override void OnAnimEnd(string animEnd)	{
			if ( server == false ) {
				DefaultAnimEnd( animEnd );
			} else if ( server == true ) {
				
				// The stamp starts the window that Update checks; it is skipped on clients.
				character.m_fEndDunkTime = GameTime.local;
				// If the ceremony handling takes over, the immediate return to CharacterMove is
				// skipped.
				if ( CeremonyOnAnimEnd() ) return;

				skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
			}
		}

		public bool CanDunk( ref Type _type ) {
			// A dunk needs movement input with squared magnitude of at least 0.1.
			if (moveInput.sqrMagnitude < 0.1f)
				return false;

			var dist = Vector3.Distance(VectorEx.YZero(rim.position), VectorEx.YZero(position));
			if (Stage.instance.IsInsideBottomZone(dist)) return false;

			var directionToRim = VectorEx.YZero(rim.position) - VectorEx.YZero(position);
			var angBetweenMoveRim = Vector3.Angle(moveInput, directionToRim);
			// The angle is taken between the flat direction to the rim and the flattened stage rim
			// position; above 110 degrees the dunk is refused.
			var angBetweenDirectRimStageRim = Vector3.Angle(directionToRim, VectorEx.YZero(Stage.instance.rim.position));

			// 정면이 아니라면 덩크하지 않는다.
			if (angBetweenDirectRimStageRim > 110f)
				return false;

			// Bands are tested near, then middle, then far. The first band that matches sets
			// _type, and the result then depends only on whether the inventory holds that
			// category, so later bands are not tried. _type is written even when false is
			// returned.
			if ( Define.IsInNearDunkDist( dist ) ) {
				_type = Type.Neardunk;
				if ( animationInventory.Contains(TypeToStringLower(_type)) ) return true;
				return false;
			}
			if ( Define.IsInMiddleDunkDist( dist ) ) {
				_type = Type.Middunk;
				if ( animationInventory.Contains(TypeToStringLower(_type)) ) return true;
				return false;
			}
			if ( Define.IsInFarDunkDist( dist ) ) {
				_type = Type.Fardunk;
				if ( animationInventory.Contains(TypeToStringLower(_type)) ) return true;
				return false;
			}

			return false;
		}

		public override void OnCharacterCollision(Character other) {
			if (!server) return;

			// While celebrating, the server sends any character that collides with this one into
			// Fallback.
			if (IsDoingCeremony())
				other.skill.ProcessFBTransition(ID.Fallback);
		}

		public override float GetTime() {
			return GameTime.local;
		}

		/// <summary>
		/// Returns 100 in the tutorial's dunk step, when DirectDunk is possible, or in training in
		/// any state other than SkillPlay and the default one. Otherwise it returns the stat for
		/// the distance band, and 0 outside all bands.
		/// </summary>
		public override float GetInvokePercent() {
			if (GameModeHelper.isTutorial && gameManager.tutorialManager.current.charBehavID == CharacterBehaviour.ID.Dunk)
				return 100f;

			if ( skill.CanFBBehaviour( CharacterBehaviour.ID.DirectDunk ) == true ) return 100f;


			if ( GameModeHelper.isTraining == true && gameManager.trainingManager.trainingState != TrainingManager.State.SkillPlay
				&& gameManager.trainingManager.trainingState != default(TrainingManager.State) ) return 100f;


			var rimPosition = VectorEx.YZero(Stage.instance.rim.position);
			var charPosition = VectorEx.YZero(character.position);
			var distance = Vector3.Distance(charPosition, rimPosition);
			var invokePercent = 0f;

			if ( Define.IsInNearDunkDist( distance ) ) 
				invokePercent = stat.basic.neardunkinvoke;
			else if ( Define.IsInMiddleDunkDist( distance ) )
				invokePercent = stat.basic.middledunkinvoke;
			else if ( Define.IsInFarDunkDist( distance ) )
				invokePercent = stat.basic.fardunkinvoke;

			return invokePercent;
		}

		public override bool CanBehaviour() {
			// In training, characters other than the user can dunk without the BallClear, distance
			// and angle checks.
			if ( GameModeHelper.isTraining == true && character != Character.user ) return true;

			if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
				return false;

			if (CanDunk(ref currentType)) {
				animationInventory.SetCategory(TypeToStringLower(currentType));

				// Clears any previous end-of-dunk stamp so that Update does not act on it during
				// the new dunk.
				if( server )
					character.m_fEndDunkTime = 0.0f;

				return true;
			}

			return false;
		}

		public override Vec3 GetRootAnimScale() {
			var animScale = animationInventory.CalcScaleValue(rim.position, Vector3.one * 2, AnimationInventory.ScaleOption.YZ, true);
			return animScale;
		}

		public virtual float GetShootPercent() {
			// Passes zero for both extra arguments; being virtual, it lets subclasses supply
			// another percent.
			var percent = stat.GetShootPercent(charBehavID, 0.0f, 0.0f);
			return percent;
		}

		public override void ProcessMultiBehaviour() {
			// send animation information
			Vector3 prevPos = base.transform.position;

			dunkSuccessEffect = false;

			float percent = GetShootPercent();
			// In multi mode the roll only decides dunkSuccessEffect; the percent itself goes into
			// the state.
			bool result = RandomEx.Percent(percent);
			UIStatisticInfo.Text(animationInventory.name + "   ", percent);

			Voice.Type type = Voice.Type.OneHanded;
			// A clip name containing "twohand", compared in lower case, selects the two-handed
			// voice; any other name gets one-handed.
			if (!animationInventory.name.ToLower().Contains("twohand"))
				type = Voice.Type.OneHanded;
			else
				type = Voice.Type.TwoHanded;
			gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), type);

			state.behaviour = charBehavID;
			state.turn = GameManager.instance.state.turn;
			state.time = GameTime.local;
			character.m_vOldPos = character.transform.position;
			Vector3 position = character.transform.position;
			position.y = 0f;
			state.position = position;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rim.position);
			state.lookTarget = 0u;			// look at ball
			// Collision stays off until the next behaviour's state or OnDisable turns it back on.
			state.collision = false;		// character collision

			state.feverStyle = animationInventory.feverStyle;

			state.shootpercent = percent;
			state.shootmarked = stat.shootMarked;

			state.ballPos = rim.position;

			//Driven there: It happens when ball is on release dunk animation
			state.shootfutureposition = rim.position;

			CharacterAnimation.Event dunkEvent = AnimEvent(animationInventory.name, "ball_out");

			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = GetRootAnimScale();

			state.targetPosition = GetMoveStopPosition();

			// 케릭터 정지
			character.CharacterStop( character.transform.position );

			float time = dunkEvent.time;
			float ballOutTime = animationInventory.ballOutTime;
			character.m_fBallOutTime = ballOutTime;
			// m_fBallOutTime keeps the relative delay and m_fRealBallOutTime the absolute moment
			// of release.
			character.m_fRealBallOutTime = GameTime.local + ballOutTime;

			animationInventory.SetStateCategory();

			// Example: a previous shot started at 20.0 with a ball-out time of 0.6; a new dunk at
			// 20.4 gives a gap of 0.4, which is under 0.6, so the trace lines are logged. The
			// start time is then updated to the current time.
			float fTimeGapFromLastDunk = GameTime.local - character.m_fStartShootingTime;
			if( fTimeGapFromLastDunk < character.m_fBallOutTime ) {	
				Logger.Trace("[몰아넣기 발생] 시간>> "+GameTime.local);
				Logger.Trace("[몰아넣기 발생] 이전Shooting Start시간>> "+character.m_fStartShootingTime);
				Logger.Trace("[몰아넣기 발생] 이전BallOutStart>> "+character.m_fBallOutTime);
				Logger.Trace("[몰아넣기 발생] charBehavID>> "+ charBehavID);
				Logger.Trace("[몰아넣기 발생]  팀>> "+ Character.user.team);
				Logger.Trace("[몰아넣기 발생]  위치>> "+character.transform.position);
			}
			character.m_fStartShootingTime = GameTime.local;

			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);

			NotifyStateChanged();

			// The inventory is reset only after its clip name, scale and category have been copied
			// into the state and sent.
			animationInventory.Reset();

			// 옵저버 모드 일때는 옵저버로 플레이한 캐릭터에 대해서 성공 처리한다.
			if (GameManager.instance.m_bMyObserverMode) {
				Character observerTargetPlayer = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
				if (observerTargetPlayer != null && result == true && this.character == observerTargetPlayer) {
					dunkSuccessEffect = true;
				}
			} else {
				if( result == true && this.character == Character.user) {
					dunkSuccessEffect = true;
				}
			}

		}

		public override void ProcessSingleBehaviour() {
			dunkSuccessEffect = false;

			float percent = GetShootPercent();
			// Without a cheat, goalIn comes from a random roll against the stat percent.
			switch (cheat) {
			case Cheat.Fail:
				percent = 0;
				goalIn = false;
				break;
			case Cheat.Success:
				percent = 100;
				goalIn = true;
				break;
			default:
				goalIn = RandomEx.Percent(percent);
				break;
			}

			UIStatisticInfo.Text(animationInventory.name + "   ", percent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

			Voice.Type type = Voice.Type.OneHanded;
			if (!animationInventory.name.ToLower().Contains("twohand"))
				type = Voice.Type.OneHanded;
			else
				type = Voice.Type.TwoHanded;
			gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), type);

			// send behaviour
			state.behaviour = charBehavID;
			state.turn = GameManager.instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(position);
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = animationInventory.CalcYaw(rim.position);
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = GetRootAnimScale();
			state.shootpercent = percent;
			state.lookTarget = 0u;			// look at ball
			state.collision = false;		// character collision

			state.feverStyle = animationInventory.feverStyle;

			// 타겟을 찍어줍니다.
			state.targetPosition = GetMoveStopPosition();

			animationInventory.SetStateCategory();
			// Unlike the multi path, the state is only notified here and not sent on the client
			// channel.
			NotifyStateChanged();

			// send animation information
			BallAnimation clip = BallAnimation.Find(
				BallBehaviour.Type.DUNK
			, character.stat.level
			, rim.position
			, goalIn
			, percent
			);

			// Example: at 12.0 with a ball-out time of 0.5 the ball leaves at 12.5, and the
			// loose-ball time is 12.5 plus the clip's loose-ball offset.
			float shootTime = GameTime.local + animationInventory.ballOutTime;
			ball.SendShootRequest(
				charBehavID
			, BallBehaviour.Type.DUNK
			, charID
			, shootTime
			, clip.name
			, clip.goalIn
			, shootTime + clip.GetLooseBallTime()
			, stat.shootMarked
			, false
			, rim.position
			, 0f
			) ;

			animationInventory.Reset();

			if (goalIn == true && character == Character.user) {
				dunkSuccessEffect = true;

				if ( GameModeHelper.isTraining && gameManager.trainingManager != null
					 && Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay ) {
					// 트레이닝 모드에서 Direct Dunk 성공
					Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged ( CharacterBehaviour.ID.DirectDunk );
					
					// feverstyle인 경우 빌려주기
					if( state.feverStyle > 0 && goalIn == true ) {

						//feverstyle이거나 슈퍼스타일이 성공한 경우 이펙트와 웃는모습 노출
						BallAnimation.Event dunkEvent = clip.FindEvent("GoalIn");
						if( dunkEvent != null ) {
							// The fever effect time is the ball-out delay plus the GoalIn event
							// time within the ball clip, so both are relative to the start of the
							// dunk.
							float time = animationInventory.ballOutTime + dunkEvent.time;
							Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess (state.feverStyle, time);
						}
					}
				}
			}
		}

		public override void SetAnimationInventory(bool reset = false) {
			// Rebuilds only when there is no inventory yet or a reset is requested. All three type
			// categories are registered, but clips are added either as one default per type or as
			// the single fixed pair.
			if (animationInventory == null || reset) {
				if (animationInventory == null) animationInventory = new AnimationInventory();
				else animationInventory.Reset();

				animationInventory.Initialize(
					character
				,	charBehavID
				,	AnimationInventory.StyleType.Default
				,	TypeToStringLower(Type.Neardunk)
				,		TypeToStringLower(Type.Middunk)
				,		TypeToStringLower(Type.Fardunk)
				);

				if (!isAnimationClipFixed) {
					animationInventory.AddItemToInventory(TypeToStringLower(Type.Neardunk), "dunk_twohand", 0, 1);
					animationInventory.AddItemToInventory(TypeToStringLower(Type.Middunk), "dunk_windmill", 0, 1);
					animationInventory.AddItemToInventory(TypeToStringLower(Type.Fardunk), "dunk_farBasic", 0, 1);
				}
				else {
					animationInventory.AddItemToInventory(fixedAnimation.type, fixedAnimation.animationClipName, 0, 1);
				}
			}
		}

		// 한 게임에서 때때로 특정 애니메이션을 실행시켜줄 경우 사용
		public void FixAnimationClip(string type, string animationClipName) {
			isAnimationClipFixed = true;
			fixedAnimation.type = type;
			fixedAnimation.animationClipName = animationClipName;

			animationInventory.SetCategory(type);
		}

		string TypeToStringLower(Type type) {
			// For example, Type.Middunk becomes "middunk", the key used for both inventory
			// categories and clip lookups.
			return type.ToString().ToLower();
		}
	}
}
