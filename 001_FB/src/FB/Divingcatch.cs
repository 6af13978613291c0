/*
 * A diving catch at a loose ball. Initialize builds the animation inventory, then selects its
 * category. CanBehaviour allows the dive only while the ball is loose. Single and multi processing
 * both run StartDivingcatch, which faces the character toward the ball, tests whether the dive
 * animation can reach it, fills the character state and then publishes it. In multiplayer the
 * catch result travels inside the state; in single play a successful catch sends an own-ball
 * request instead. CanDivingCatchAI runs the same catch test for AI decisions.
 */
using UnityEngine;

namespace FB
{
    public class Divingcatch : CharacterBehaviour
    {
        public override ID charBehavID
        {
            get { return ID.Divingcatch; }
        }

        /// <summary>
        /// Copied into state.collision when the dive starts; subclasses can override it to turn
        /// collision off.
        /// </summary>
        public virtual bool isCollided
        {
            get { return true; }
        }

        /// <summary>
        /// Radius handed to CanCatchTheBall as the reach of the catch test.
        /// </summary>
        public virtual float capsuleRadius
        {
            get { return 1.0f; }
        }

        public override bool Initialize()
        {
            // Must run before SetCategory, because the inventory is null until this call creates
            // it.
            SetAnimationInventory();

            animationInventory.SetCategory(charBehavID.ToString());

            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds only on first use or when a reset is asked for; a reset reuses the existing
            // instance after clearing it.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                // Below level 5 the item is added with two arguments; from level 5 up the extra
                // arguments 0 and 2 are passed as well.
                if (level < 5)
                    animationInventory.AddItemToInventory(charBehavID.ToString(), "divingcatch");
                else
                    animationInventory.AddItemToInventory(charBehavID.ToString(), "divingcatch", 0, 2);
            }
        }

        public override bool CanBehaviour()
        {
            if (ball.IsLooseBall() == false) return false;

            return true;
        }

        public override void ProcessSingleBehaviour()
        {
            StartDivingcatch();
        }

        public override void ProcessMultiBehaviour()
        {
            StartDivingcatch();
        }

        void StartDivingcatch()
        {
            // The time of the ball_in event is the offset from animation start at which the ball
            // reaches the hands.
            CharacterAnimation.Event _ballin = AnimEvent(animationInventory.name, "ball_in");
            // Yaw is taken from the character-to-ball vector with height removed, so only the
            // horizontal direction counts.
            float yaw = VectorEx.Yaw(VectorEx.YZero(ball.position - character.position));
            bool catchIt = animationInventory.CanCatchTheBall(ball.position, GameTime.local, yaw, Vector3.one, capsuleRadius, ID.Divingcatch);
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = this.position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.collision = this.isCollided;
            state.lookTarget = 0;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();

            float fBallInvincibleTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
            float fShootInvincibleTime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;

            // Elapsed time since the last shoot receive, sent along with the state.
            state.ServerLastestTime = fBallInvincibleTime;

            // In multiplayer the result is stored in the state. For example, a state time of 10.0
            // and a ball_in time of 0.4 give balltime 10.4 and m_fRealBallInTime 10.4.
            if (GameModeHelper.singlePlay == false)
            {
                state.success = catchIt;
                state.balltime = state.time + _ballin.time;
                character.CharacterStop(character.transform.position);
                character.m_fBallInTime = _ballin.time;
                character.m_fRealBallInTime = GameTime.local + _ballin.time;

                animationInventory.SetStateCategory();
            }
            else if (catchIt)
            {
                ball.SendOwnBallRequest(charID, this.state.time + _ballin.time, this.charBehavID);

                if (GameModeHelper.isTraining)
                {
                    Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.Divingcatch);
                }
            }

            NotifyStateChanged();
        }

        #region AI

        public bool CanDivingCatchAI()
        {
            // Replays never start an AI dive, and this check comes before any animation lookup.
            if (ReplayManager.isReplayingMode)
            {
                return false;
            }

            CharacterAnimation.Event _ballin = AnimEvent(animationInventory.name, "ball_in");
            // Here yaw uses the ball and character positions predicted for the ball_in moment, not
            // their current positions.
            float yaw = VectorEx.Yaw(VectorEx.YZero(ball.PredictPosition(GameTime.local + _ballin.time) - character.PredictPosition(GameTime.local + _ballin.time)));
            bool catchIt = animationInventory.CanCatchTheBall(ball.position, GameTime.local, yaw, Vector3.one, capsuleRadius, ID.Divingcatch);
            return catchIt;
        }

        #endregion
    }
}
