/*
 * Runs a fever shot, derived from Shoot, for the ball owner standing between 3.5 and 5 from the
 * rim. It uses a left or right animation, chosen by which side of the current facing the rim lies
 * on. CanBehaviour decides whether the shot may start, and it only passes on the server.
 * ProcessMultiBehaviour builds the local prediction (shoot percent, hand position, stop target)
 * and sends the state at once. ProcessSingleBehaviour sends the shoot request and sets shotTime.
 * Initialize, CanBehaviour and both process methods first check a static Lua hook, which replaces
 * the C# body when set, then a Lua fix, which is called before the body runs.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using LuaInterface;

namespace FB
{
    public class FeverWelcomeToFeverCity: Shoot
    {
        string wtfcity = "wtfcity_s001";

        private Shoot.Mode mode;
        string[] _anim = new string[] { "welcome_to_fevercity_left", "welcome_to_fevercity_right" };

        /// <summary>
        /// Inclusive distance band to the rim used by CanBehaviour; for example 4.2 passes, while
        /// 3.0 or 5.3 return false.
        /// </summary>
        float MIN_RANGE = 3.5f;
        float MAX_RANGE = 5f;

        #region LuaInterface

        /// <summary>
        /// Static slots shared by every instance; a set Hook is called with this and its first
        /// result replaces the method's own result, while a set Fix is called with this and the C#
        /// body still runs afterwards.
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
			
            // Returns true directly; base.Initialize() is not called here.
            return true;
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.FeverWelcomeToFeverCity; }
        }
		
		/// <summary>
		/// This behaviour always answers true to forceToSuccess.
		/// </summary>
		public override bool forceToSuccess { get { return true; } }

        // _reset reset specialty in order for behaviour to change its class.
        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built only on first use or when reset is requested; the reset path
            // reuses the same object, and otherwise the existing items are kept.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                // Animator need to be initialized first.
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                // Both side animations are registered under their own names so that SetCategory
                // can pick either one later.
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


            // The checks run in this order and the first failure returns false: server side, ball
            // owner, game state not BallClear, distance band, the Stage angle limit with 150, then
            // the AI restriction percent.
            if (!server) return false;

            if(!ball.IsOwner(character.charID)) return false;

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

            // Both points pass through YZero before the distance is measured.
            float distance = Vector3.Distance(rim.position.YZero(), position.YZero());

            if (distance < MIN_RANGE || distance > MAX_RANGE)
                return false;

            if (Singleton<Stage>.Instance.Angle_limitation(this.position, 150))
            {
                return false;
            }

            // Blocks only when the stat call returns true with a value below 1.0; 0.5 blocks, 1.0
            // passes, and a false return passes whatever value it writes.
            float value;
            if (character.stat.GetAIRestrictionOrNicePassShootPercent(out value) && value < 1.0f)
                return false;
            return true;

        }

        float ballOutWithoutGameTime;
        bool isThreePoint;

        #region LuaInterface

        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_ProcessSingleBehaviour = null;

        #endregion


        // Use single pass fire for obtaining percent and making a decision.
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

            // The turn time is the angle between the current facing and the rim yaw divided by
            // 720, so a 90 degree turn gives 0.125, which is later added to GameTime.local for
            // shotTime.
            float yaw = animationInventory.CalcYaw(rim.position);
            float angle = Vector3.Angle(transform.forward, VectorEx.FromYaw(yaw));
            float  time = angle/720.0f;
			
			//asp나 방향 좌우확인해서 
			//왼쪽이면 왼쪽 오른쪽이면 오른쪽애니메이션
			
            Vector3 characterToRim = rim.position-position;
			// The side is read from state.yaw before state.yaw is overwritten below, so it uses
			// the previous facing; a negative signed angle picks the left animation, and zero or
			// positive picks the right one.
			float signedAngle = VectorEx.SignedAngle(characterToRim.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool isLeft = signedAngle < 0f;
            if (isLeft)
                animationInventory.SetCategory(_anim[0]);
            else
                animationInventory.SetCategory(_anim[1]);
			
            // The category is set on the same inventory before this lookup; the hand is then
            // bounded by ZBoundStage, and the shot counts as three-point when that bounded hand is
            // outside the line.
            Vector3 hand = animationInventory.GetHandPositionInWorld(rim.position);
            hand = Singleton<Stage>.Instance.ZBoundStage(character, hand, false, false);
            SendShootRequest(true, new ShootRequest(BallBehaviour.Type.FEVERWELCOMETOFEVERCITY, animationInventory.ballOutTime, !Singleton<Stage>.Instance.IsInsideThreePointLine(hand), hand), new BallAnimationSearch(hand));

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            // shotTime is now plus the turn time computed above.
            shotTime = GameTime.local + time;			
			
            // Notified with false here, while ProcessMultiBehaviour passes true.
            NotifyStateChanged(false);
            // untill ball is released, character cannot action.

        }//ProcessSingleBehaviour

        #region LuaInterface

        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;

        #endregion


        // Use multi pass fire for hud drawing prediction information and request a decision.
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
            // Render locally for user.
            Vector3 position = transform.position;

            Vector3 characterToRim = rim.position-position;
            float signedAngle = VectorEx.SignedAngle(characterToRim.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool isLeft = signedAngle < 0f;
            if (isLeft)
                animationInventory.SetCategory(_anim[0]);
            else
                animationInventory.SetCategory(_anim[1]);

            Vector3 hand = animationInventory.GetHandPositionInWorld(rim.position);
            hand = Singleton<Stage>.Instance.ZBoundStage(character, hand, false, false);
            // The predicted root position drives the shoot percent, the debug text and isLongPass,
            // which is true when that position lies outside the three-point line.
            state.shootfutureposition = (Vec3)animationInventory.GetRootPositionInWorld();
            float shootPercent = stat.GetShootPercent(charBehavID, state.shootfutureposition, 0.0f, 0.0f, true);
            UIStatisticInfo.Text(animationInventory.name + "   ", "" + shootPercent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

            state.isLongPass = !Singleton<Stage>.Instance.IsInsideThreePointLine(state.shootfutureposition);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.yaw = animationInventory.yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.collision = false;

            // feverStyle is 0 here, whereas ProcessSingleBehaviour copies the inventory's
            // feverStyle.
            state.feverStyle = 0;

            state.shootpercent = shootPercent;
            state.shootmarked = stat.shootMarked;
            state.ballPos = (Vec3)hand;
            // The animation names are null while NotifyStateChanged(true) runs and are filled in
            // right after, so the input lock length and the immediate send below use the chosen
            // animation.
            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged(true);

            state.mecanim = animationInventory.name; // For remote character animation name synchronization.
            state.charanim = animationInventory.name; // For remote character animation name synchronization.
            DisableInputForSeconds(GetAnimLength(state.mecanim));

            animationInventory.SetStateCategory();
            // The stop target is read only after SetStateCategory has run on the inventory.
            state.targetPosition = (Vec3)GetMoveStopPosition();

            // The ball-out time and the start time are stored on the character before the state is
            // sent.
            character.m_fBallOutTime = animationInventory.ballOutTime;
            character.m_fStartShootingTime = GameTime.local;

            character.SendCharacterStateImmediately(state);
        }//ProcessMultiBehaviour
    } //end
}
