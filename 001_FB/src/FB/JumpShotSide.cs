/*
 * Sideways jump shot, chosen when movement input points across the line to the rim. CanBehaviour
 * checks that input angle and the court area. Both Process methods pick a left or right animation
 * from the current facing, turn toward the rim and place the ball from the animation's ball_out
 * event. The multiplayer path fills state and sends it to the client channel, while the single
 * path sends a range-shot request. The anim field is overwritten on each run and kept for later
 * reads.
 */
using UnityEngine;

namespace FB
{
    public class JumpShotSide : CharacterBehaviour
    {
        #region Main
        /// <summary>
        /// Default animation, replaced by the left or right variant each time a Process method
        /// runs.
        /// </summary>
        string anim = "jumpshot_side_right";
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.JumpShotSide; } }
        #endregion

        #region For Component Can 
        public override bool CanBehaviour()
        {
            // An input with squared magnitude under 0.1 gives no usable direction.
            if (moveInput.sqrMagnitude < 0.1f) return false;
            var diff = (rim.position - position);
            var angle = VectorEx.SignedAngle(diff.normalized, moveInput);
            // Accepts input whose signed angle from the rim direction has a magnitude between 45
            // and 135 degrees; for example 90 passes, while 30 or 160 fail.
            if (angle > -135 && angle < -45 || angle < 135 && angle > 45)
                return IsWithinCorrectArea();

            return false;
        }
        #endregion

        #region  For Multi
        public override void ProcessMultiBehaviour()
        {
            var myPosition = transform.position;
            var diff = (rim.position - myPosition);
            // Uses the yaw stored in state before this method replaces it, so the side depends on
            // the facing before the shot. A negative angle picks the left animation.
            var angle = VectorEx.SignedAngle(diff.YZero(), state.yaw.FromYaw(), Vector3.up);
            var isLeft = angle < 0;

            anim = isLeft ? "jumpshot_side_left" : "jumpshot_side_right";
            var yaw = (rim.position - myPosition).Yaw();
            var ev = AnimEvent(anim, "ball_out");

            var onBallPos = ev.rootPosition + ev.ballPosition;
            // The event offsets are local to the animation root. They are placed in world space
            // around the flattened position, using the yaw toward the rim.
            onBallPos = myPosition.YZero().LocalToWorldPoint(yaw, onBallPos);

            var _onFever = character.IsThreePoint();
            state.isLongPass = _onFever;

            #region  For State
            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = myPosition.YZero();
            state.yaw = yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.shootmarked = stat.shootMarked;
            state.ballPos = onBallPos;
            state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(myPosition, ev.rootPosition, yaw, Vector3.one);
            state.mecanim = anim;
            state.charanim = anim;
            #endregion

            character.CharacterStop(character.transform.position);

            // ev.time is the release offset; the real release time adds it to the current local
            // time.
            character.m_fBallOutTime = ev.time;
            character.m_fRealBallOutTime = GameTime.local + ev.time;

            state.targetPosition = GetMoveStopPosition();

            character.m_fStartShootingTime = GameTime.local;

            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            #region For State Update 
            
            NotifyStateChanged(false);
            #endregion
        }

        #endregion

        #region For Probability
        protected override float CalculateProbability()
        {
            var mentorPercent = character.GetApplySpecificStat(MentorBehaviour.ID.SideJumpshotPrb, 0);
            var mentorAbs = character.GetApplySpecificStat(MentorBehaviour.ID.SideJumpshotAbs, 0);
            var chance = stat.GetShootPercent(charBehavID, mentorPercent, mentorAbs);
            return chance;
        }
        #endregion


        #region For Single
        public override void ProcessSingleBehaviour()
        {
            var diff = (rim.position - position);
            // Same side choice as the multiplayer path, using the facing stored before state.yaw
            // is rewritten below.
            var angle = VectorEx.SignedAngle(diff.YZero(), state.yaw.FromYaw(), Vector3.up);
            var isLeft = angle < 0;

            anim = isLeft ? "jumpshot_side_left" : "jumpshot_side_right";
            var yaw = (rim.position - position).Yaw();
            var ev = AnimEvent(anim, "ball_out");
            var onBallPos = ev.rootPosition + ev.ballPosition;
            onBallPos = position.YZero().LocalToWorldPoint(yaw, onBallPos);

            SendShootRequest(true, //left & right animation will play
                new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, ev.time, !(Singleton<Stage>.Instance.IsInsideThreePointLine(position.YZero())), onBallPos)
                , new BallAnimationSearch(position)
                );

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.yaw = yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.mecanim = anim;
            state.charanim = anim;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged(false);
        }
        #endregion
    }
}
