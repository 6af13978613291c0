using UnityEngine;

namespace FB
{
    public class UnderBasketDunk : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.UnderBasketDunk; }
        }

        //--------------------------------------------------------
        // Methods
        //--------------------------------------------------------
        public override bool Initialize()
        {
            SetAnimationInventory();
            return base.Initialize();
        }

        //--------------------------------------------------------
        /// <summary>
        /// Sets animation inventory.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                var anim = charBehavID.ToString().ToLower();
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, anim);

				if (level < 5)
					animationInventory.AddItemToInventory(anim, "underbasketdunk", 0, 1); // for only rebound case.
				else
                	animationInventory.AddItemToInventory(anim, "underbasketdunk", 0, 2);                 
            }
        }                

        //--------------------------------------------------------
		public override bool CanBehaviour()
		{
			float dist = Vector3.Distance(character.position.YZero(), rim.position.YZero());
			bool inNearDunkArc = rim.position.YZero().PointInArc(1.0f, MOVE_INPUT_MAX_ANGLE, Vector3.forward.Yaw(), character.position.YZero());

            if (DebugUI.isOn)
            {
                DebugUI.CircularSector("under basket dunk value", rim.position.YZero(), 1.0f, MOVE_INPUT_MAX_ANGLE, Vector3.forward.Yaw());
                DebugUI.CircularSector("under basket dunk distance", rim.position.YZero(), 0.6f, 360.0f);
            }

			if (0.6f < dist && !inNearDunkArc)
				return false;

			float angle = Vector3.Angle(moveInput, Vector3.forward);
			if ( angle >= MOVE_INPUT_MIN_ANGLE && angle <= MOVE_INPUT_MAX_ANGLE )
				return true;

			return false;
		}
		
		private const float MOVE_INPUT_MIN_ANGLE = 135;
		private const float MOVE_INPUT_MAX_ANGLE = 180;

        //--------------------------------------------------------
        public enum Type
        {
            dunk_underbasket,
        };        

        //--------------------------------------------------------
        /// <summary>
        /// Raises the animation event event.
        /// </summary>
        /// <param name="evt">Evt.</param>
        public override void OnAnimEvent(string evt)
        {
            switch (evt)
            {
                case "ball_out":
					#if UNITY_ANDROID || UNITY_IOS
                    if (server == true)
                    {
                        // Shoot!! Vibrate
						if (gameManager.m_bMyObserverMode)
						{
							Character observerCharacter = Character.GetByID(characterman.m_uObserverTargetID);
							if (observerCharacter != null && character == observerCharacter)
								NativeUtility.instance.Vibrate(2);
						}
                        else if (character == Character.user)
                            NativeUtility.instance.Vibrate(2);
                    }
					#endif
                    break;
            }
        }

        //--------------------------------------------------------
        /// <summary>
        /// Raises the animation end event event.
        /// </summary>
        /// <param name="animState">Anim state.</param>
        public override void OnAnimEnd(string animState)
        {
            if ( server ) {
                character.m_fEndDunkTime = GameTime.local;
                base.OnAnimEnd(animState);
            }
        }

        //--------------------------------------------------------
        /// <summary>
        /// Gets the root animation scale.
        /// </summary>
        /// <returns>The root animation scale.</returns>
        public override Vec3 GetRootAnimScale ()
		{
            Vector3 scale;
            float yaw;
            GetWorldBallPos( animationInventory.name, position, out scale, out yaw );
            return (Vec3) scale;
		}

        /// <summary>
        /// Raises the character collision event.
        /// </summary>
        /// <param name="other">Other.</param>
        public override void OnCharacterCollision(Character other)
        {
			skill.GetFBBehaviour<Dunk>().OnCharacterCollision(other);
        }

        //--------------------------------------------------------
        private void OnEnable()
        {
            // EXPLAIN: 슛 효과음은 모든 시퀀스의 첫번째이며 (이보다 빠를 경우 볼이 나가는 느낌을 주지 않는다)
            //          반드시 맨 마지막 GoalInFX 보다 빨라야 한다.
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.OneHanded);
        }

        //--------------------------------------------------------
        public override void ProcessMultiBehaviour()
        {            
            StartUnderBasketDunk();
        }

        //--------------------------------------------------------
        public override void ProcessSingleBehaviour()
        {
            StartUnderBasketDunk();
        }

        //--------------------------------------------------------
		/// <summary>
		/// Gets the shoot percent.
		/// </summary>
		/// <returns>The shoot percent.</returns>
		public virtual float GetShootPercent()
		{

			float statPoints = character.GetApplySpecificStat(MentorBehaviour.ID.NearDunkPrb); // 공격력 Abilty 스탯 버프 적용
			float absPoints = character.GetApplySpecificStat(MentorBehaviour.ID.NearDunkAbs); // 상대 수비력 Abilty 스탯 열화 적용
			float percent = stat.GetShootPercent(charBehavID, statPoints, absPoints);
			return percent;
		}

		//--------------------------------------------------------
		/// <summary>
		/// Starts the under basket dunk.
		/// </summary>
		private void StartUnderBasketDunk()
		{
            float percent = GetShootPercent();
            bool dice = RandomEx.Percent(percent);

            Vector3 scale;
            float yaw;
            GetWorldBallPos( animationInventory.name, position, out scale, out yaw );

			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.time = GameTime.local;
			state.position = (Vec3) position.YZero();
			state.velocity = (Vec3) Vector3.zero;
			state.targetVelocity = (Vec3) Vector3.zero;
			state.yaw = yaw;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
            state.rootAnimScale = (Vec3)scale;
            state.shootpercent = percent;
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = animationInventory.feverStyle;
			state.targetPosition = (Vec3) GetMoveStopPosition();

			if (!GameModeHelper.singlePlay)
			{
				state.shootmarked = stat.shootMarked;
				state.ballPos = (Vec3)rim.position;

                // ShootPosition
                state.shootfutureposition = (Vec3)rim.position;

				character.CharacterStop(character.transform.position);
                character.m_fBallOutTime = animationInventory.ballOutTime;
                character.m_fRealBallOutTime = GameTime.local + character.m_fBallOutTime;
			}
			else
			{
                // Dunk
                BallAnimation ba2 = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, dice, percent);
                float ballServerShootOutTime = (GameTime.local + animationInventory.ballOutTime);
                ball.SendShootRequest(charBehavID,
                    BallBehaviour.Type.DUNK,
                    charID,
                    ballServerShootOutTime,
                    ba2.name,
                    ba2.goalIn,
                    ballServerShootOutTime + ba2.GetLooseBallTime(),
                    stat.shootMarked,
                    false,
                    rim.position,
                    0);

				if (GameModeHelper.isTraining)
				{
					if (Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay && state.feverStyle > 0 && dice)
					{
						var ba = ba2;
						var evt = ba.FindEvent("GoalIn");
						if (evt != null)
						{
							float totalTime = animationInventory.ballOutTime + evt.time;
							Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, totalTime);
						}
					}
				}
			}
			animationInventory.SetStateCategory();

			// for animation matching
			character.m_fStartShootingTime = GameTime.local;

			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);

			NotifyStateChanged();

            animationInventory.Reset();
		}

		//--------------------------------------------------------
		/// <summary>
		/// Gets the world ball position.
		/// </summary>
		/// <returns>The world ball position.</returns>
		/// <param name="animationName">Animation name.</param>
		/// <param name="position">Position.</param>
		/// <param name="scale">Scale.</param>
		/// <param name="yaw">Yaw.</param>
		private Vector3 GetWorldBallPos( string animationName, Vector3 position, out Vector3 scale, out float yaw )
		{
			var ballOut = AnimEvent(animationName, "ball_out");
            yaw = animationInventory.CalcYaw( Vector3.forward, Vector3.zero ); // 전방벡토, 타겟 무시

            Vector3 rootPosTemp = ballOut.rootPosition;
            Vector3 ballPosTemp = ballOut.ballPosition;
            Vector3 ballPos = position.WorldToLocalPoint(yaw, rim.position);
            Vector3 tempPos = ballPos - ballPosTemp;

            scale = Vector3.one;
            if (rootPosTemp.x != 0)
                scale.x = tempPos.x / rootPosTemp.x;
            if (rootPosTemp.y != 0)
                scale.y = tempPos.y / rootPosTemp.y;
            if (rootPosTemp.z != 0)
                scale.z = tempPos.z / rootPosTemp.z;

            Vector3 result = rootPosTemp;
            result.x *= scale.x;
            result.y *= scale.y;
            result.z *= scale.z;

            Vector3 worldBallPos = result + ballOut.ballPosition;
			return position.LocalToWorldPoint(yaw, worldBallPos);
        }
     }     
}
