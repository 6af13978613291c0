/*
 * Runs a defensive dash, blocked while this character holds the ball, that on defence heads for a
 * point just in front of the ball carrier on the side toward the rim. StartFeverDash fills the
 * shared character state with that facing and target, and GetRootAnimScale reads the resultpos it
 * stores. On a multiplayer server the finished state is sent at once. While the behaviour runs,
 * server-side Update hands control to pickup, circle, triangle, rectangle or cross-input
 * transitions, in that order. OnEnable and OnDisable shrink the character's radius and restore it
 * around the dash.
 */
using UnityEngine;

namespace FB
{
    public class FeverDash : CharacterBehaviour
    {
        /// <summary>
        /// Used twice: as the character radius while the behaviour is enabled, and as the factor
        /// that turns the corrected rim distance into the offset from the ball carrier.
        /// </summary>
        private const float fixedRadius = 0.1f;
        /// <summary>
        /// Captured in OnEnable before the radius is overwritten and restored in OnDisable, so
        /// OnEnable must run first or the radius is restored to 0.
        /// </summary>
        private float ordinaryRadius;

        /// <summary>
        /// Subtracted from the carrier's rim distance, so the default of -1.5 adds 1.5 before
        /// scaling by fixedRadius.
        /// </summary>
        public float distanceCorrection = -1.5f;
        public Vector3 feverdashTaget;
        public Vector3 resultpos;

        private string _anim = "fever_dash";
        public FeverDash()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverDash; }
        }

        public override bool Initialize()
        {
            SetAnimationInventory(false);
            return true;
        }

        public override bool CanBehaviour()
        {
            // A character already holding the ball cannot start the dash.
            if (ball.IsOwner(character.charID)) return false;
            // Outside a running game the dash is only allowed in modes for which isNotMainMode is
            // true.
            if (!gameManager.isDuringGame && !GameModeHelper.isNotMainMode) return false;
            return true;
        }

        public void Update()
        {
            // Input transitions are decided only on the server; clients just play the state they
            // receive.
            if (!server) return;

            // A pickup transition takes priority over every input check below.
            if (skill.ProcessFBTransition(CharacterBehaviour.ID.Pickup)) return;

            // On a circle transition the character is stopped where it stands and the new target
            // position goes out at once, so clients do not keep moving it toward the old dash
            // target.
            if (CharacterMove.CircleInputTransition(character, gameManager, ball))
            {
                character.CharacterStop(character.transform.position);
                state.targetPosition = GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
                return;
            }

            if (TriangleInputTransition())
            {
                character.CharacterStop(character.transform.position);
                state.targetPosition = GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
                return;
            }

            if (RectangleInputTransition())
            {
                character.CharacterStop(character.transform.position);
                state.targetPosition = GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
                return;
            }

            // Uses the user's team, not this character's, to decide between asking for the ball
            // and trying a steal.
            if (crossInput)
            {
                if (Character.user.IsAttackTeam())
                {
                    // Sets the pass request in both the state and the character before movement
                    // starts.
                    state.giveMeTheBall = true;
                    character.giveMeTheBall_Pass = true;
                    character.fsm.GetComponent<CharacterMove>().StartMove();
                }
                else
                {
                    // On defence the cross button only tries a steal; if that transition fails,
                    // the dash continues.
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Steal)) return;
                }
            }
        }

        bool TriangleInputTransition()
        {
            if (!triangleInput) return false;

            // Both team branches try Boxout first and then Defstance, in the same order.
            if (character.IsAttackTeam())
            {
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Boxout)) return true;
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance)) return true;
            }
            else
            {
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Boxout)) return true;
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance)) return true;
            }

            return false;
        }

        bool RectangleInputTransition()
        {
            if (!rectangleInput) return false;

            // When this character can chip out, that result is returned as is and no other
            // rectangle transition is tried.
            if (character.skill.CanFBBehaviour(CharacterBehaviour.ID.Chipout))
                return skill.ProcessFBTransition(CharacterBehaviour.ID.Chipout);

            // Attackers try only an offence screen; defenders pick auto defstance when someone
            // holds the ball and chip out on a loose ball.
            if (character.IsAttackTeam())
            {
                if (skill.ProcessFBTransition(CharacterBehaviour.ID.OffenceScreen)) return true;
            }
            else
            {
                if (ball.owner != null)
                {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.AutoDefstance)) return true;
                }
                else
                {
                    if (skill.ProcessFBTransition(CharacterBehaviour.ID.Chipout)) return true;
                }
            }

            return false;
        }

        public override void OnAnimEvent(string evt)
        {
        }

        public override void OnAnimEnd(string animState)
        {
            // When the dash animation ends, control returns to normal movement.
            character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
        }

        public override void ProcessMultiBehaviour()
        {
            // StartFeverDash must run first, because it sets state.mecanim, whose animation length
            // sets how long fever input stays disabled.
            StartFeverDash();
            DisableFeverInputForSeconds(GetAnimLength(state.mecanim));
        }

        public override void ProcessSingleBehaviour()
        {
            StartFeverDash();
        }

        /// <summary>
        /// Scales the Y and Z root motion toward resultpos, capped at 1.3 per axis. Without a ball
        /// carrier to defend there is no target, and the root motion keeps its own length.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            // The team check uses the user's team from CharacterManager rather than this
            // character's.
            if (Singleton<CharacterManager>.Instance.UserIsAttackTeam() || ball.owner == null)
                return Vector3.one;
            Vec3 target = resultpos;
            var maxAbsScale = Vector3.one * 1.3f;
            return animationInventory.PenetrationScaleValue(target, maxAbsScale, AnimationInventory.ScaleOption.YZ, true);
        }

        public void StartFeverDash()
        {
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            // Set on every start, whichever side the user is on.
            character.m_feverdashblock = true;
            if (!Singleton<CharacterManager>.Instance.UserIsAttackTeam())
            {
                if (ball.owner != null)
                {
                    // Example: with the carrier 5 from the rim, distance is 5 - (-1.5) = 6.5, and
                    // resultpos lies 6.5 × 0.1 = 0.65 from the carrier toward the rim. Both
                    // positions pass through YZero first.
                    float rimDistance = Vector3.Distance(rim.position.YZero(), ball.owner.position.YZero());
                    float distance = rimDistance - distanceCorrection;
                    Vector3 unitVectorFromRim = (rim.position.YZero() - ball.owner.position.YZero()).normalized;
                    resultpos = ball.owner.position.YZero() + unitVectorFromRim * (distance * FeverDash.fixedRadius);

                    if (DebugUI.isOn) DebugUI.Sphere("feverdash", resultpos, 0.3f, Color.red);

                    // The dash faces resultpos; without a carrier, or when the user attacks, the
                    // yaw comes from the move input instead.
                    state.yaw = animationInventory.CalcYaw(resultpos);
                }
                else state.yaw = VectorEx.Yaw(moveInput);
            }
            else state.yaw = VectorEx.Yaw(moveInput);
            
            // Velocities are zeroed so that the motion comes from the animation's root motion.
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;

            // In single play the finished state is notified once. Otherwise a notify with null
            // animation names goes first, and the names, root scale and stop position are filled
            // in afterwards and sent with SendCharacterStateImmediately.
            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                // GetRootAnimScale reads resultpos, so it must come after the target computation
                // above.
                state.rootAnimScale = GetRootAnimScale();
                NotifyStateChanged(false);
            }
            else
            {
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);

                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                animationInventory.SetStateCategory();
                state.rootAnimScale = GetRootAnimScale();
                state.targetPosition = GetMoveStopPosition();
                character.CharacterStop(character.transform.position);
                character.SendCharacterStateImmediately(state);
            }
        }

        void OnDisable()
        {
            character.radius = ordinaryRadius;
            character.DisableMotionGhost();
        }

        void OnEnable()
        {
            ordinaryRadius = character.radius;
            // Shrinks the collision radius to 0.1 for the length of the dash.
            character.radius = fixedRadius;
            character.EnableMotionGhost(ID.None);
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory on first use, or clears and rebuilds it when reset is
            // requested; otherwise the existing one is kept.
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
                    for (int i = 0; i < _anim.Length; ++i)
                    {
                        animationInventory.AddItemToInventory(_anim, _anim, 0, 1);
                    }
                }
            }
        }
    }
}
