/*
 * Starts a turning layup for the character holding the ball inside the allowed area. The side of
 * the move input relative to the line to the rim picks a left or right clip. StartFeverTurnLayup
 * rolls the goal against the shoot percentage and picks a ball animation from where the ball sits
 * at the clip's jump event. It then fills the state and, in single play, sends the shot at the
 * "ball_out" event. GetRootAnimScale reads the ballAnimation field, which is set on the server by
 * StartFeverTurnLayup and on clients from the ball state.
 */
using UnityEngine;

namespace FB
{
    public class FeverTurnLayup : CharacterBehaviour
    {
        private enum Direction { Left, Right }
        private string charBehav;
        private Layup layup;
        private BallAnimation ballAnimation;

        public float scaleMultiplier = 0.5f;

        #region CharacterBehaviour

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverTurnLayup; }
        }

        private Direction direction
        {
            get
            {
                // Measures the move input's signed angle against the direction to the rim. A
                // negative angle means left, and zero or a positive angle means right.
                Vector3 linearlRimPosition = stage.ToRim(character.position);
                float yaw = linearlRimPosition.SignedAngle(moveInput);
                // 左方向かどうか
                bool isLeft = (yaw < 0.0f);
                return isLeft ? Direction.Left : Direction.Right;
            }
        }

        public override bool Initialize()
        {
            // The lowercase behaviour name serves as both the category and the inventory key, so
            // it must be set before SetAnimationInventory.
            charBehav = charBehavID.ToString().ToLower();

            // If no Layup behaviour is found, GetRootAnimScale leaves the scale at Vector3.one.
            layup = character.skill.GetFBBehaviour<Layup>();
            SetAnimationInventory();

            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight, charBehav);
                animationInventory.AddItemToInventory(charBehav, charBehav); // full
            }
        }

        public override bool CanBehaviour()
        {
            bool bCanBehaviour = true;
            // Both conditions are evaluated, and both ball ownership and the area check must hold.
            bCanBehaviour &= ball.IsOwner(character.charID);
            bCanBehaviour &= IsWithinCorrectArea();

            return bCanBehaviour;
        }

        public override Vec3 GetRootAnimScale()
        {
            Vector3 scale = Vector3.one;
            // Clients take the ball animation from the current ball state, or else from the next
            // one, if it is this behaviour's shot. If neither matches, the existing scale is kept.
            // The server uses the field set in StartFeverTurnLayup.
            if (server == false)
            {
                BallState ballState = null;
                if (ball.state.behaviour == BallBehaviour.ID.SHOOT &&
                    ball.state.charBehaviour == charBehavID)
                {
                    ballState = ball.state;
                }

                if (ballState == null &&
                    ball.nextState != null &&
                    ball.nextState.behaviour == BallBehaviour.ID.SHOOT &&
                    ball.nextState.charBehaviour == charBehavID)
                {
                    ballState = ball.nextState;
                }

                if (ballState == null)
                {
                    return state.rootAnimScale;
                }

                ballAnimation = BallAnimation.Find(ballState.animation);
            }

            if (layup != null)
            {
                // Scales the Y and Z axes toward the layup target point, with a limit vector of 2
                // on each axis.
                Vector3 scalePosition = layup.GetLayupTargetPosition(ballAnimation, 0.35f);
                scale = animationInventory.CalcScaleValue(
                    scalePosition, Vector3.one * 2, AnimationInventory.ScaleOption.YZ);
            }

            return scale;
        }

        public override void ProcessMultiBehaviour()
        {
            StartFeverTurnLayup();
        }

        public override void ProcessSingleBehaviour()
        {
            StartFeverTurnLayup();
        }

        private void StartFeverTurnLayup()
        {
            // The category must be set first, because every later read of animationInventory.name
            // depends on the chosen side.
            animationInventory.SetCategory(charBehav, direction == Direction.Left);

            // 振り向きレイアップの機能
            Vector3 linealToRim = stage.GetLinealToRim(position.YZero(), 0.35f);
            Vector3 scale = animationInventory.CalcScaleValue(
                linealToRim, Vector3.one * 2, AnimationInventory.ScaleOption.XYZ, false);

            CharacterAnimation charAnimLayup =
                CharacterAnimation.Find(character.table.bodyShape, animationInventory.name);
            // Places the ball where the scaled clip root will be at the "jump" event, facing the
            // rim.
            Vector3 ballPosition = GetWorldPosWithScale(
                position.YZero(), charAnimLayup.GetRootPosition(charAnimLayup.FindEvent("jump").time),
                animationInventory.CalcYaw(rim.position), scale);

            float shootPercent = stat.GetShootPercent(charBehavID);
            // The goal result is decided once here and carried by the chosen ball animation.
            bool goalIn = RandomEx.Percent(shootPercent);

            ballAnimation = BallAnimation.Find(
                BallBehaviour.GetLayupType(false), character.stat.level,
                ballPosition, goalIn, shootPercent);

            state.behaviour = charBehavID;
            state.turn = gameManager.state.turn;
            state.time = GameTime.local;
            state.position = VectorEx.YZero(position);
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            // Runs after ballAnimation is assigned above, so on the server the scale uses this
            // layup's animation.
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;

            if (GameModeHelper.singlePlay)
            {
                CharacterAnimation.Event eventBallOut = AnimEvent(animationInventory.name, "ball_out");
                Vector3 ballPosAnimSpace = eventBallOut.ballPositionAnimSpaceWithScale(state.rootAnimScale);
                Vector3 pos = VectorEx.LocalToWorldPoint(VectorEx.YZero(position), state.yaw, ballPosAnimSpace);
                // The shot starts at the clip's "ball_out" event, and the ball becomes loose at
                // that time plus the animation's loose-ball offset.
                float ballControlTime = GetTime() + eventBallOut.time;

                state.ballPos = pos;
                ball.SendShootRequest(charBehavID,
                    BallBehaviour.GetLayupType(false), charID, ballControlTime, ballAnimation.name,
                    ballAnimation.goalIn,
                    ballControlTime + ballAnimation.GetLooseBallTime(),
                    stat.shootMarked,
                    false,
                    pos,
                    0.0f);
            }
            else
            {
                animationInventory.SetStateCategory();
            }

            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged(false);
            // Runs only after every read of the inventory name and category for this start.
            animationInventory.Reset();
        }

        #endregion
    }
}
