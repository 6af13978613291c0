/*
 * A double-clutch layup for the character holding the ball. The left or right animation is picked
 * by which side of the rim's x the character stands on. The character state is then filled facing
 * the rim. Multiplayer processing works out where the clip's root motion ends, sends the state
 * over the client channel and records ball-out times. Single processing picks a layup ball
 * animation and sends a shoot request timed to the ball_out event. When the animation ends on the
 * server, control returns to CharacterMove unless a ceremony takes over.
 */
using UnityEngine;

namespace FB
{
    class DoubleClutch : CharacterBehaviour
    {
        /// <summary>
        /// Index 0 is used when the character's x is at or left of the rim, index 1 when it is
        /// right of it; each name serves as both inventory key and category.
        /// </summary>
        private string[] _anim = {
                                    "doubleclutch_left",
                                    "doubleclutch_right",
                                 };

        public override ID charBehavID
        {
            get { return ID.DoubleClutch; }
        }

		public override bool Initialize()
		{
			// If the base setup fails, the inventory is not built and the failure is returned as
			// is.
			bool result = base.Initialize();

			if (result == false)
				return result;

			SetAnimationInventory();

			return result;
		}

        private bool forceToSuccess
        {
            get
            {
                return true;
            }
        }

		public bool turnaround;

		public string fevername;

		public Vector3 rim_position;
        public enum Cheat { None, Fail, Success }
        public Cheat cheat = Cheat.None;

        #region MonoBehaviour Functions

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
            // Leaves the state untouched when the object is inactive in the hierarchy; otherwise
            // collision is cleared.
            if (gameObject.activeInHierarchy == false)
                return;

            state.collision = false;
        }

        #endregion

        #region Default Behaviour

        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                for(int i = 0; i < _anim.Length; ++i)
				    animationInventory.AddItemToInventory(_anim[i], _anim[i]);
            }
        }

        /// <summary>
        /// Local game time; used as the state time and as the base of the ball-out time.
        /// </summary>
        public override float GetTime()
        {
            return GameTime.local;
        }

        public override void OnAnimEnd(string animEnd)
        {
            // Only the server moves the character on; a ceremony that handles the end suppresses
            // the return to CharacterMove.
            if (server == false)
                return;

            if (CeremonyOnAnimEnd() == true)
                return;

            skill.ProcessFBTransition(ID.CharacterMove, false);
        }

        #endregion

        #region Leap Calculation Functions

        /// <summary>
        /// Scales the root motion toward the rim on the Y and Z axes, so the clip lands relative to
        /// the rim.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            return animationInventory.CalcScaleValue(this.rim.position, Vector3.one * 1.0f, AnimationInventory.ScaleOption.YZ);
        }
        #endregion

        /// <summary>
        /// Requires server authority, ball ownership and any nonzero move input. Passing the checks
        /// also stamps the shooting start time, so this call has a side effect.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (server == false)
                return false;

            if (Singleton<Ball>.Instance.IsOwner(this.character.charID) == false)
                return false;

            if (moveInput.sqrMagnitude == 0)

                return false;

            character.m_fStartShootingTime = GameTime.local;
            return true;
        }

        public virtual float GetShootPercent()
        {
            // Both mentor stats default to 0 when absent and are combined by stat.GetShootPercent.
            float performance = character.GetApplySpecificStat(MentorBehaviour.ID.DoubleclutchshotPrb, 0f);
            float ability = character.GetApplySpecificStat(MentorBehaviour.ID.DoubleclutchshotAbs, 0f);
            float _shootpercent = stat.GetShootPercent(charBehavID, performance, ability);
            return _shootpercent;
        }


        public override void ProcessMultiBehaviour()
        {
            Vector3 mypos = this.transform.position;

            if (mypos.x > Singleton<Stage>.Instance.rim.position.x)
            {
                fevername = _anim[1];
            }
            else
            {
                fevername = _anim[0];
            }

            float _shootpercent = GetShootPercent();
            bool success = RandomEx.Percent(_shootpercent);

            CharacterAnimation.Event _ballout = AnimEvent(fevername, "ball_out");
            Vector3 ballPos = _ballout.ballPositionAnimSpace;
			// The rim position shifted 0.5 back on z, kept only in this field.
			rim_position = new Vector3(rim.position.x, rim.position.y, rim.position.z - 0.5f);

			float yaw=animationInventory.CalcYaw(rim.position);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GetTime();
			state.position = mypos;
			state.yaw = yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.shootpercent = _shootpercent;
            state.shootmarked = stat.shootMarked;
            state.ballPos = ballPos;
			// The world position of the ball at ball_out, placed from the unscaled animation-space
			// offset turned by yaw around the current position.
			state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(mypos, ballPos, yaw, Vector3.one);


			state.mecanim = fevername;
			state.charanim = fevername;
			state.targetPosition = GetMoveStopPosition();

			//리그 동기화 캐릭터 이동 계산 시점을 앞당김
			character.CharacterStop(character.transform.position);
			// Stores the ball-out offset as a duration, and also as an absolute time from now.
			character.m_fBallOutTime = _ballout.time;
			character.m_fRealBallOutTime = GameTime.local + _ballout.time;

			// The root position at the end of the clip is scaled, then converted to world space
			// using the current position and yaw. It replaces the target position set above.
			CharacterAnimation anim = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);
			Vector3 root=anim.GetRootPosition(anim.clip.length);

			root.Scale(state.rootAnimScale);
			//scale 값을 target position에 넣음

			root=VectorEx.LocalToWorldPoint(character.transform.position,state.yaw,root);

			state.targetPosition=root;

			animationInventory.SetStateCategory();

			character.m_fStartShootingTime = GameTime.local;

			//지금은 double clutch로 보내지만 그 거리가 멀어질 경우 애니메이션 반동을 시뮬레이션하려면 정확히 거리를 계산해야한다.
			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), this.state);

			NotifyStateChanged();
		}

        public override void ProcessSingleBehaviour()
        {
            DisableInputForSeconds(0.15f);

            float _shootpercent = GetShootPercent();

            // Fail forces 0 and Success forces 100; the value also feeds BallAnimation.Find and
            // state.shootpercent.
            switch(cheat)
            {
                case Cheat.Fail:
                    _shootpercent = 0.0f;
                    break;

                case Cheat.Success:
                    _shootpercent = 100.0f;
                    break;
            }

            bool success = forceToSuccess ? true : RandomEx.Percent(_shootpercent);

            var animData = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, position, success, _shootpercent);

            // With no matching layup animation, the method returns before changing the state or
            // sending anything.
            if (animData == null) return;
            
            if (position.x > Singleton<Stage>.Instance.rim.position.x)
            {
                animationInventory.SetCategory(_anim[1]);
            }
            else
            {
                animationInventory.SetCategory(_anim[0]);

            }
            CharacterAnimation.Event _ballout = AnimEvent(animationInventory.name, "ball_out");
            float yaw = animationInventory.CalcYaw(rim.position);


            Vector3 worldBallPosInAnim = _ballout.ballPositionAnimSpaceWithScale(this.prevState.rootAnimScale);
            Vector3 currentBallPosInWorld = VectorEx.LocalToWorldPoint(this.prevState.position.YZero(), yaw, worldBallPosInAnim);

            // Absolute ball-out time. For example, a time of 5.0 and a ball_out of 0.6 give 5.6,
            // and the loose-ball time is 5.6 plus the animation's loose-ball time.
            float ballout = GetTime() + _ballout.time;
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GetTime();
            state.position = this.position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = GetRootAnimScale();
            state.shootpercent = _shootpercent;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged();

            // The shot leaves from the hand's world position, at the ball-out time computed above.
            ball.SendShootRequest(
                this.charBehavID,
                BallBehaviour.Type.LAYUP,
                charID,
                ballout,
                animData.name,
                animData.goalIn,
                ballout + animData.GetLooseBallTime(),
                stat.shootMarked,
                false,
                animationInventory.GetHandPositionInWorld(),
                0
                );
        }
    }
}
