/*
 * A fever run-up toward the rim during which a later shoot press turns into FeverBulldozerDunk.
 * The server starts the "ready" clip with collision enabled. Opponents the runner touches are
 * knocked down, or knocked out of the air if they are blocking. Two flags control the dunk window:
 * a press counts only if it comes after the "start_dunk" event, and a press before that event
 * blocks the dunk for the rest of the run. The flags are cleared on enable, on disable and at each
 * start.
 */
using UnityEngine;

namespace FB
{
    public class FeverBulldozerMoving : CharacterBehaviour
    {
        private string _anim = "fever_Bulldozer_ready";
        /// <summary>
        /// Set by the "start_dunk" event; while it is true, a shoot press switches to the dunk.
        /// </summary>
        private bool isEnableDunk;
        /// <summary>
        /// Records that a shoot press has happened during this run.
        /// </summary>
        private bool isShootInputChanged;
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FeverBulldozerMoving;
            }
        }

        private void OnEnable()
        {
            isEnableDunk = false;
            isShootInputChanged = false;
        }

        private void OnDisable()
        {
            isEnableDunk = false;
            isShootInputChanged = false;
        }

        public override bool Initialize()
        {
            SetAnimationInventory();
            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The reset flag is not checked, so every call rebuilds the inventory.
            if (animationInventory == null)
            {
                animationInventory = new AnimationInventory();
            }
            else
            {
                animationInventory.Reset();
            }
            animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[0]);
            animationInventory.AddItemToInventory(_anim, _anim, 0u, 1u);
        }

        public override bool CanBehaviour()
        {
            // This refuses to restart while the run is already in progress.
            if (state.behaviour == charBehavID)
            {
                return false;
            }
            if (!ball.IsOwner(character.charID))
            {
                return false;
            }
            return IsWithinCorrectArea();
        }

        public override void OnCircleInputChanged(bool _shootInput)
        {
            if (!_shootInput)
            {
                return;
            }
            // The press is recorded even when the dunk is not yet allowed. That stops a later
            // "start_dunk" event from opening the window: a press at 0.3 s before an event at 0.5
            // s means no dunk, while a press after the event dunks at once.
            isShootInputChanged = true;
            if (character.server && isEnableDunk)
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverBulldozerDunk, false);
            }
        }

        public override void OnActionFail(CharacterState characterState)
        {
            DisableInputForSeconds(0.1f);
            End();
        }

        public override void OnAnimEnd(string animState)
        {
            End();
        }

        private void End()
        {
            // The dunk window closes before the transition, so a late press cannot fire.
            isEnableDunk = false;
            if (ball.IsOwner(character.charID))
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
            }
            else
            {
                character.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            }
        }

        public override void OnAnimEvent(string evt)
        {
            // The window opens only if no press came before the event.
            if (evt == "start_dunk" && !isShootInputChanged)
            {
                isEnableDunk = true;
            }
        }

        private bool IsCollisionTarget(Character target)
        {
            // Teammates are never targets, and neither are opponents already stealing or falling.
            if (target.team == character.team)
            {
                return false;
            }
            if (target.state.behaviour == CharacterBehaviour.ID.StealAndCatch || target.state.behaviour == CharacterBehaviour.ID.Falldown || target.state.behaviour == CharacterBehaviour.ID.FalldownAir)
            {
                return false;
            }
            Vector3 toRim = VectorEx.YZero(rim.position) - VectorEx.YZero(character.position);
            Vector3 toTarget = VectorEx.YZero(target.position) - VectorEx.YZero(character.position);
            float angle = Vector3.Angle(toRim, toTarget);
            if (angle < 220f)
            {
                return true;
            }
            return false;
        }

        private void OnCollisionAction(Character other)
        {
            // A target that is blocking is knocked out of the air. Any other target falls away
            // from this character's position. Each fall happens only if the target's skill allows
            // that behaviour.
            if (CharacterBehaviourEx.IsAction(other.state.behaviour, CharacterState.ActionType.Block))
            {
                if (other.skill.CanFBBehaviour(CharacterBehaviour.ID.FalldownAir))
                {
                    other.skill.GetFBBehaviour<FalldownAir>().StartFalldownAir();
                }
            }
            else if (other.skill.CanFBBehaviour(CharacterBehaviour.ID.Falldown))
            {
                other.skill.GetFBBehaviour<Falldown>().StartFalldown(position);
            }
        }

        public override void OnCharacterCollision(Character other)
        {
            // Only collisions where the other character is server-owned are acted on.
            if (other.server && IsCollisionTarget(other))
            {
                OnCollisionAction(other);
            }
        }

        public override bool CheckColliderState(Character _collider)
        {
            // Characters already falling are excluded from collision, so nobody is knocked down
            // twice.
            if (_collider.state.behaviour == CharacterBehaviour.ID.Falldown || _collider.state.behaviour == CharacterBehaviour.ID.FalldownAir)
            {
                return false;
            }
            return true;
        }

        private Vector3 GetDestPosition(Vector3 from, float distance)
        {
            // This returns the grounded point that lies `distance` from `from`, in the direction
            // of the character. With the rim at (0,3,0), the character at (4,0,0) and distance
            // 1.5, the result is (1.5,0,0).
            Vector3 direction = VectorEx.YZero(character.position) - VectorEx.YZero(from);
            direction.Normalize();
            return VectorEx.YZero(from) + direction * distance;
        }

        public override Vec3 GetRootAnimScale()
        {
            // Other peers scale toward the published target position. The server scales toward a
            // point 1.5 units short of the rim on the character's side.
            if (!server)
            {
                return (Vec3)animationInventory.CalcScaleValueWithOutEvent((Vector3)state.targetPosition, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);
            }
            Vector3 dest_position = GetDestPosition(rim.position, 1.5f);
            return (Vec3)animationInventory.CalcScaleValueWithOutEvent(dest_position, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);
        }

        private void StartMoving()
        {
            isEnableDunk = false;
            isShootInputChanged = false;
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.yaw = VectorEx.Yaw(rim.position - position);
            state.position = (Vec3)position;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.rootAnimScale = GetRootAnimScale();
            // Collision is switched on so OnCharacterCollision can knock down opponents during the
            // run.
            state.collision = true;
            state.lookTarget = 0u;
            state.feverStyle = 0u;
            state.success = true;
            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged(true);
            }
            else
            {
                // The clip names are cleared for the notification and restored for the immediate
                // send, the same as in FeverBulldozerDunk.
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);
                state.charanim = animationInventory.name;
                state.mecanim = animationInventory.name;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
            }
            // Input is disabled only for the user's own character, for the length of the run clip.
            if (character.charType == CharacterType.USER_ORIGINAL)
            {
                character.input.DisableForSeconds(GetAnimLength(state.mecanim), false, true, false, false, false, false);
            }
        }

        public override void ProcessSingleBehaviour()
        {
            if (server)
            {
                StartMoving();
            }
        }

        public override void ProcessMultiBehaviour()
        {
            if (server)
            {
                StartMoving();
            }
        }
    }
}
