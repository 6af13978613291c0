/*
 * Drives the AlleyoopPass behaviour for one character. Initialize builds the animation inventory,
 * and CanBehaviour gates on ball ownership and game state. The single- or multi-player entry point
 * then checks the passer's area, fills the shared state record with a rim-facing yaw and animation
 * data, and publishes it. The single-player path also sends a shoot request for the ball, while
 * the multi-player path sends the state on the character's client channel and stores ball-release
 * times on the character. The static helpers test passer and receiver floor positions against arcs
 * around the rim, and OnAnimEnd returns to movement once the character no longer owns the ball.
 */
using UnityEngine;

namespace FB
{
    public class AlleyoopPass : CharacterBehaviour
    {
        private const float RANGE_PASS = 3.0f;
        private const float RANGE_BETWEEN_RIM_AND_RECEIVER = 2.0f;
        /// <summary>
        /// Facing angle toward the rim. Both start methods recompute it before copying it into
        /// state.yaw.
        /// </summary>
        public float yaw;
        /// <summary>
        /// Set only on the single-player path and forwarded in its ShootRequest.
        /// </summary>
        private bool isThreePoint;
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return ID.AlleyoopPass;
            }
        }

        /// <summary>
        /// Virtual so subclasses can swap the clip name. Only the multi-player path writes it into
        /// state.mecanim and state.charanim; the single-player path uses animationInventory.name
        /// instead.
        /// </summary>
        protected virtual string anim
        {
            get { return "AlleyoopPass"; }
        }

        public override bool Initialize()
        {
            base.Initialize();
            SetAnimationInventory();
            return true;
        }

        /// <summary>
        /// While this character still owns the ball, the animation is left to run. Once ownership
        /// has moved on, control returns to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            if (ball.IsOwner(charID))
                return;

            skill.ProcessFBTransition(ID.CharacterMove);
        }

        /// <summary>
        /// Builds the inventory lazily. The first call creates it, and later calls rebuild it only
        /// when reset is true, reusing the existing object through Reset.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default,
                    charBehavID.ToString().ToLower(), "AlleyoopPass");
                animationInventory.AddItemToInventory(charBehavID.ToString().ToLower(), "AlleyoopPass");
            }
        }

        /// <summary>
        /// Tests the receiver's floor position against the RANGE_BETWEEN_RIM_AND_RECEIVER arc
        /// around the rim. Both points are projected with YZero, so height is ignored.
        /// </summary>
        public static bool isInInsideAlleyoopArc(Character receiver) 
        {
            return VectorEx.PointInArc(Singleton<Stage>.Instance.rim.position.YZero(), RANGE_BETWEEN_RIM_AND_RECEIVER, 180.0f, 180.0f,
                                       receiver.position.YZero()); 
        }

        /// <summary>
        /// Each check can veto, in order. The sender must hold the ball, and the receiver must have
        /// requested it and be able to enter AlleyoopDunk. The sender's floor position must pass
        /// the 4.0 arc test around the rim yet fail the 2.0 one. For example, a sender inside the
        /// 2.0 arc gets false even when every other check passes.
        /// </summary>
        public static bool CanAlleyoopPass(Character Sender, Character receiver)
        {
            if (!Singleton<Ball>.Instance.IsOwner(Sender.charID))
                return false;

            if (!receiver.state.giveMeTheBall)
                return false;

            if (!receiver.skill.CanFBBehaviour(ID.AlleyoopDunk))
                return false;

            if (!VectorEx.PointInArc(Singleton<Stage>.Instance.rim.position.YZero(), 4.0f, 180.0f, 180.0f,
                                     Sender.position.YZero()))
                return false;

            if (VectorEx.PointInArc(Singleton<Stage>.Instance.rim.position.YZero(), RANGE_BETWEEN_RIM_AND_RECEIVER, 180.0f, 180.0f,
                                    Sender.position.YZero()))
                return false ;

            return true;
        }

        /// <summary>
        /// Only the ball owner may start it, and never during BallClear. Apart from USER_ORIGINAL
        /// and AI_TRAINING characters, only members of the current attack team qualify.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (!ball.IsOwner(character.charID))
                return false;
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
                return false;

            if ((character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING) && character.team != Singleton<GameManager>.Instance.state.attackTeam)
                return false;

            return true;
        }

        public override void ProcessMultiBehaviour()
        {
            StartAlleyoopPass();
        }

        public override void ProcessSingleBehaviour()
        {
            StartSingleAlleyoopPass();
        }

        private void StartSingleAlleyoopPass()
        {
            // Yaw is computed before the area check, so it changes even when the pass is
            // abandoned.
            yaw = animationInventory.CalcYaw(rim.position);
            bool withinCorrectArea = IsWithinCorrectArea();

            if (!withinCorrectArea)
                return;

            isThreePoint = character.IsThreePoint();

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // Position is flattened to the floor here, unlike the multi-player path, which stores
            // the raw transform position.
            state.position = (Vec3)position.YZero();
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.yaw = yaw;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            state.targetPosition = (Vec3)GetMoveStopPosition();
            character.m_fStartShootingTime = GameTime.local;
            NotifyStateChanged();
            // The ball release is requested as a PASS_ALLEYOOP shot, timed by the inventory's
            // ballOutTime and starting from the hand position in world space.
            SendShootRequest(true,
                             new ShootRequest(BallBehaviour.Type.PASS_ALLEYOOP, animationInventory.ballOutTime, isThreePoint,
                                          animationInventory.GetHandPositionInWorld()),
                             new BallAnimationSearch(position));
        }


        private void StartAlleyoopPass()
        {
            yaw = animationInventory.CalcYaw(rim.position);
            Vector3 ballPos = animationInventory.GetHandPositionInWorld();
            // Ball position is projected to the floor before it is stored in state.ballPos.
            ballPos.y = 0.0f;
            bool withinCorrectArea = IsWithinCorrectArea();

            // On a failed area check nothing is sent. The AlleyoopDunk stage objects are activated
            // only for the watched character: the observer target in observer mode, otherwise the
            // local user.
            if (!withinCorrectArea)
            {
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character observerTargetChar = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (observerTargetChar != null)
                    {
                        if (observerTargetChar == this.character)
                        {
                            Singleton<Stage>.Instance.SetActiveStageObjects(Stage.ActiveObject.AlleyoopDunk, 2.0f, false, true);
                        }
                    }
                }
                else
                {
                    if (Character.user == this.character)
                    {
                        Singleton<Stage>.Instance.SetActiveStageObjects(Stage.ActiveObject.AlleyoopDunk, 2.0f, false, true);
                    }
                }
                return;
            }

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = (Vec3)character.transform.position;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;

            state.mecanim = anim;
            state.charanim = anim;
            state.shootmarked = stat.shootMarked;
            state.ballPos = (Vec3)ballPos;
            // Stops the character in place, matching the zero velocities written into state above.
            character.CharacterStop(character.transform.position);

            float realballOutTime = animationInventory.ballOutTime;

            character.m_fBallOutTime = realballOutTime;
            // Absolute release time. With GameTime.local at 10.0 and ballOutTime 0.4,
            // m_fRealBallOutTime becomes 10.4, while m_fBallOutTime keeps the 0.4 offset.
            character.m_fRealBallOutTime = GameTime.local + realballOutTime;
            state.targetPosition = (Vec3)GetMoveStopPosition();
            state.shootfutureposition = (Vec3)animationInventory.GetRootPositionInWorld();
            animationInventory.SetStateCategory();
            character.m_fStartShootingTime = GameTime.local;
            // State goes out on this character's client channel before NotifyStateChanged runs.
            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged();
        }
    }
}
