/*
 * A ball-owner roll-turn move that picks a left or right clip from the move input, sets the
 * character state and, at the clip's "ankleBreaker" event, knocks down the marking players inside
 * a circular sector aimed at the rim. Initialize caches the sector size and both clips' event
 * times, and StartBackRollTurn prepares the sector indicator. OnAnimEvent then plays the effect,
 * shows the sector and applies the falldowns. When the clip ends, the server alone moves the
 * character on to Dribble if it still owns the ball, or to CharacterMove otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    public class BackRollTurn : CharacterBehaviour
    {
        const string EVENT_NAME = "ankleBreaker";
        bool isLeft = true;

        /// <summary>
        /// Marking characters caught in the sector by the latest ankle-break event; cleared again
        /// when the animation ends.
        /// </summary>
        List<Character> dependers;

        CircularSectorMeshRenderer circularSectorMeshRenderer;
        MeshRenderer meshRenderer;

        CharacterAnimation characterAnimationLeft;
        CharacterAnimation characterAnimationRight;

        float leftEventTime;
        float rightEventTime;

        float angle;
        float radius;

        public BackRollTurn()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.BackRollTurn;
            }
        }

        public override bool Initialize()
        {
            angle = stat.global.anklebreakAngle;
            // The sector reaches 1.2 times the configured ankle-break radius, e.g. 2.5 becomes
            // 3.0.
            radius = stat.global.anklebreakRadius * 1.2f;
            characterAnimationLeft = CharacterAnimation.Find(character.table.bodyShape, "backrollturn_left");
            if (characterAnimationLeft != null)
            {
                // Time of the ankle-break event within the left clip; the right clip's time is
                // read the same way below.
                leftEventTime = characterAnimationLeft.FindEvent(EVENT_NAME).time;
            }
            characterAnimationRight = CharacterAnimation.Find(character.table.bodyShape, "backrollturn_right");
            if (characterAnimationRight != null)
            {
                rightEventTime = characterAnimationRight.FindEvent(EVENT_NAME).time;
            }
            return base.Initialize();
        }

        public override void OnAnimEvent(string evt)
        {
            if (evt == "fx_ghost_on")
            {
                character.EnableMotionGhost(CharacterBehaviour.ID.None);
            }

            if (evt == "fx_ghost_off")
            {
                character.DisableMotionGhost();
            }

            if (evt == EVENT_NAME)
            {
                character.effect.Play("fx_backrollturn");
                // The first time, the sector renderer is taken from the effect item just played;
                // later events reuse it and re-show the mesh that StartBackRollTurn hid.
                if (circularSectorMeshRenderer == null)
                {
                    Vector3 dir = rim.position.YZero() - position.YZero();
                    float yaw = dir.Yaw();
                    circularSectorMeshRenderer = character.effect.currentItem.GetComponent<CircularSectorMeshRenderer>();
                    meshRenderer = circularSectorMeshRenderer.GetComponent<MeshRenderer>();
                    circularSectorMeshRenderer.degree = angle;
                    circularSectorMeshRenderer.radius = radius;
                    // Start offset comes from the rim yaw less half the sector width, e.g. yaw 30
                    // and angle 60 give 90 - 30 - 30 = 30.
                    circularSectorMeshRenderer.beginOffsetDegree = 90f - yaw - angle / 2f;
                }
                else if (meshRenderer != null && meshRenderer.enabled == false)
                {
                    meshRenderer.enabled = true;
                }

                // Collects characters marking within the sector, from this character's ground
                // position toward the rim, using the cached angle and radius.
                dependers = stat.GetMarkingCharacters(character.position.YZero(), rim.position, angle, radius);

                for (int i = 0; i < dependers.Count; ++i)
                {
                    Character depender = dependers[i];
                    // Characters already falling down are skipped so their falldown is not started
                    // again.
                    if (depender.state.behaviour != CharacterBehaviour.ID.Falldown)
                        depender.skill.GetFBBehaviour<Falldown>().StartFalldown(character.position,"ankle_break");
                }
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            dependers = null;
            // Only the server chooses the follow-up behaviour.
            if (server)
            {
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                }
                else
                {
                    skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
        }

        void StartBackRollTurn()
        {
            Vector3 dir = rim.position.YZero() - position.YZero();
            float yaw = dir.Yaw();
            // Signed angle about the up axis from the rim direction to the move input; -90 picks
            // the left clip, while 0, 180 or exactly -45 pick the right one.
            float angle = VectorEx.SignedAngle(dir, moveInput, Vector3.up);
            if (angle > -135 && angle < -45)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            // Predicted end point: the chosen clip's root position at its full length, placed in
            // world space from the current ground position and yaw.
            Vector3 startPos = GetWorldPosWithScale(position.YZero(), isLeft ? characterAnimationLeft.GetRootPosition(characterAnimationLeft.clip.length) : characterAnimationRight.GetRootPosition(characterAnimationRight.clip.length), yaw, Vector3.one);
            Vector3 newDir = rim.position.YZero() - startPos;
            float newYaw = newDir.Yaw();
            // The indicator is reactivated but its mesh stays hidden until the ankle-break event,
            // and it is aimed from the predicted end point rather than the current one.
            if (circularSectorMeshRenderer != null)
            {
                circularSectorMeshRenderer.gameObject.SetActive(true);
                if (meshRenderer != null)
                {
                    meshRenderer.enabled = false;
                }
                circularSectorMeshRenderer.beginOffsetDegree = 90f - newYaw - this.angle / 2f;
            }
            string animName = isLeft ? "backrollturn_left" : "backrollturn_right";
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.yaw = yaw;
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;

            // Single play notifies the full state once; otherwise the state is first notified with
            // no animation names, then filled in and sent at once with
            // SendCharacterStateImmediately.
            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animName;
                state.charanim = animName;
                state.targetPosition = GetMoveStopPosition();
                NotifyStateChanged(false);

            }
            else
            {
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);

                state.mecanim = animName;
                state.charanim = animName;
                state.targetPosition = GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
            }
        }

        /// <summary>
        /// Only the current ball owner can start this move.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (ball.IsOwner(character.charID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Single and multi play share the same start routine.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
            StartBackRollTurn();
        }

        public override void ProcessMultiBehaviour()
        {
            StartBackRollTurn();
        }
    }
}
