/*
 * Runs the back crossover move. It starts the crossover_back animation facing the rim, and once
 * the clip has passed its collision_start event, the server turns a collision from behind into a
 * Keep transition. ProcessSingleBehaviour and ProcessMultiBehaviour both call StartCrossoverBack,
 * which fills the character state from the inventory built in Initialize. The passedStartEvent
 * flag is the only per-instance state. It is cleared when the move starts and when the component
 * is disabled, set by the animation event, and read by OnCharacterCollision. When the clip ends,
 * the server moves the character to Dribble or CharacterMove depending on who owns the ball.
 */
namespace FB
{
    using System;
    using LuaInterface;
    using UnityEngine;

    public class CrossoverBack : CharacterBehaviour
    {
        /// <summary>
        /// Makes collision handling ignore contacts that happen before the clip reaches its
        /// collision_start event.
        /// </summary>
        private bool passedStartEvent;

        /// <summary>
        /// When a Hook is set, it replaces the C# body, and its first return value is used where
        /// the method returns one. When only a Fix is set, it runs first and the C# body follows.
        /// </summary>
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_Initialize;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_OnCharacterCollision;
        private static LuaFunction m_Fix_OnCharacterCollision;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_StartCrossoverBack;
        private static LuaFunction m_Fix_StartCrossoverBack;
        private static LuaFunction m_Hook_OnAnimEvent;
        private static LuaFunction m_Fix_OnAnimEvent;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;

        public CrossoverBack()
        {
        }

        /// <summary>
        /// Allows the move every time unless a Hook returns false.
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
            // Cleared so that a later activation does not inherit a passed event from an
            // interrupted clip.
            this.passedStartEvent = false;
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
            if (evt == "collision_start")
            {
                this.passedStartEvent = true;
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(new object[] { this, animEnd });
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(new object[] { this, animEnd });
            }
            // Only the server chooses the follow-up behaviour; on clients nothing happens when the
            // clip ends.
            if (base.server)
            {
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
            // The angle is measured between the vector Stage.ToRim gives for this character's
            // position and the vector to the other character. Only angles strictly greater than 90
            // degrees switch to Keep: a character exactly opposite (180) triggers it, and one
            // straight to the side (90) does not.
            if (this.passedStartEvent && base.server)
            {
                Vector3 from = Singleton<Stage>.Instance.ToRim(base.character.position);
                Vector3 to = other.position - base.character.position;
                float angle = Vector3.Angle(from, to);
                if (angle > 90f)
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false);
                }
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
            this.StartCrossoverBack();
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
            this.StartCrossoverBack();
        }

        public void StartCrossoverBack()
        {
            if (m_Hook_StartCrossoverBack != null)
            {
                m_Hook_StartCrossoverBack.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartCrossoverBack != null)
            {
                m_Fix_StartCrossoverBack.Call(new object[] { this });
            }
            // Cleared before the state is written, so this run waits for its own collision_start
            // event.
            this.passedStartEvent = false;
            base.state.behaviour = this.charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = GameTime.local;
            base.state.position = VectorEx.YZero(this.position);
            base.state.yaw = VectorEx.Yaw(base.rim.position - this.position);
            base.state.targetVelocity = Vector3.zero;
            base.state.velocity = Vector3.zero;
            base.state.mecanim = base.animationInventory.name;
            base.state.charanim = base.animationInventory.name;
            base.state.rootAnimScale = null;
            base.state.forceAnimPlay = false;
            base.state.lookTarget = 0;
            // Unlike Crossover, this move sets feverStyle to 0 and turns collision on explicitly.
            base.state.collision = true;
            base.state.feverStyle = 0;
            base.state.targetPosition = this.GetMoveStopPosition();
            // In multiplayer the character is stopped at its current transform position before the
            // state change is notified.
            if (!GameModeHelper.singlePlay)
            {
                base.character.CharacterStop(base.character.transform.position);
                base.animationInventory.SetStateCategory();
            }
            base.NotifyStateChanged(false);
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
            this.SetAnimationInventory(false);
            // The single category is selected by the behaviour ID string once, at initialization,
            // because this move has no left and right variants.
            base.animationInventory.SetCategory(this.charBehavID.ToString());
            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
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
                // Uses the default style with no categories. The only item is crossover_back, with
                // 2 as the last argument at level 5 or above and 1 below.
                base.animationInventory.Initialize(base.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                if (base.level < 5)
                {
                    base.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "crossover_back", 0, 1);
                }
                else
                {
                    base.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "crossover_back", 0, 2);
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.CrossoverBack;
            }
        }
    }
}
