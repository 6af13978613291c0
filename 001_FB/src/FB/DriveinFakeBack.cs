/*
 * Drives the drive-in fake back, a dribble follow-up that opens an ankle-break window for the ball
 * handler. Each public entry point and the private starter first check a static hook/fix pair. An
 * assigned hook replaces the C# body and returns, passing back its first return value where a
 * result is expected. An assigned fix runs first, and the C# body still follows.
 * StartDriveinFakeBack picks the clip on the side of Drivein's current dribble, writes the
 * post-state and opens the window. StartAction opens the same window on non-server copies from the
 * received state, and OnAnimEnd closes it and moves the character on.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
    public class DriveinFakeBack : CharacterBehaviour
    {
        public override ID charBehavID { get { return ID.DriveinFakeBack; } }


        /// <summary>
        /// These fields are static, so one pair is shared by every instance of this behaviour.
        /// </summary>
        static LuaFunction m_Fix_Initialize = null;
        static LuaFunction m_Hook_Initialize = null;

        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            SetAnimationInventory();
            // This must run after SetAnimationInventory, because it needs the inventory to exist.
            animationInventory.SetCategory(charBehavID.ToString());
            return base.Initialize();
        }

        /// <summary>
        /// Below level 5 the clip is registered with 1 as the last argument, and from level 5 up
        /// with 2. For example, level 4 gives 1 and level 5 gives 2.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                //Create new anim inventory
                if (animationInventory == null)
                {
                    animationInventory = new AnimationInventory();
                }
                else
                {
                    animationInventory.Reset();
                }

                //Initialize

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight);
                //Set up anim inventory

                if (level < 5)
                {
                    animationInventory.AddItemToInventory(charBehavID.ToString(), charBehavID.ToString().ToLower(), 0, 1);
                }
                else
                {
                    animationInventory.AddItemToInventory(charBehavID.ToString(), charBehavID.ToString().ToLower(), 0, 2);
                }
            }
        }

        static LuaFunction m_Hook_StartAction = null;
        static LuaFunction m_Fix_StartAction = null;

        public override void StartAction()
        {
            if (m_Hook_StartAction != null)
            {
                m_Hook_StartAction.Call(this);
                return;
            }

            if (m_Fix_StartAction != null)
            {
                m_Fix_StartAction.Call(this);
            }

            if (!server)
            {
                // charanim comes from the received state. Without it no anim event times can be
                // read, so an error is logged and no window opens.
                if (!string.IsNullOrEmpty(state.charanim))
                {
                    skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
                }
                else
                {
                    TypeDebug.err(TypeDebug.LogType.Skill, new[] { "<AnkleBreaker> : " + "[Faild to load character animation of remote character state packet. current behaviour is " + state.behaviour.ToString() + "]" });
                }
            }
        }

        static LuaFunction m_Hook_OnCharacterCollision = null;
        static LuaFunction m_Fix_OnCharacterCollision = null;

        public override void OnCharacterCollision(Character other)
        {
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }

            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(this, other);
            }

            // Only the single-play server stuns here, and only an opponent currently in Defstance.
            // Teammates and opponents in other behaviours are left alone.
            if (GameModeHelper.singlePlay && server
                && other.team != character.team
                && other.state.behaviour == ID.Defstance)
            {
                skill.GetFBBehaviour<Stun>().StartStun(other, true, Stun.Mode.Defalut);
            }
        }

        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour = null;

        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }

            if (m_Fix_CanBehaviour != null)
            {
                // The fix's return value is ignored; only an assigned hook can decide the outcome.
                m_Fix_CanBehaviour.Call(this);
            }

            // Possession is enforced only in single play. In other modes this always allows the
            // move.
            if (GameModeHelper.singlePlay)
            {
                if (character != ball.owner)
                {
                    return false;
                }
            }

            return true;
        }

        static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaFunction m_Fix_ProcessSingleBehaviour = null;

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }

            StartDriveinFakeBack();
        }

        static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaFunction m_Fix_ProcessMultiBehaviour = null;

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }

            StartDriveinFakeBack();
        }


        static LuaFunction m_Hook_StartDriveinFakeBack = null;
        static LuaFunction m_Fix_StartDriveinFakeBack = null;

        void StartDriveinFakeBack()
        {
            if (m_Hook_StartDriveinFakeBack != null)
            {
                m_Hook_StartDriveinFakeBack.Call(this);
                return;
            }

            if (m_Fix_StartDriveinFakeBack != null)
            {
                m_Fix_StartDriveinFakeBack.Call(this);
            }
            // The side follows the Drivein behaviour's bLeftDribble, so the clip matches the hand
            // that was dribbling.
            animationInventory.SetCategory(charBehavID.ToString(), skill.GetFBBehaviour<Drivein>().bLeftDribble);

            //Set post-state
            state.behaviour = ID.DriveinFakeBack;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            // Yaw comes straight from the direction to the rim, not from the inventory.
            state.yaw = (rim.position - position).Yaw();
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;

            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();

            // Single play opens the ankle-break window here. In multiplayer only the server does
            // so here, and non-server copies open theirs in StartAction from the received state.
            if (GameModeHelper.singlePlay)
            {
                skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
            }
            else
            {
                character.CharacterStop(character.transform.position);

                if (server == true)
                {
                    skill.GetFBBehaviour<AnkleBreaker>().BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"));
                }
                animationInventory.SetStateCategory();
            }
            NotifyStateChanged(false);
        }


        static LuaFunction m_Hook_OnAnimEnd = null;
        static LuaFunction m_Fix_OnAnimEnd = null;

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }

            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }

            // Ankle breaking stops only when a non-looping animation ends. The null check covers a
            // skill set that has no AnkleBreaker.
            if (character.animator.loop == false)
            {
                if (character.skill.GetFBBehaviour<AnkleBreaker>() != null)
                {
                    character.skill.GetFBBehaviour<AnkleBreaker>().StopBreakingAnkles();
                }
            }

            // Only the server picks the next behaviour. It returns to Dribble if the character
            // still owns the ball, otherwise it goes to CharacterMove.
            if (server)
            {
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
                else
                {
                    skill.ProcessFBTransition(ID.CharacterMove);
                }
            }
        }
    }
}
