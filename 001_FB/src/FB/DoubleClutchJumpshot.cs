/*
 * Runs the double-clutch jump shot for the ball holder. CanBehaviour allows it only for the ball
 * owner standing in the right court area. Both Process entry points lead to
 * StartDoubleClutchJumpshot, which picks the clip, fills the shared post-state and hands the shot
 * off. In single play the shot goes out at once through SendShootRequest. Otherwise the ball
 * position, landing root and release timing are written into the state and the character for the
 * networked path. Initialize must build the animation inventory before any start, and each start
 * resets it at the end.
 */
using UnityEngine;

namespace FB
{
    public class DoubleClutchJumpshot : CharacterBehaviour
    {
        public override ID charBehavID
        {
            get { return ID.DoubleClutchJumpshot; }
        }
        public override bool Initialize()
        {
            SetAnimationInventory();
            return base.Initialize();
        }
        /// <summary>
        /// Builds the inventory only when none exists or reset is true. An existing one is cleared
        /// and refilled rather than replaced, and one clip is registered under the behaviour name,
        /// which is also the only category.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                //Create new anim inventory

                if (animationInventory == null)
                {
                    animationInventory = new AnimationInventory();
                }
                else
                {
                    animationInventory.Reset();
                }

                //Initialize
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { charBehavID.ToString() });

                //Set up anim inventory
                animationInventory.AddItemToInventory(charBehavID.ToString(), "jumpshot_doubleclutch", 0, 1);
            }
        }
        public override bool CanBehaviour()
        {
            // The area test runs only for the owner, so a non-owner is refused without it.
            bool bValidate = ball.IsOwner(character.charID);
            if (bValidate)
            {
                bValidate &= IsWithinCorrectArea();
            }
            return bValidate;
        }
        protected override float CalculateProbability()
        {
            float prb = character.GetApplySpecificStat(MentorBehaviour.ID.DoubleClutchJumpShotPrb, 0);
            float abs = character.GetApplySpecificStat(MentorBehaviour.ID.DoubleclutchJumpShotAbs, 0);
            // Mentor bonuses for this shot feed the shooting percent, and a missing bonus is read
            // as 0.
            float percent = stat.GetShootPercent(charBehavID, prb, abs);
            return percent;
        }
        public override void ProcessMultiBehaviour()
        {
            StartDoubleClutchJumpshot();
        }
        public override void ProcessSingleBehaviour()
        {
            StartDoubleClutchJumpshot();
        }
        void StartDoubleClutchJumpshot()
        {
            animationInventory.SetCategory(charBehavID.ToString());

            float yaw = animationInventory.CalcYaw(rim.position);

            // A three-point position marks the shot as long, and both the single-play request and
            // the multiplayer state carry that flag.
            bool bLongPass = character.IsThreePoint();

            //Set post-state
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.charanim = animationInventory.name;
            state.mecanim = animationInventory.name;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            state.targetPosition = GetMoveStopPosition();

            state.shootpercent = CalculateProbability();

            Vector3 ballPosition = animationInventory.GetHandPositionInWorld();

            if (GameModeHelper.singlePlay)
            {
                SendShootRequest(true, new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, animationInventory.ballOutTime, bLongPass, ballPosition, animationInventory.cancelTime), new BallAnimationSearch(ballPosition));
            }
            else
            {
                state.shootmarked = stat.shootMarked;
                state.ballPos = ballPosition;
                state.shootfutureposition = animationInventory.GetRootPositionInWorld();
                state.isLongPass = bLongPass;

                character.CharacterStop(character.transform.position);
                character.m_fBallOutTime = animationInventory.ballOutTime;
                // This is the absolute release moment on the local clock. At local time 10.0 with
                // a 0.6 ball-out time, it is 10.6.
                character.m_fRealBallOutTime = GameTime.local + animationInventory.ballOutTime;
                animationInventory.SetStateCategory();
                character.m_fStartShootingTime = GameTime.local;
            }
            // The inventory is reset only after the state is published. The clip name was already
            // copied into charanim and mecanim.
            NotifyStateChanged(false);
            animationInventory.Reset();
        }
    }
}
