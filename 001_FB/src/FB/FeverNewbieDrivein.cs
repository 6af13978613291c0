/*
 * Runs a fever-mode drive-in that makes nearby defenders startle, break their ankles or freeze
 * during windows marked by animation events. The server starts it for the ball owner. It chooses a
 * left or right animation from the side of the rim relative to the stored yaw and turns the
 * character to face the rim. In single play it notifies locally; otherwise it notifies with the
 * animation names cleared, then sends the full state. Clients arm the same AnkleBreaker windows in
 * StartAction. When the animation ends, control goes back to dribbling.
 */
using UnityEngine;

namespace FB
{
    public class FeverNewbieDrivein : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FeverNewbieDrivein;
            }
        }

        /// <summary>
        /// Each name is both the category and the animation added to the inventory.
        /// StartFeverNewbieDrivein selects one of them by side.
        /// </summary>
        string[] _anim = new string[] { "drivein_newbie_left", "drivein_newbie_right" };

        public override bool CanBehaviour()
        {
            // Only the server may start this, and only for the ball owner outside a ball clear.
            if (server == false)
            {
                return false;
            }
            if (ball.IsOwner(character.charID) == false)
            {
                return false;
            }

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            SetAnimationInventory();

            return true;
        }

        public override void OnAnimEnd(string animState)
        {
            // Ankle breaking is stopped only when the animator is not looping and an AnkleBreaker
            // exists. The return to Dribble happens in every case.
            if (character.animator.loop == false && character.skill.GetFBBehaviour<AnkleBreaker>() != null)
            {
                character.skill.GetFBBehaviour<AnkleBreaker>().StopBreakingAnkles();
            }

            character.skill.ProcessFBTransition(ID.Dribble, false);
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
                for (int run = 0; run < _anim.Length; run++)
                {
                    animationInventory.AddItemToInventory(_anim[run], _anim[run], 0, 1);
                }
            }
        }

        public override void ProcessMultiBehaviour()
        {
            StartFeverNewbieDrivein();
        }

        public override void ProcessSingleBehaviour()
        {
            StartFeverNewbieDrivein();
        }

        public override void OnAnimEvent(string evt)
        {
            // The startled event is the only one handled; any other event does nothing.
            if (evt == "startled")
            {
                skill.GetFBBehaviour<AnkleBreaker>().Startle();
            }
        }

        public override void StartAction()
        {
            // Clients set the windows here from the received animation name; the server already
            // set them in StartFeverNewbieDrivein.
            if (server == false)
            {
                // Each window runs between two named animation events of state.charanim, so the
                // animation name must be set before these calls.
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
                skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"));
            }
        }

        private void StartFeverNewbieDrivein()
        {
            Vector3 positioning = rim.position - position;
            // A negative signed angle from the current facing to the rim picks the left animation;
            // zero or positive picks the right.
            float angleCheck = VectorEx.SignedAngle(positioning.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool leftRight = angleCheck < 0;

            if (leftRight == true)
            {
                animationInventory.SetCategory("drivein_newbie_left");
            }
            else
            {
                animationInventory.SetCategory("drivein_newbie_right");
            }

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = VectorEx.YZero(position);
            // The character then faces the rim directly, whichever side was chosen.
            state.yaw = VectorEx.Yaw(rim.position - position);
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;

            if (GameModeHelper.singlePlay == true)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                // In single play the names are set first, so the local notification and
                // AnimEventTime both see them.
                NotifyStateChanged(false);
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
                skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"));
            }
            else
            {
                // The names are cleared for the notification, then restored so that the input
                // lock, the ankle windows and the immediate send all use them.
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                DisableInputForSeconds(GetAnimLength(state.mecanim));
                state.targetPosition = GetMoveStopPosition();
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
                skill.GetFBBehaviour<AnkleBreaker>().Freeze(AnimEventTime(state.charanim, "freezeEnabled"), AnimEventTime(state.charanim, "freezeDisabled"));
                character.SendCharacterStateImmediately(state);
            }
        }
    }
}
