/*
 * Runs a long-range catch-and-shoot behaviour, derived from Fadeaway, for the ball owner standing
 * between 6.9 and 7.7 from the rim. Its inventory holds one item, keyed by the behaviour ID and
 * mapped to the manual_threepoint animation that both process methods play. ProcessMultiBehaviour
 * fills the local state, including the predicted root position and a target taken from the
 * animation's end, and sends it at once. ProcessSingleBehaviour sends a RANGE_SHOOT request with
 * the character's three-point flag and the inventory's cancel time. Each override first checks its
 * static Lua hook and fix.
 */
using UnityEngine;
using LuaInterface;


namespace FB
{
	public class InterceptCatch: Fadeaway
    {
        /// <summary>
        /// The bounds are inclusive; a distance of 7.2 passes, while 6.5 or 8.0 fail.
        /// </summary>
        private const float MIN_RANGE = 6.9f;//7.0f;
        private const float MAX_RANGE = 7.7f;//8.0f;

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.InterceptCatch;
            }
        }

        #region LuaInterface

        /// <summary>
        /// A set Hook replaces the method and its first result is returned; a set Fix is called
        /// first and the C# body still runs.
        /// </summary>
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
            // There is no server check here, and distance is tested before ownership.
            float distance = Vector3.Distance(rim.position.YZero(), position.YZero());

            if (distance < MIN_RANGE || distance > MAX_RANGE)
                return false;

            if (ball.IsOwner(character.charID) == false)
                return false;

            return true;
        }

        #region LuaInterface

        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;

        #endregion


        // ProcessMultiBehavior for user before receiving ProcessSingleBehavior .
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
            float yaw = animationInventory.CalcYaw(rim.position);

            // The hand position is taken without the rim argument used by the fever shot.
            Vector3 hand = animationInventory.GetHandPositionInWorld();

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;

            state.feverStyle = animationInventory.feverStyle;

            state.shootmarked = stat.shootMarked;
            state.ballPos = (Vec3)hand;
            state.shootfutureposition = (Vec3)animationInventory.GetRootPositionInWorld();

            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged(true);

            // The names are set after NotifyStateChanged(true); the target position needs charanim
            // and state.yaw already set, since it is read from the end of that animation for this
            // body shape and yaw.
            state.mecanim = "manual_threepoint";
            state.charanim = "manual_threepoint";
            state.targetPosition = (Vec3)CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);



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
            float yaw = animationInventory.CalcYaw(rim.position);

            // The three-point flag comes from the character rather than from the hand position.
            bool isThreePoint = character.IsThreePoint();
            Vector3 hand = animationInventory.GetHandPositionInWorld();
            SendShootRequest(true, new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, animationInventory.ballOutTime, isThreePoint, hand, animationInventory.cancelTime), new BallAnimationSearch(hand));

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
			// The names are set before NotifyStateChanged(false), so that call already carries
			// them.
			state.charanim = "manual_threepoint";
            state.mecanim = "manual_threepoint";
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;

            state.feverStyle = animationInventory.feverStyle;

            NotifyStateChanged(false);
        }//ProcessSingleBehaviour

        #region LuaInterface

        static LuaFunction m_Fix_GetRootAnimScale;
        static LuaFunction m_Hook_GetRootAnimScale = null;

        #endregion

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
            // The base scale is 2.0 on every axis, against 1.2 in the wiz dunk.
            return animationInventory.CalcScaleValue(rim.position, Vector3.one * 2.0f, AnimationInventory.ScaleOption.YZ, true);
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                // Animator need to be initialized first.
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                // Only one item is added: its key is the behaviour ID's name and its animation is
                // manual_threepoint.
                animationInventory.AddItemToInventory(charBehavID.ToString(), "manual_threepoint");
            }
        }

    }
}
