/*
 * Drives a player's crossover move: it picks a left or right crossover animation, writes the full
 * character state for it, and gives the ankle-break window to the AnkleBreaker behaviour.
 * ProcessSingleBehaviour and ProcessMultiBehaviour both lead into StartCrossover, which reads and
 * resets the animation inventory that Initialize builds. The server starts the ankle-break window
 * in StartCrossover, and clients start it in StartAction. OnAnimEnd returns the character to
 * Dribble or CharacterMove depending on who owns the ball. On the server,
 * character.m_fEndCrossOverTime is cleared in CanBehaviour and set to the local game time when the
 * animation ends.
 */
namespace FB
{
    using System;
    using LuaInterface;
    using UnityEngine;

    public class Crossover : CharacterBehaviour
    {
        public const float MAX_DELAY = 0.1f;

        /// <summary>
        /// Each virtual step has a Hook/Fix pair of Lua functions. When the Hook is set, it is
        /// called with this (and any arguments) and replaces the C# body; where the method returns
        /// a value, the Hook's first return value is the result. When only the Fix is set, it runs
        /// first and the C# body follows.
        /// </summary>
        private static LuaFunction m_Hook_Initialize;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_OnEnable;
        private static LuaFunction m_Fix_OnEnable;
        private static LuaFunction m_Hook_OnAnimEvent;
        private static LuaFunction m_Fix_OnAnimEvent;
        private static LuaFunction m_Hook_StartAction;
        private static LuaFunction m_Fix_StartAction;
        private static LuaFunction m_Hook_GetTime;
        private static LuaFunction m_Fix_GetTime;
        private static LuaFunction m_Hook_OnCharacterCollision;
        private static LuaFunction m_Fix_OnCharacterCollision;
        private static LuaFunction m_Hook_StartCrossover;
        private static LuaFunction m_Fix_StartCrossover;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;

        public Crossover()
        {
        }

        /// <summary>
        /// Allows every crossover. On the server it also sets the character's crossover end time to
        /// zero, and OnAnimEnd later sets it to the moment the animation finished.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(new object[] { this });
            }
            if (base.server)
            {
                base.character.m_fEndCrossOverTime = 0f;
            }
            return true;
        }

        private void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(new object[] { this });
            }
            // Undoes the OriginEnableMotionGhost call made in OnEnable.
            base.character.OriginDisableMotionGhost();
        }

        private void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(new object[] { this });
            }
            base.character.OriginEnableMotionGhost();
        }

        public override void OnAnimEvent(string evt)
        {
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(new object[] { this, evt });
                return;
            }
            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(new object[] { this, evt });
            }
            // At the ankle-break cutoff event, the crossover window is expressed relative to that
            // moment. With crossOverEnabled at 0.6, crossOverDisabled at 0.9 and
            // ankleBreakDisabled at 0.4, the offsets are 0.2 and 0.5. They are passed to
            // BreakAnkles with false, where the call in StartCrossover passes true.
            if (evt == "ankleBreakDisabled")
            {
                CharacterAnimation animation = CharacterAnimation.Find(base.table.bodyShape, base.state.charanim);
                // The looked-up animation is only checked for null; the offsets come from
                // CurrAnimEventTime.
                if (null != animation)
                {
                    float enabledOffset = base.CurrAnimEventTime("crossOverEnabled") - base.CurrAnimEventTime("ankleBreakDisabled");
                    float disabledOffset = base.CurrAnimEventTime("crossOverDisabled") - base.CurrAnimEventTime("ankleBreakDisabled");
                    base.skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(enabledOffset, disabledOffset, false);
                }
            }
        }

        public override float GetTime()
        {
            if (m_Hook_GetTime != null)
            {
                return Convert.ToSingle(m_Hook_GetTime.Call(new object[] { this })[0]);
            }
            if (m_Fix_GetTime != null)
            {
                m_Fix_GetTime.Call(new object[] { this });
            }
            // Without a Hook this is the local game clock, so the elapsed-time term in
            // StartCrossover comes out as zero.
            return GameTime.local;
        }

        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            // The inventory is built before base.Initialize, so it exists once initialization
            // completes.
            this.SetAnimationInventory(false);
            return base.Initialize();
        }

        public override void OnAnimEnd(string animState)
        {
            // No Hook/Fix pair guards this method. When a non-looping animation ends, any running
            // ankle-break window is stopped; the null check covers a skill that has no
            // AnkleBreaker.
            if (!base.character.animator.loop && (base.character.skill.GetFBBehaviour<AnkleBreaker>() != null))
            {
                base.character.skill.GetFBBehaviour<AnkleBreaker>().StopBreakingAnkles();
            }
            if (!base.server)
            {
                // On a client, the ball holder returns to Dribble only after the crossover_right
                // or crossover_left clip; after any other clip no transition is made here.
                if (base.ball.IsOwner(base.charID))
                {
                    if ((base.state.charanim == "crossover_right") || (base.state.charanim == "crossover_left"))
                    {
                        base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                    }
                }
                else
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
            else if (base.server)
            {
                // The server records the end time and always transitions: to Dribble for the ball
                // holder, to CharacterMove otherwise.
                base.character.m_fEndCrossOverTime = GameTime.local;
                if (base.ball.IsOwner(base.charID))
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                }
                else
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
        }

        public override void OnCharacterCollision(Character other)
        {
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(new object[] { this, other });
                return;
            }
            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(new object[] { this, other });
            }
            // In single play and on the server only, bumping into an opposing character who is in
            // Defstance stuns that character in the default mode.
            if ((GameModeHelper.singlePlay && base.server) && (other.team != base.character.team) && (other.state.behaviour == CharacterBehaviour.ID.Defstance))
            {
                base.skill.GetFBBehaviour<Stun>().StartStun(other, true, Stun.Mode.Defalut, false);
            }
        }

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
            }
            this.StartCrossover();
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });
            }
            this.StartCrossover();
        }

        public void StartCrossover()
        {
            if (m_Hook_StartCrossover != null)
            {
                m_Hook_StartCrossover.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartCrossover != null)
            {
                m_Fix_StartCrossover.Call(new object[] { this });
            }
            // Picks the left or right variant of the crossover category from the Drivein
            // behaviour's bLeftDribble flag; the inventory was set up with StyleType.LeftAndRight
            // for this.
            base.animationInventory.SetCategory(this.charBehavID.ToString(), base.skill.GetFBBehaviour<Drivein>().bLeftDribble);
            if (!GameModeHelper.singlePlay)
            {
                CharacterAnimation animation = CharacterAnimation.Find(base.character.table.bodyShape, base.animationInventory.name);
                if ((animation != null) && (animation.clip != null))
                {
                    // Locks input for the rest of the clip: clip length minus the time that has
                    // passed since GetTime. Without a Hook, GetTime equals GameTime.local, so a
                    // 1.2 s clip locks input for the full 1.2 s.
                    base.DisableInputForSeconds(animation.clip.length - (GameTime.local - this.GetTime()));
                }
            }
            base.state.behaviour = this.charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = this.GetTime();
            base.state.position = VectorEx.YZero(this.position);
            // The character stays at its current ground position, faces the rim, and has zero
            // velocity.
            base.state.yaw = VectorEx.Yaw(base.rim.position - this.position);
            base.state.velocity = Vector3.zero;
            base.state.targetVelocity = Vector3.zero;
            base.state.rootAnimScale = null;
            base.state.lookTarget = 0;
            // Fever style and animation names are copied from the inventory here because the
            // inventory is reset at the end of this method.
            base.state.feverStyle = base.animationInventory.feverStyle;
            base.state.mecanim = base.animationInventory.name;
            base.state.charanim = base.animationInventory.name;
            base.state.targetPosition = this.GetMoveStopPosition();
            if (GameModeHelper.singlePlay)
            {
                if (GameModeHelper.isTraining){
                    // During training skill play, a crossover that carries a fever style is
                    // reported as a success together with the clip length.
                    if(Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay
                       &&  base.state.feverStyle > 0){
                        float clipTime = base.GetAnimLength(base.state.charanim);
                        Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, clipTime);
                    }
                }
            }
            else
            {
                base.animationInventory.SetStateCategory();
            }
            base.NotifyStateChanged(false);
            // On the server, the ankle-break window uses the clip's own ankleBreakEnabled and
            // ankleBreakDisabled event times. Clients start the same window from StartAction.
            if (base.server)
            {
                base.skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), true);
            }
            // Reset runs only after every state field that reads the inventory has been filled.
            base.animationInventory.Reset();
        }

        public override void StartAction()
        {
            if (m_Hook_StartAction != null)
            {
                m_Hook_StartAction.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartAction != null)
            {
                m_Fix_StartAction.Call(new object[] { this });
            }
            // This is the client-side match for the server's BreakAnkles call in StartCrossover,
            // using the animation in the current state.
            if (!base.server)
            {
                base.skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(base.AnimEventTime(base.state.charanim, "ankleBreakEnabled"), base.AnimEventTime(base.state.charanim, "ankleBreakDisabled"), true);
            }
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is rebuilt only when none exists yet or a reset is requested; an
            // existing inventory is reset and reused rather than replaced.
            if ((base.animationInventory == null) || reset)
            {
                if (base.animationInventory == null)
                {
                    base.animationInventory = new AnimationInventory();
                }
                else
                {
                    base.animationInventory.Reset();
                }
                base.animationInventory.Initialize(base.character, this.charBehavID, AnimationInventory.StyleType.LeftAndRight, new string[] { this.charBehavID.ToString() });
                // The single item is named after the lower-cased behaviour ID ("crossover").
                // Characters at level 5 or above get 2 as the last argument; lower levels get 1.
                if (base.level < 5)
                {
                    base.animationInventory.AddItemToInventory(this.charBehavID.ToString(), this.charBehavID.ToString().ToLower(), 0, 1);
                }
                else
                {
                    base.animationInventory.AddItemToInventory(this.charBehavID.ToString(), this.charBehavID.ToString().ToLower(), 0, 2);
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Crossover;
            }
        }
    }
}
