/*
 * Starts a fever-mode manual three-point shot for the character who owns the ball, from a set
 * shooting area. In single play, ProcessSingleBehaviour chooses a ball-flight animation, sends a
 * shoot request and records the shot in the character state. In multiplayer,
 * StartManualThreePointShot fills the state, notifies it, blocks input for the length of the
 * animation and pushes the state out at once. Both paths choose between a left and a right
 * animation variant from the signed angle between the character's stored yaw and the rim.
 */
using UnityEngine;

namespace FB
{
    public class FeverManualThreepointshot : Shoot
    {
        /// <summary>
        /// Each Awake overwrites this, so it points at the most recently awakened instance.
        /// </summary>
        public static FeverManualThreepointshot Instance = null;

        /// <summary>
        /// Ball animation used when the shot misses; it is rebuilt on every shot as
        /// manual_shoot_L_f00 or manual_shoot_R_f00 plus 1 or 2.
        /// </summary>
        public string ball_nogoalanim_tracking;

        /// <summary>
        /// Ball animation used when the shot scores; it is keyed under true in the goal dictionary.
        /// </summary>
        public string ball_goalanim_tracking = "manual_shoot_s_001";

        /// <summary>
        /// Ball-out delay as a plain duration, not offset by GameTime.local.
        /// </summary>
        float ballOutWithoutGameTime = 0.0f;

        bool isThreePoint;

        /// <summary>
        /// When true, CalculateProbability returns 0. Only the single-play path sets it.
        /// </summary>
        bool failure;

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FeverManualThreepointshot;
            }
        }

        protected override string anim
        {
            get
            {
                return "manual_threepoint";
            }
        }

        public FeverManualThreepointshot()
        {

        }
    

        public void Awake()
        {
            Instance = this;
        }

        public override bool Initialize()
        {
            // The inventory has to exist before base initialization runs.
            SetAnimationInventory();

            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory only once unless reset is requested; a reset reuses the
            // existing object. The one item is keyed by the behaviour ID's name.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                {
                    animationInventory = new AnimationInventory();
                }
                else
                {
                    animationInventory.Reset();
                }
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { charBehavID.ToString() });
                animationInventory.AddItemToInventory(charBehavID.ToString(), anim, 0, 1);
            }
        }

        public override bool CanBehaviour()
        {
            if (ball.IsOwner(character.charID) == false)
            {
                return false;
            }

            // Beyond owning the ball, the only test is the inherited area check.
            return IsWithinCorrectArea();
        }

        public override void ProcessSingleBehaviour()
        {
            // Leaves only when none of these hold: the character is a user-original, an
            // AI-training character, or on the attacking team.
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING &&
                character.team != Singleton<GameManager>.Instance.state.attackTeam)
            {
                return;
            }
            if (charBehavID == CharacterBehaviour.ID.Shoot)
            {
                animationInventory.SetCategory(TypeToStringLower(FindType()));
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Floater, false))
                {
                    return;
                }
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Fadeaway, false))
                {
                    return;
                }
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.JumpShotSide, false))
                {
                    return;
                }
            }
            // Yaw toward the rim, calculated by the inventory; it becomes the new state.yaw.
            float yaw = animationInventory.CalcYaw(rim.position);
            float angleToRim = Vector3.Angle(transform.forward, VectorEx.FromYaw(yaw));
            // Reset on every shot. In training, AutoUse and Description states force the shot to
            // miss.
            failure = false;
            
            if (GameModeHelper.isTraining && gameManager.trainingManager != null)
            {
                if (Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.AutoUse ||
                    Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.Description)
                {
                    failure = true;
                }
            }
            Vector3 positioning = rim.position - position;
            // A negative signed angle between the flattened rim offset and the current facing
            // chooses the L variant.
            float angleCheck = VectorEx.SignedAngle(positioning.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool leftRight = angleCheck < 0;

            if (leftRight == true)
            {
                // The int overload of Random.Range excludes its maximum, so random is 1 or 2,
                // giving for example manual_shoot_L_f002.
                int random = UnityEngine.Random.Range(1, 3);
               ball_nogoalanim_tracking = "manual_shoot_L_f00" + random;
            }
            else
            {
                int random = UnityEngine.Random.Range(1, 3);
                ball_nogoalanim_tracking = "manual_shoot_R_f00" + random;
            }
            float ballOutTime = GameTime.local + animationInventory.ballOutTime;
            ballOutWithoutGameTime = animationInventory.ballOutTime;
            // Adds one frame. For example, local 10.0, inventory cancel 0.5 and deltaTime 0.016
            // give 10.516.
            cancelTime = GameTime.local + animationInventory.cancelTime + Time.deltaTime;
            isThreePoint = character.IsThreePoint();
            Vector3 ballpos = animationInventory.GetHandPositionInWorld();
            
            state.ballanimation = ball_nogoalanim_tracking;
            // The ball behaviour picks the miss animation from the false key and the scoring one
            // from the true key.
            CharacterBehaviour.BallAnimationSearch aniSearch = new CharacterBehaviour.BallAnimationSearch(position);
            aniSearch.goalDictionary.Add(false, ball_nogoalanim_tracking);
            aniSearch.goalDictionary.Add(true, ball_goalanim_tracking);
            // The request carries the inventory's ball-out delay, whether the spot counts as a
            // three, and the hand position at release.
            SendShootRequest(true, new CharacterBehaviour.ShootRequest(BallBehaviour.Type.FeverManualThreepointshot, animationInventory.ballOutTime,
                isThreePoint, ballpos, cancelTime), aniSearch);
            UIInMatchIndicator.Instance.FeverManualThreepointshot_Floormarking(ball.state, character);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // Position is flattened to the floor, and motion is zeroed so the shooter stands
            // still.
            state.position = VectorEx.YZero(position);
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            // Shot start time, taken after the request has been sent.
            shotTime = GameTime.local;
            NotifyStateChanged(false);
        }

        public override void ProcessMultiBehaviour()
        {
            StartManualThreePointShot();
        }

        private void StartManualThreePointShot()
        {
            // The multiplayer path uses transform.position directly and skips the training failure
            // check.
            Vector3 myPosition = transform.position;

            float yaw = animationInventory.CalcYaw(rim.position);

            Vector3 positioning = rim.position - myPosition;
            float angleCheck = VectorEx.SignedAngle(positioning.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool leftRight = angleCheck < 0;

            if (leftRight == true)
            {
                int random = UnityEngine.Random.Range(1, 3);
                ball_nogoalanim_tracking = "manual_shoot_L_f00" + random;
            }
            else
            {
                int random = UnityEngine.Random.Range(1, 3);
                ball_nogoalanim_tracking = "manual_shoot_R_f00" + random;
            }
            state.ballanimation = ball_nogoalanim_tracking;
            Vector3 ballpos = animationInventory.GetHandPositionInWorld();

            isThreePoint = character.IsThreePoint();
            // isLongPass carries the three-point flag on this path.
            state.isLongPass = isThreePoint;

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = transform.position;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            // Animation names are cleared before NotifyStateChanged(true), so that notification
            // carries none; they are restored straight afterwards.
            state.mecanim = null;
            state.charanim = null;
            state.shootmarked = stat.shootMarked;

            state.ballPos = ballpos;
            NotifyStateChanged(true);
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            float balloutTime = animationInventory.ballOutTime;
            character.m_fBallOutTime = balloutTime;
            character.m_fRealBallOutTime = GameTime.local + balloutTime;
            // Depends on state.mecanim having been restored just above; otherwise the animation
            // length would be looked up with null.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
            state.shootfutureposition = animationInventory.GetRootPositionInWorld();
            animationInventory.SetStateCategory();
            // Read again after SetStateCategory, so the character's ball-out times reflect the
            // inventory at that point.
            character.m_fBallOutTime = animationInventory.ballOutTime;
            character.m_fRealBallOutTime = GameTime.local + character.m_fBallOutTime;
            character.m_fStartShootingTime = GameTime.local;
            state.targetPosition = GetMoveStopPosition();
            // Sends the fully restored state, animation names and stop position included.
            character.SendCharacterStateImmediately(state);
        }

        protected override float CalculateProbability()
        {
            // A training-forced miss gives 0; otherwise the shoot percentage is worked out as
            // usual.
            if (failure)
            {
                return 0;
            }
            return base.CalculateProbability();
        }
    }
}
