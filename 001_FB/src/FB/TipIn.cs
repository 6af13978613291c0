/*
 * Implements a tip-in, where a character on the attacking team redirects a shot ball near the rim.
 * CanBehaviour checks team, game state and ball state, then compares when the ball hits the rim
 * with when the "tipin_shoot" clip reaches its ball_in event. Each Process method predicts where
 * the ball will be at ball_in, turns the character toward it and tests whether the clip's hand
 * segment reaches it. In multi-play a state is written and sent to the character's client channel
 * only on success. Single-play always writes a state, either the tip-in or a "rebound" fallback,
 * and on success also claims the ball and sends a layup shoot request. The fields yaw, ballPos and
 * success carry values between these steps, and animation events later re-aim yaw at the rim and
 * hand control back to CharacterMove.
 */
using UnityEngine;
using System;

using FB;

namespace FB
{
    public class TipIn : CharacterBehaviour
    {
        /// <summary>
        /// Horizontal distance from the character to the rim, with heights dropped, must be
        /// strictly below this for a tip-in to count as in range.
        /// </summary>
        const float RANGE = 3.5f;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.TipIn; }
        }
        public bool success;
        /// <summary>
        /// After a Process method runs, this holds the predicted ball position at ball_in in the
        /// character's local frame: its origin is the ground point under the character, rotated by
        /// yaw.
        /// </summary>
        public Vector3 ballPos;
        /// <summary>
        /// Snapshot read by GetRootAnimScale; it is refreshed only while the ball is loose, so
        /// otherwise the last captured position is reused.
        /// </summary>
        public Vector3 tipinballPos;
        public BallAnimation ballAnim;
        public CharacterAnimation.Event ballOut;
        /// <summary>
        /// Set toward the predicted ball in the Process methods, then overwritten to face the rim
        /// when the ball_in event fires.
        /// </summary>
        public float yaw;

        //--------------------------------------------------------
        protected StatSetTable.Row reboundRow { get { return StatSetTable.rebound; } }
        protected StatSetTable.Row jumpRow { get { return StatSetTable.jump; } }
        //--------------------------------------------------------
        // Methods
        //--------------------------------------------------------

        public override bool Initialize()
        {
            SetAnimationInventory();
            return true;
        }

        /// <summary>
        /// Sets the animation inventory.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory on first use; when reset is requested it clears the existing
            // inventory and rebuilds it in place rather than allocating a new one.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
                // Registers the single tip-in clip under its own name, so it is the inventory's
                // only entry.
                animationInventory.AddItemToInventory(anim, anim, 0, 1);
            }
        }
        
		/// <summary>
		/// Used both as the inventory key and as the clip name passed to AnimEvent for the ball_in
		/// and ball_out timings.
		/// </summary>
		private string anim = "tipin_shoot";

        //--------------------------------------------------------
        /// <summary>
        /// Gets the root animation scale.
        /// </summary>
        /// <returns>The root animation scale.</returns>
        public override Vec3 GetRootAnimScale()
        {
            // Only a loose ball updates the snapshot; during a shot the previously stored position
            // keeps the scale stable.
            if ( Singleton<Ball>.Instance.IsLooseBall() )
            {
                tipinballPos = ball.position; // Shoot 최종 위치를 구하기 위해 순간적으로 현재 볼 포지션을 저장한다.
            }
            // The Y component of 0.35 damps vertical scaling relative to X and Z before the
            // inventory computes the scale.
            return (Vec3)animationInventory.CalcScaleValuer_rootPositionYzero( tipinballPos, new Vector3( 1,0.35f,1 ), AnimationInventory.ScaleOption.YZ, true);
        }

        //--------------------------------------------------------
        /// <summary>
        /// Raises the animation event event.
        /// </summary>
        /// <param name="evt">Evt.</param>
        public override void OnAnimEvent(string evt)
        {
            // Set tip-in yaw. Charactyer must face to rim on post start to shoot.
            if( evt == "ball_in" ){
                // Re-aims from the character to the rim at ball_in and writes it into state, so
                // the shot leaves facing the basket.
                yaw = VectorEx.Yaw(rim.position - position);
                state.yaw = yaw;
            }

            // The "Reset" event forces the character back to the ground.
            if (evt == "Reset")
                character.downToGround = true;
        }

        //--------------------------------------------------------
        /// <summary>
        /// Raises the animation end event.
        /// </summary>
        /// <param name="animEnd">Anim end.</param>
		public override void OnAnimEnd ( string animEnd)
		{
            // Cancellation is cleared before the ceremony check, so it is reset even when the
            // method returns early.
            character.Cancellation = false;

            // for sync on all clients.
            if (CeremonyOnAnimEnd())
                return;

            // Without a ceremony, control always passes to CharacterMove when the clip ends.
            skill.ProcessFBTransition(ID.CharacterMove);
		}

        //--------------------------------------------------------
        /// <summary>
        /// Weathers the behaviour can execute or not.
        /// </summary>
        /// <returns><c>true</c>, if be executable was weathered, <c>false</c> otherwise.</returns>
        public override bool CanBehaviour()
        {
            // Each rejection below returns false immediately and, with the debug UI on, logs its
            // reason.
            if (!character.IsAttackTeam())
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Isn't in attack team.");
                return false;
            }

            if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Current game state is ball clear.");
                return false;
            }

            if (ball.state.behaviour != BallBehaviour.ID.SHOOT || ball.state.goalIn)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "ball state isn't shoot or it is goal in.");
                return false;
            }

            // A tip-in needs a ball animation that actually hits the rim; a missing animation or
            // one without a RimCollision event is rejected.
            BallAnimation ballAnim = BallAnimation.Find(ball.state.animation);
            if (ballAnim == null || ballAnim.FindEventLast("RimCollision") == null)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "There's no rim collision event of " + (ballAnim != null ? ballAnim.name : "null"));
                return false;
            }

            // Forced training success skips only the timing test; the team, game-state and ball
            // checks above still apply.
            if (TrainingManager.forceSkillAutoPlaySuccess)
                return true;

            var ballIn = AnimEvent(anim, "ball_in");
            var ballOut = AnimEvent(anim, "ball_out");
            // Both times are absolute. The rim hit is the ball animation's start time plus the
            // offset of its last RimCollision event, and ball-in is now plus the clip's ball_in
            // offset.
            float rimCollisionTime = ball.state.time + ballAnim.FindEventLast("RimCollision").time;
            float ballInTime = GameTime.local + ballIn.time;

            // The hand must arrive at or after the rim hit. For example, a rim hit at 10.4 and a
            // ball-in at 10.2 is rejected, while ball-in at 10.4 passes.
            if (ballInTime < rimCollisionTime) {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Ball-in time({0}) is less than rim collision event time({1}).".Args(ballInTime, rimCollisionTime));
                return false;
            }
            return true;
        }

        //--------------------------------------------------------
        /// <summary>
        /// ball position distance condition check
        /// </summary>
        /// <returns><c>true</c>, if tip in dist was checked, <c>false</c> otherwise.</returns>
        /// <param name="ballInTime">Ball in time.</param>
        protected bool CheckTipInDist(float ballInTime)
        {
            // Repeats the shot and goal-in checks because this runs later, from
            // ProcessMultiBehaviour, when the ball's state may have changed.
            if( ball.state.behaviour != BallBehaviour.ID.SHOOT ){
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "ball state isn't shoot.");
                return false;
            }

            if (ball.state.goalIn)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "ball is goal in.");
                return false;
            }

            // ballInTime is a clip offset and is made absolute here, so callers pass ballIn.time
            // and not an absolute time.
            Vector3 ballPos = ball.PredictPosition(GameTime.local + ballInTime);
            if (ballPos.y < 1.5f)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Ball height(y position) is less than 1.5f => " + ballPos.y);
                return false;
            }

            Vector3 charPos = character.transform.position;
            // Measured from the ground point under the character, so the 3D distance below
            // includes the ball's full height.
            charPos.y = 0.0f;

            float distance = Vector3.Distance(ballPos, charPos);
            float reboundDist = stat.GetReboundDistance(ID.None, true);

            // when jump rebound, decrease 15%.
            bool affected;
            // When the Rebound behaviour reports itself affected, reach drops 15%. Example: a ball
            // at height 1.6 with a horizontal offset of 1.0 lies about 1.89 away, which passes a
            // reach of 2.0 but fails the reduced 1.7.
            reboundDist *= skill.GetFBBehaviour<Rebound>().IsAffected(out affected) ? 0.85f : 1.0f;

            if (distance > reboundDist)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Tip in range({0}) is less than distance({1}).".Args(reboundDist, distance));
                return false;
            }

            // A second, flat test: the ball must also be within 1.5 horizontally, whatever the
            // rebound reach allows.
            Vector3 ballPosY = ballPos;
            ballPosY.y = 0.0f;
            float jumpDist = Vector3.Distance(ballPosY, charPos);
            if (jumpDist > 1.5)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TipIn", "Jump distance({0}) is more than 1.5".Args(jumpDist));
                return false;
            }
            return true;
        }

        //--------------------------------------------------------
        /// <summary>
        /// Raises the cancelation event.
        /// </summary>
        public override void OnCancelation()
        {
            // Only the server acts on cancellation; other callers return immediately.
            if (!server)
                return;

            if (ball.IsOwner(charID) && charBehavID == ID.TipIn)
            {
                // In single play the pending shoot request is stopped before the cancel request is
                // sent.
                if (GameModeHelper.singlePlay) StopSendShootReqeust();

                var msg = new ShootCancelReq() { charID = charID };
                Messenger.Send<ShootCancelReq>((uint)MsgID.PLAY_SHOOT_CANCEL, msg);
                // The inventory is reset after the cancel message goes out.
                animationInventory.Reset();
            }
        }

        /// <summary>
        /// Gets the shoot percent.
        /// </summary>
        /// <returns>The shoot percent.</returns>
        public virtual float GetShootPercent()
        {
            // Both stat lookups and the stat percent are computed even when forced training
            // success then returns 100.
            float statPoints = character.GetApplySpecificStat(MentorBehaviour.ID.TipinshotPrb);
            float absPoints = character.GetApplySpecificStat(MentorBehaviour.ID.TipinshotAbs);
            float percent = stat.GetShootPercent(charBehavID, statPoints, absPoints);

            if (TrainingManager.forceSkillAutoPlaySuccess)
                return 100;

            return percent;
        }

        //--------------------------------------------------------
        public override void ProcessMultiBehaviour()
        {
            // Position is captured once so that the range test, the yaw and the stored state all
            // use the same point.
            Vector3 posTemp = transform.position;

            var ballIn = AnimEvent(anim, "ball_in");
            float ballInTime = GameTime.local + ballIn.time;

            var ballOut = AnimEvent(anim, "ball_out");

            // Heights are dropped, so only the floor distance to the rim is compared with RANGE.
            bool rangeCheck = Vector3.Distance(rim.position.YZero(), posTemp.YZero()) < RANGE;

            ballPos = ball.PredictPosition(ballInTime);
            yaw = (ballPos - posTemp).Yaw();
            // Moves the predicted ball into the character's frame, with the ground point as origin
            // rotated by yaw, to match the clip's local event positions.
            ballPos = posTemp.YZero().WorldToLocalPoint(yaw, ballPos);

            //check hand position & radious using anim keyvalue
            Vector3 rootPosTemp = ballIn.rootPosition;
            Vector3 ballPosTemp = ballIn.ballPosition;
            Vector3 tempPos = ballPos - ballPosTemp;

            //determine animation scale.
            Vector3 scale = Vector3.one;
            // Only depth is scaled, clamped to [-1, 1]. For example, a ball 0.3 ahead of the
            // clip's ball offset with a root depth of 0.6 gives 0.5, while a ratio of 2.4 is
            // capped at 1.0.
            scale.z = Mathf.Clamp(tempPos.z / rootPosTemp.z, -1.0f, 1.0f);
            rootPosTemp.Scale(scale);

            // The reach test uses the segment from the scaled root to root plus the ball offset,
            // with the distance taken from the predicted ball.
            float dist = Math3d.DistancePointFromLineSegment(rootPosTemp, rootPosTemp + ballPosTemp, ballPos);
            success = rangeCheck && dist <= stat.reboundHandRadious;

            float percent = GetShootPercent();
            bool dice = RandomEx.Percent(percent);

            // CheckTipInDist is evaluated last and applies the height, rebound-reach and 1.5
            // flat-distance limits on top of the hand test.
            success = success && CheckTipInDist(ballIn.time);

            // On failure multi-play writes no state and sends nothing.
            if (!success || !rangeCheck)
                return;

            if (rangeCheck && this.success)
            {
                state.mecanim = anim;
                state.charanim = anim;

                state.behaviour = charBehavID;
                state.turn = gameManager.state.turn;
                state.time = GameTime.local;
                state.yaw = yaw;
                state.position = (Vec3)posTemp;
                state.velocity = (Vec3)Vector3.zero;
                state.targetVelocity = (Vec3)Vector3.zero;
                state.rootAnimScale = GetRootAnimScale();
                state.collision = false;
                state.lookTarget = 0;
                state.feverStyle = 0;
                // Predicted root position at ball_out, placed from the start point with yaw and
                // unit scale.
                state.shootfutureposition = (Vec3)AnimationInventory.GetWorldPosWithScale(posTemp, ballOut.rootPosition, yaw, Vector3.one);
                state.success = true;
                state.targetPosition = (Vec3)GetMoveStopPosition();

                character.CharacterStop(character.transform.position);

                // Stores the ball-out moment both as a clip offset and as an absolute game time.
                character.m_fBallOutTime = ballOut.time;
                character.m_fRealBallOutTime = GameTime.local + ballOut.time;

                character.m_fStartShootingTime = GameTime.local;
                // The state is sent to this character's client channel before the local
                // state-change notification.
                Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
                NotifyStateChanged();
            }
        }
        
        public override void ProcessSingleBehaviour()
        {
            var ballIn = AnimEvent(anim, "ball_in");
            float ballInTime = GameTime.local + ballIn.time;

            var ballOut = AnimEvent(anim, "ball_out");
            float ballOutTime = GameTime.local + ballOut.time;

            // Uses position, whereas the multi path uses transform.position; the rest of the hand
            // test mirrors ProcessMultiBehaviour.
            bool rangeCheck = Vector3.Distance(rim.position.YZero(), position.YZero()) < RANGE;

            ballPos = ball.PredictPosition(ballInTime);
            yaw = (ballPos - position).Yaw();
            ballPos = position.YZero().WorldToLocalPoint(yaw, ballPos);

            //check hand position & radious using anim keyvalue
            Vector3 rootPosTemp = ballIn.rootPosition;
            Vector3 ballPosTemp = ballIn.ballPosition;
            Vector3 tempPos = ballPos - ballPosTemp;

            //determine animation scale.
            Vector3 scale = Vector3.one;
            scale.z = Mathf.Clamp(tempPos.z / rootPosTemp.z, -1.0f, 1.0f);
            rootPosTemp.Scale(scale);

            float dist = Math3d.DistancePointFromLineSegment(rootPosTemp, rootPosTemp + ballPosTemp, ballPos);
            success = rangeCheck && dist <= stat.reboundHandRadious;
            // Training can force success here, which then skips the hand and range results.
            if (TrainingManager.forceSkillAutoPlaySuccess)
            {
                success = true;
                rangeCheck = true;
            }

            float percent = GetShootPercent();

            if (rangeCheck && success)
            {
                state.behaviour = charBehavID;
                state.turn = gameManager.state.turn;
                state.time = GameTime.local;
                state.yaw = yaw;
                state.position = (Vec3)position;
                state.velocity = (Vec3)Vector3.zero;
                state.targetVelocity = (Vec3)Vector3.zero;

                state.mecanim = anim;
                state.charanim = anim;
                state.rootAnimScale = GetRootAnimScale();
                state.collision = false;
                state.lookTarget = 0;
                state.shootpercent = percent;
                state.feverStyle = 0;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged();
            }
            else
            {
                // for sending shoot fail message.
                state.behaviour = charBehavID;
                state.turn = gameManager.state.turn;
                state.time = GameTime.local;
                state.position = (Vec3)position;
                state.yaw = yaw;
                state.velocity = (Vec3)Vector3.zero;
                state.targetVelocity = (Vec3)Vector3.zero;
                // On failure the state still carries behaviour TipIn but plays the "rebound" clip,
                // so the result is still sent out.
                state.mecanim = "rebound";
                state.charanim = "rebound";
                state.rootAnimScale = GetRootAnimScale();
                state.collision = false;
                state.feverStyle = 0;
                state.lookTarget = 0;
                state.shootpercent = percent;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged();
            }
            if (success)
            {
                // Claims ball ownership at the absolute ball-in time.
                ball.SendOwnBallRequest(charID, ballInTime, charBehavID);

                // The roll against percent decides both the layup animation picked and the shot's
                // goal flag.
                bool dice = RandomEx.Percent(percent);
                UIStatisticInfo.Text(anim + "   ", percent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

                // Uses the same clamped depth scale as the hand test, so the release point matches
                // the scaled motion before it is converted to world space.
                Vector3 localBallPos = ballOut.ballPositionAnimSpaceWithScale(scale);
                Vector3 worldBallPos = position.YZero().LocalToWorldPoint(yaw, localBallPos);

				BallAnimation ba = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, position, dice, percent);
				// The loose-ball time is the absolute ball-out time plus the chosen animation's
				// loose-ball offset.
				ball.SendShootRequest(charBehavID, 
					BallBehaviour.Type.LAYUP,
					charID, 
					ballOutTime, 
					ba.name, 
					dice, 
					ballOutTime + ba.GetLooseBallTime(), 
					stat.shootMarked, 
					false, 
					worldBallPos, 
					0);

                // In training, the manager is told of the tip-in only after a successful attempt.
                if (GameModeHelper.isTraining)
                    Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(ID.TipIn);
            }
        }        
    }
}
