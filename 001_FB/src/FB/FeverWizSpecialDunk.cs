/*
 * Runs a fever dunk for the ball owner. The left or right animation is picked from the signed
 * angle between the direction to the rim and the current yaw, and a fade-away is flagged when that
 * angle is beyond 135 degrees either way. ProcessMultiBehaviour prepares and sends the local
 * state, while ProcessSingleBehaviour rolls success from the shoot percent, finds a dunk ball
 * animation and sends the shoot request. Either process method sets m_fadeAway, and OnAnimEvent
 * reads it on the server at collisionStart to stop or cancel the shot and switch to
 * FeverFailedFadeaway. OnAnimEnd moves to CharacterMove unless the ceremony handler takes over,
 * and each override first consults its static Lua hook and fix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using LuaInterface;


namespace FB
{
    public class FeverWizSpecialDunk : CharacterBehaviour
    {
        string[] _anim = new string[] { "wizSpecial_left", "wizSpecial_right" };
        public List<Character> dependers; // Referred for idle animation.
        /// <summary>
        /// Cleared at the start of each process method; only ProcessSingleBehaviour sets it, and
        /// only when the roll succeeded for Character.user.
        /// </summary>
        bool dunkSuccessEffect;
        /// <summary>
        /// True when the rim lies more than 135 degrees from the facing on either side; read in
        /// OnAnimEvent.
        /// </summary>
        bool m_fadeAway;
        /// <summary>
        /// Name of the chosen side animation, used for both mecanim and charanim.
        /// </summary>
        string fevername;

        #region LuaInterface

        /// <summary>
        /// A set Hook replaces the method and its first result is returned; a set Fix is called
        /// first and the C# body still runs.
        /// </summary>
        static LuaFunction m_Fix_Initialize;
        static LuaFunction m_Hook_Initialize = null;
        #endregion


        // character.avatar can be null in Initialize().
        public override bool Initialize()
        {
            #region LuaInterface
            if (m_Hook_Initialize != null)
            {
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }
            #endregion
            // Set animation list
            SetAnimationInventory();

            // After filling the inventory, the result of base.Initialize() is returned.
            return base.Initialize();
        }

        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.FeverWizSpecialDunk; } }

        // _reset reset specialty in order for behaviour to change its class.
        public override void SetAnimationInventory(bool reset = false)
        {
            // Creates the inventory on first use or resets it on request, then registers both side
            // animations under their own names.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                // Animator need to be initialized first.
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                for (int i = 0; i < _anim.Length; i++)
                {
                    animationInventory.AddItemToInventory(_anim[i], _anim[i]);
                }
            }
        }

        #region LuaInterface

        static LuaFunction m_Fix_CanBehaviour;
        static LuaFunction m_Hook_CanBehaviour = null;

        #endregion

        public override bool CanBehaviour()
        {
            #region LuaInterface

            if (m_Hook_CanBehaviour != null)
            {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }

            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }
            #endregion
            // Requires ball ownership and a previous behaviour other than Keep, then defers to the
            // inherited IsWithinCorrectArea; there is no server check here.
            if (!ball.IsOwner(character.charID)) return false;

            if (prevState.behaviour == CharacterBehaviour.ID.Keep) return false;	// 이전 동작이 킵일 때 실행 불가

            return IsWithinCorrectArea();
        }


        #region LuaInterface

        static LuaFunction m_Fix_GetRootAnimScale;
        static LuaFunction m_Hook_GetRootAnimScale = null;

        #endregion

        // Called in ProcessSingleBehaviour() or ProcessMultiBehaviour() and Effect.
        public override Vec3 GetRootAnimScale()
        {
            #region LuaInterface
            if (m_Hook_GetRootAnimScale != null)
            {
                return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
            }

            if (m_Fix_GetRootAnimScale != null)
            {
                m_Fix_GetRootAnimScale.Call(this);
            }
            #endregion
            // The scale is computed toward the rim from a base of 1.2 on every axis with the YZ
            // option; both process methods store it in state.rootAnimScale.
            return animationInventory.CalcScaleValue(rim.position, Vector3.one * 1.2f, AnimationInventory.ScaleOption.YZ, true);
        }


        #region LuaInterface

        static LuaFunction m_Fix_OnCharacterCollision ;
        static LuaFunction m_Hook_OnCharacterCollision  = null;

        #endregion

        /// <summary>
        /// Only the Lua hook or fix runs; the C# body is empty.
        /// </summary>
        public override void OnCharacterCollision(Character other)
        {
            #region LuaInterface

            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }

            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            #endregion
        }


        #region LuaInterface

        static LuaFunction m_Fix_OnAnimEvent;
        static LuaFunction m_Hook_OnAnimEvent = null;

        #endregion

        // New events are added here.
        public override void OnAnimEvent(string evt)
        {
            #region LuaInterface

            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }

            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(this, evt);
            }
            #endregion
            // Only the server reacts, and only to collisionStart while a fade-away is flagged;
            // single play stops the pending shoot request, other modes go through OnCancelation,
            // and both then switch to FeverFailedFadeaway.
            if (!server) return;

            if (evt == "collisionStart")
            {
                if (m_fadeAway)
                {
                    if (GameModeHelper.singlePlay)
                        StopSendShootReqeust();
                    else
                        OnCancelation();

                    this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverFailedFadeaway);
                }
            }
        }


        #region LuaInterface

        static LuaFunction m_Fix_OnAnimEnd;
        static LuaFunction m_Hook_OnAnimEnd = null;

        #endregion

        public override void OnAnimEnd(string animEnd)
        {
            #region LuaInterface

            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }

            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }
            #endregion
            // When CeremonyOnAnimEnd returns true, no transition is made here.
            if (CeremonyOnAnimEnd()) return;

            // Skill disappaeared.
            skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);

        }//OnAnimEnd


        #region LuaInterface

        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;

        #endregion


        public override void ProcessMultiBehaviour()
        {
            #region LuaInterface

            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            #endregion
            // This local hides the inherited position and holds the transform's current position.
            Vector3 position = transform.position;

            Vector3 characterToRim = rim.position-position;
            float signedAngle = VectorEx.SignedAngle(characterToRim.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);

            dunkSuccessEffect = false;
            m_fadeAway = false;

            // For example, a signed angle of 150 or -140 marks a fade-away, and -140 also picks
            // the left animation because it is negative.
            if ((signedAngle > 135f) || (signedAngle < -135f))
            {
                m_fadeAway = true;
            }

            bool isLeft = signedAngle < 0f;
            if (isLeft)
                fevername = _anim[0];
            else
                fevername = _anim[1];
			
			state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            // The yaw is recomputed toward the rim, while the side and the fade-away flag were
            // decided from the previous state.yaw above.
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;

            state.feverStyle = animationInventory.feverStyle;

            // The names are null while NotifyStateChanged(true) runs and are set just after, so
            // the input lock and the immediate send use fevername.
            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged(true);

            state.mecanim = fevername;
            state.charanim = fevername;
            DisableInputForSeconds(GetAnimLength(state.mecanim));

            state.targetPosition = (Vec3)GetMoveStopPosition();

            character.m_fBallOutTime = animationInventory.ballOutTime;
            character.m_fStartShootingTime = GameTime.local;
            character.SendCharacterStateImmediately(state);

        }//ProcessMultiBehaviour


        #region LuaInterface

        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_ProcessSingleBehaviour = null;

        #endregion

        public override void ProcessSingleBehaviour()
        {
            #region LuaInterface

            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            #endregion
            dunkSuccessEffect = false;
            m_fadeAway = false;
            // Success is rolled once, before the side is chosen, and the same percent goes to
            // BallAnimation.Find and state.shootpercent.
            float shootPercent = stat.GetShootPercent(charBehavID);
            bool success = RandomEx.Percent(shootPercent);			

            Vector3 toRim = rim.position - position;
            float signedAngle = VectorEx.SignedAngle(toRim.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            if ((signedAngle > 135f) || (signedAngle < -135f))
            {
                m_fadeAway = true;
            }
            bool isLeft = signedAngle < 0f;
            if (isLeft)
                fevername = _anim[0];
            else
                fevername = _anim[1];

			
            // Unlike the multi path, the animation names are already set when NotifyStateChanged
            // runs.
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
			state.mecanim = fevername;
			state.charanim = fevername;
			state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            NotifyStateChanged(true);
            // If this item is FeverItem, GetBallAnimationCompact() from Skill must be used to calculate ball out time first.
			
            state.shootpercent = shootPercent; // Don't forget to assign this before pass to ball animation.

			// The ball animation is looked up as a DUNK at the character's level toward the rim
			// with the rolled result; its name, goalIn and loose ball time go into the request.
			BallAnimation ballanim = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, success, shootPercent);
			 // Release is ballOutTime after now, and the loose ball time is that release plus
			 // GetLooseBallTime; with now 10, ballOutTime 0.6 and loose ball 1.2 the request
			 // carries 10.6 and 11.8.
			 float time = GameTime.local + animationInventory.ballOutTime;
            ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, time, ballanim.name, ballanim.goalIn, time + ballanim.GetLooseBallTime(), stat.shootMarked, false, rim.position);
			if(success && character == Character.user) //임의
				dunkSuccessEffect = true;
            
        }//ProcessSingleBehaviour


        #region LuaInterface

        static LuaFunction m_Fix_OnCancelation;
        static LuaFunction m_Hook_OnCancelation = null;

        #endregion

        public override void OnCancelation()
        {
            #region LuaInterface

            if (m_Hook_OnCancelation != null)
            {
                m_Hook_OnCancelation.Call(this);
                return;
            }

            if (m_Fix_OnCancelation != null)
            {
                m_Fix_OnCancelation.Call(this);
            }
            #endregion
            // Server only; the cancel message is sent only while this character owns the ball, and
            // the inventory is reset afterwards.
            if (!server) return;

            if (ball.IsOwner(charID) && charBehavID == CharacterBehaviour.ID.FeverWizSpecialDunk)
            {
                // Not distinguish between single play and multi play for a single way protocol from server to client.
                ShootCancelReq shootCancelReq = new ShootCancelReq();
                shootCancelReq.charID = charID;

                Messenger.Send(MsgEvent.ShootCancel, shootCancelReq);

                animationInventory.Reset(); // For more powerful stability. 
            }
        }

        #region LuaInterface

        static LuaFunction m_Fix_OnDisable;
        static LuaFunction m_Hook_OnDisable = null;

        #endregion

        /// <summary>
        /// Holds no C# logic; only the Lua hook and fix run.
        /// </summary>
        public void OnDisable()
        {
            #region LuaInterface

            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(this);
                return;
            }

            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(this);
            }

            #endregion
 
    }//OnDisable
    }//end
}
