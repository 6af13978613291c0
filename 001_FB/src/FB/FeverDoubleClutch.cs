/*
 * Runs a double-clutch layup for the ball carrier near the rim. Each start picks the left or right
 * animation from the side the rim lies on relative to the current facing. In single play a ball
 * animation is found and a shoot request is sent with it; in multiplayer only the character state
 * is sent. Root motion is scaled toward a point just in front of the rim. On clients that scale
 * comes from the ball's current or queued shoot state. A success by the user's character in single
 * play sets a flag that makes the device vibrate at the ball_out animation event.
 */
using UnityEngine;

namespace FB
{
    public class FeverDoubleClutch : CharacterBehaviour
    {
        /// <summary>
        /// The two animation categories; the process methods choose between them with SetCategory.
        /// </summary>
        private string[] _anim = new string[] { "fever_doubleclutch_left", "fever_doubleclutch_right" };
        /// <summary>
        /// Cleared at the start of both process methods and set only in ProcessSingleBehaviour,
        /// when the shot succeeds for the user's character.
        /// </summary>
        private bool feverSuccessEffect = false;

        public FeverDoubleClutch()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverDoubleClutch; }
        }

        public override bool Initialize()
        {
            SetAnimationInventory(false);
            return true;
        }

        public override void OnAnimEvent(string evt)
        {
            if (!server) return;

            // Vibration fires at the moment the ball leaves the hands, and only for a success
            // flagged at start.
            if (evt == "ball_out")
            {
                if (feverSuccessEffect)
                {
                    NativeUtility.instance.Vibrate(2);
                }
            }
        }

        public override void OnCharacterCollision(Character other)
        {
            if (!server)
                return;
            // Knockdown applies only when the ball's current behaviour is a volleyball-blocking
            // block.
            if (ball.state.charBehaviour.GetActionType() == CharacterState.ActionType.Block)
            {
                if (ball.state.charBehaviour == CharacterBehaviour.ID.FeverVolleyballBlocking)
                {
                    if (ball.state.charanim == "fever_volleyball_spike")
                    {
                        // The other character must have passed its ball_in event. Example: if its
                        // state started at 10.0 and ball_in is 0.4 into the clip, this holds from
                        // 10.4 on.
                        if (GameTime.local >= other.state.time + other.CurAnimEvent("ball_in").time)
                        {
                            // For the plain spike animation the knockdown also needs the other
                            // character's state to have succeeded; the _01 and _02 variants below
                            // knock down once ball_in has passed.
                            if (other.state.success)
                            {
                                skill.GetFBBehaviour<FalldownAir>().StartFalldownAir(); 
                            }
                        }
                    }
                    else if (ball.state.charanim == "fever_volleyball_spike_01" || ball.state.charanim == "fever_volleyball_spike_02")
                    {
                        if (GameTime.local >= other.state.time + other.CurAnimEvent("ball_in").time)
                        {
                            skill.GetFBBehaviour<FalldownAir>().StartFalldownAir();
                        }
                    }
                }
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            // Clients use the default end handling; only the server decides the next behaviour.
            if (!server)
            {
                DefaultAnimEnd(animEnd);
                return;
            }

            // A ceremony that consumes the end of the animation prevents the return to movement.
            if (CeremonyOnAnimEnd())
                return;

            skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
        }

        public override bool CanBehaviour()
        {
            if (!server)
                return false;

            if (!ball.IsOwner(character.charID)) return false;

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

            // The carrier must be within RIM_DISTANCE of the rim, measured after YZero, and not
            // behind it.
            float radius = Vector3.Distance(rim.position.YZero(), position.YZero());
            if (radius > Define.RIM_DISTANCE) return false;
            if (Singleton<Stage>.Instance.IsBehideRim(position)) return false;

            return true;
        }

        public override Vec3 GetRootAnimScale()
        {
            Vec3 target = CalculateScaleValue();
            return target;
        }

        Vector3 CalculateScaleValue(BallAnimation ballAnimation = null)
        {
            if (server)
            {
                // Without a ball animation, the server rolls its own success from
                // CalculateProbability to pick one. This roll is separate from the shoot percent
                // rolled in the process methods.
                if (!ballAnimation)
                {
                    float percent = CalculateProbability();
                    bool success = RandomEx.Percent(percent);
                    ballAnimation = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, rim.position, success, percent);
                }
            }
            else
            {
                BallState curState = null;
                // Clients prefer the ball's current shoot state from this behaviour and fall back
                // to the queued next state.
                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT && Singleton<Ball>.Instance.state.charBehaviour == charBehavID)
                {
                    curState = Singleton<Ball>.Instance.state;
                }
                if (curState == null && Singleton<Ball>.Instance.nextState != null && Singleton<Ball>.Instance.nextState.behaviour == BallBehaviour.ID.SHOOT && Singleton<Ball>.Instance.nextState.charBehaviour == charBehavID)
                {
                    curState = Singleton<Ball>.Instance.nextState;
                }
                // With no matching shoot state, the client keeps the root scale it already has.
                if (curState == null)
                    return state.rootAnimScale;
                ballAnimation = BallAnimation.Find(curState.animation);
            }

            // Scales root motion on all three axes toward the destination, with each axis capped
            // at 2.
            return animationInventory.CalcScaleValue(FindDestination(ballAnimation),
                                                                Vector3.one * 2f,
                                                                AnimationInventory.ScaleOption.XYZ, true);
        }

        Vector3 FindDestination(BallAnimation ballAnimation)
        {
            // Direction from the rim toward the character, used to place the destination on the
            // character's side of the rim.
            Vector3 direction = (position - rim.position).YZero();
            float distance = Vector3.Distance(rim.position.YZero(), position.YZero());

            bool nearDistance = Define.IsInNearLayupDist(distance);
            // Example: at distance 3, with IsInNearLayupDist false, minLimit is 0.7, so the
            // destination is 0.7 from the rim toward the character. Within minLimit of the rim,
            // the character's own position is used.
            float minLimit = nearDistance ? 0.6f : 0.7f;

            Vector3 result = rim.position;
            if (distance > minLimit)
            {
                result = rim.position.YZero() + direction.normalized * minLimit;
            }
            else 
            {
                result = character.position;
            }
            // Height comes from the ball animation's start position, or the rim's height when
            // there is no animation.
            result.y = ballAnimation != null ? ballAnimation.startPosition.y : rim.position.y;

            return result;
        }

        public override void ProcessMultiBehaviour()
        {
            // This local shadows the position property with the transform's current position.
            var position = transform.position;
            feverSuccessEffect = false;

            var directionToRim = rim.position - position;
            float diffAngle = VectorEx.SignedAngle(directionToRim.YZero(),
                                                    VectorEx.FromYaw(state.yaw),
                                                    Vector3.up);
            // A negative signed angle between the facing and the rim direction selects the
            // left-hand clip, and anything else selects the right.
            bool isLeftHand = (diffAngle < 0f);
            if (isLeftHand)
            {
                animationInventory.SetCategory("fever_doubleclutch_left");
            }
            else
            {
                animationInventory.SetCategory("fever_doubleclutch_right");
            }
            var percent = stat.GetShootPercent(charBehavID, 0, 0);
            var success = RandomEx.Percent(percent);
            UIStatisticInfo.Text(animationInventory.name + "   ",
                      percent);

       
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            // Called without a ball animation, so on the server the scale target comes from a ball
            // animation found with a fresh roll.
            state.rootAnimScale = CalculateScaleValue();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;

            // The first notify carries null animation names; the real names are set afterwards and
            // sent with SendCharacterStateImmediately.
            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged(true);

            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            // Needs state.mecanim to be set already, because input is disabled for that clip's
            // length.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
            animationInventory.SetStateCategory();
            state.targetPosition = GetMoveStopPosition();
            character.SendCharacterStateImmediately(state);
        }

        public override void ProcessSingleBehaviour()
        {
            feverSuccessEffect = false;
            float percent = stat.GetShootPercent(charBehavID, 0, 0);
            bool success = RandomEx.Percent(percent);
            UIStatisticInfo.Text(animationInventory.name + "   ", percent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

            Vector3 directionToRim = rim.position - position;
            float diffAngle = VectorEx.SignedAngle(directionToRim.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);

            bool isLeftHand = (diffAngle < 0f);

            if (isLeftHand)
            {
                animationInventory.SetCategory("fever_doubleclutch_left");
            }
            else
            {
                animationInventory.SetCategory("fever_doubleclutch_right");
            }

            // The ball animation is looked up with the same success and percent that were rolled
            // above, so the shot's outcome matches the roll.
            var ballAnimation = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, 
                                                                rim.position,success, percent);
            // With no matching ball animation, nothing is sent and the state is left unchanged.
            if (ballAnimation == null)
                return;

            // An absolute time, not a length. Example: at local time 20.0 with ballOutTime 0.5 the
            // ball leaves at 20.5, and the loose-ball time is measured from there.
            float duration = GameTime.local + animationInventory.ballOutTime;

            ball.SendShootRequest(charBehavID, BallBehaviour.Type.LAYUP, 
                                    charID,
                                    duration,
                                    ballAnimation.name,
                                    ballAnimation.goalIn,
                                    duration + ballAnimation.GetLooseBallTime(),
                                    stat.shootMarked, 
                                    false,
                                    rim.position,
                                    0f);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            // Passing the found ball animation keeps the root scale's height in line with the shot
            // that was sent.
            state.rootAnimScale = CalculateScaleValue(ballAnimation);
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;
            NotifyStateChanged(false);

            // Reset only after the state has been notified, since the name and feverStyle above
            // are read from the inventory.
            animationInventory.Reset();

            if (success && character == Character.user)
            {
                feverSuccessEffect = true;
            }
        }

        public override void SetAnimationInventory(bool reset = false)
        {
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

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                {
                    // Registers each of the two clips under its own name as both item and
                    // category.
                    for (int i = 0; i < _anim.Length; ++i)
                    {
                        animationInventory.AddItemToInventory(_anim[i], _anim[i], 0, 1);
                    }
                }
            }
        }

        void OnDisable()
        {

        }
    }
}
