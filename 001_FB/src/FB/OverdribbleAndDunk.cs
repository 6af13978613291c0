/*
 * Runs an overdribble-and-dunk move for a ball owner standing 3.5 to 5 units from the rim,
 * measured flat, and not behind it. CanBehaviour gates entry. SetAnimationCategory, using
 * GetDirection, then picks the left or right clip before ProcessSingleBehaviour or
 * ProcessMultiBehaviour fills the shared state with it. The single path rolls success and requests
 * the ball shot; the multi path predicts the end point from root motion and sends the state at
 * once. Every method except the ID getter first calls an optional static Lua function: a non-null
 * Hook replaces its body, and a non-null Fix runs before it.
 */
using UnityEngine;

namespace FB
{
    public class OverdribbleAndDunk : CharacterBehaviour
    {
        /// <summary>
        /// Side of the rim that selects the animation variant; GetDirection and LeftOrRight return
        /// only Left or Right.
        /// </summary>
        protected enum Direction
        {
            Left = 0,
            Center,
            Right
        }

        /// <summary>
        /// Inclusive bounds on the flat distance from rim to character checked in CanBehaviour: 3.5
        /// and 5 pass, 3.4 and 5.1 fail.
        /// </summary>
        private const float MIN_RANGE = 3.5f;
        private const float MAX_RANGE = 5f;

        /// <summary>
        /// Static, so one set serves every instance. A Hook is called with this (and the method's
        /// arguments) and its first result is returned in place of the C# body; a Fix is called
        /// with the same arguments, its result ignored, and the body then runs.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_SetAnimationInventory;
        private static LuaInterface.LuaFunction m_Fix_SetAnimationInventory;
        private static LuaInterface.LuaFunction m_Hook_SetAnimationCategory;
        private static LuaInterface.LuaFunction m_Fix_SetAnimationCategory;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEvent;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEvent;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterCollision;
        private static LuaInterface.LuaFunction m_Fix_OnCharacterCollision;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale;
        private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_GetDirection;
        private static LuaInterface.LuaFunction m_Fix_GetDirection;
        private static LuaInterface.LuaFunction m_Hook_LeftOrRight;
        private static LuaInterface.LuaFunction m_Fix_LeftOrRight;
        private static LuaInterface.LuaFunction m_Hook_GetAngle;
        private static LuaInterface.LuaFunction m_Fix_GetAngle;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.OverdribbleAndDunk; }
        }

		/// <summary>
		/// Cleared at the start of both process methods and set only after a successful roll for
		/// the local user; OnAnimEvent reads it on "ball_out" to trigger a vibration.
		/// </summary>
		private bool dunkSuccessEffect;
        /// <summary>
        /// Chosen by SetAnimationCategory and copied into state.mecanim and state.charanim, so it
        /// must be set before the state is filled.
        /// </summary>
        protected string animationClipName;

        /// <summary>
        /// With a hook, the hook's first result converted to bool is returned; otherwise the
        /// inventory is built and the result is always true.
        /// </summary>
        public override bool Initialize ()
        {
            if (m_Hook_Initialize != null) 
            { 
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(new object[]{this})[0]); 
            }
            else{
                if (m_Fix_Initialize != null) { m_Fix_Initialize.Call (new object[]{ this}); }
                SetAnimationInventory ();
                return true;
            }
        }

		/// <summary>
		/// The inventory is created only once; later calls do nothing unless reset is true, in
		/// which case the existing object is reset and registered again with one category named
		/// after the behaviour ID and the single item "overdribbleanddunk".
		/// </summary>
		public override void SetAnimationInventory(bool reset = false)
		{
            if (m_Hook_SetAnimationInventory != null) 
            { 
                m_Hook_SetAnimationInventory.Call (new object[]{ this});
                return;
            }
            if (m_Fix_SetAnimationInventory != null) { m_Fix_SetAnimationInventory.Call (new object[]{ this}); }

			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory ();
				} else {
					animationInventory.Reset ();
				}

				animationInventory.Initialize (character, charBehavID, AnimationInventory.StyleType.LeftAndRight, new string[] {charBehavID.ToString()});

                animationInventory.AddItemToInventory(charBehavID.ToString(), "overdribbleanddunk", 0u, 1u);
               
			}
		}

        /// <summary>
        /// Selects the left variant when GetDirection says Left and the right one otherwise. When
        /// the inventory gives no name, the default clip name is used. When the inventory is null,
        /// animationClipName keeps whatever value it had before.
        /// </summary>
        protected virtual void SetAnimationCategory()
        {
            if (m_Hook_SetAnimationCategory != null) 
            { 
                m_Hook_SetAnimationCategory.Call (new object[]{ this});
                return;
            }
            if (m_Fix_SetAnimationCategory != null) { m_Fix_SetAnimationCategory.Call (new object[]{ this}); }

            if (animationInventory != null)
            {
                animationInventory.SetCategory(charBehavID.ToString(), GetDirection() == Direction.Left);

                if (string.IsNullOrEmpty(animationInventory.name))
                {
                    animationClipName = "overdribbleanddunk";
                }
                else
                {
                    animationClipName = animationInventory.name;
                }
            }
        }

        /// <summary>
        /// The ghost effect toggles on every instance, but only for the model whose modelIndex is
        /// 58; the vibration below needs the server side and a pending success flag.
        /// </summary>
        public override void OnAnimEvent(string evt)
        {
            if (m_Hook_OnAnimEvent != null) 
            { 
                m_Hook_OnAnimEvent.Call (new object[]{ this, evt});
                return;
            }
            if (m_Fix_OnAnimEvent != null) { m_Fix_OnAnimEvent.Call (new object[]{ this, evt}); }


            if (evt == "fx_ghost_on" && character.modelIndex == 58)
            {
                character.EnableMotionGhost(CharacterBehaviour.ID.None);
            }
            else if (evt == "fx_ghost_off" && character.modelIndex == 58)
            {
                character.DisableMotionGhost();
            }

            // Ghost handling sits above this return so that non-server instances still show the
            // effect.
            if (!server) return;
            if (evt == "ball_out" && dunkSuccessEffect)
            {
                NativeUtility.instance.Vibrate(2);
            }
        }

        /// <summary>
        /// Runs only on the server, and only while the ball's recorded behaviour is
        /// FeverVolleyballBlocking with the Block action type. For the spike clips it compares the
        /// current time with the moment the other character's "ball_in" event falls due.
        /// </summary>
        public override void OnCharacterCollision(Character other)
        {
            if (m_Hook_OnCharacterCollision != null) 
            { 
                m_Hook_OnCharacterCollision.Call (new object[]{ this, other});
                return;
            }
            if (m_Fix_OnCharacterCollision != null) { m_Fix_OnCharacterCollision.Call (new object[]{ this, other}); }

            if (!server) return;

            if (CharacterBehaviourEx.GetActionType(ball.state.charBehaviour) == CharacterState.ActionType.Block && ball.state.charBehaviour == CharacterBehaviour.ID.FeverVolleyballBlocking)
            {
                // Example: the other state started at 10.0 and "ball_in" sits 0.4 into the clip,
                // so from local time 10.4 on, and only if that state succeeded, the method returns
                // here.
                if (ball.state.charanim == "fever_volleyball_spike" && (GameTime.local >= (other.state.time + other.CurAnimEvent("ball_in").time)) && other.state.success)
                {
                    return;
                }
                if (ball.state.charanim == "fever_volleyball_spike_01" || ball.state.charanim == "fever_volleyball_spike_02")
                {
                    if (GameTime.local >= (other.state.time + other.CurAnimEvent("ball_in").time))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Non-server instances hand the end to DefaultAnimEnd. On the server, ceremony handling
        /// may consume the end; otherwise the character goes back to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null) 
            { 
                m_Hook_OnAnimEnd.Call(new object[]{ this, animEnd});
                return;
            }
            if (m_Fix_OnAnimEnd != null) { m_Fix_OnAnimEnd.Call (new object[]{ this, animEnd}); }


            if (!server)
            {
                DefaultAnimEnd(animEnd);
                return;
            }

			if( CeremonyOnAnimEnd() == true) 
				return; 	

            skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
        }
            
        /// <summary>
        /// Checks run in a fixed order, cheapest first: server side, ball ownership, ball-clear
        /// phase, distance window, then whether the character is behind the rim. Non-server
        /// instances always answer false.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null) 
            { 
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[]{this})[0]); 
            }
            if (m_Fix_CanBehaviour != null) { m_Fix_CanBehaviour.Call (new object[]{ this}); }

            if (!server) return false;

            // If the character isn't the ball owner.
            if (!ball.IsOwner(character.charID)) return false;

            // If the rim is down.
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

            // If the distance between character and rim is out of range. 
            float dist = Vector3.Distance(rim.position.YZero(), position.YZero());
            // Both points are flattened with YZero, so height is ignored. A character 4.2 units
            // away passes, while one at 3.0 is too close to start the move.
            if (dist < MIN_RANGE || dist > MAX_RANGE)
            {
                return false;
            }

            // If the character is already behind the rim.
            if (Singleton<Stage>.Instance.IsBehideRim(position)) return false;

            return true;
        }

        /// <summary>
        /// Scales the clip's root motion, using the YZ option, so that it ends at the rim. The
        /// hook's first result is cast with "as", so anything other than a Vec3 yields null.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null) 
            { 
                return m_Hook_GetRootAnimScale.Call (new object[]{ this})[0] as Vec3; 
            }
            if (m_Fix_GetRootAnimScale != null) { m_Fix_GetRootAnimScale.Call (new object[]{ this}); }

            return animationInventory.CalcScaleValue(rim.position, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ);
        }

        /// <summary>
        /// Sends the state twice. NotifyStateChanged first broadcasts an intermediate state with no
        /// clip; then the clip is set, input is locked for its length, the landing point is
        /// predicted, and the state is sent immediately.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null) 
            { 
                m_Hook_ProcessMultiBehaviour.Call (new object[]{ this});
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null) { m_Fix_ProcessMultiBehaviour.Call (new object[]{ this}); }


            // Must run first, because animationClipName and the inventory's name and yaw are read
            // below.
            SetAnimationCategory();

            Vector3 pos = this.transform.position;

            dunkSuccessEffect = false;

			float percentage = stat.GetShootPercent (charBehavID);

            bool isSuccess = RandomEx.Percent(percentage);

            UIStatisticInfo.Text(animationInventory.name + "   ", percentage);

            // Server - Set & Send approximated state to slaves. This state is not to represent 
            // current state of this character's state but to be transmitted to other characters
            // as an intermediate state.
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // Height is dropped so that the state position lies on the floor plane.
            state.position = pos.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;
            // The clip fields are nulled for the intermediate broadcast and filled in only
            // afterwards, for the immediate send.
            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged();  
            
            state.mecanim = animationClipName;
            state.charanim = animationClipName;

            // Input stays locked for the length of the clip named in state.mecanim, which is why
            // the clip name is assigned first.
            DisableInputForSeconds(GetAnimLength(state.mecanim));

            animationInventory.SetStateCategory();

            // SendCharacterStateImmediately //
            var anim = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);
            var animScale = (Vector3)state.rootAnimScale;
            var length = anim.clip.length;
            // Takes the clip's root offset at its last frame, scales it per axis by the root-anim
            // scale, then places it in the world from the character's position and yaw. For
            // example, an offset of (0,0,2) with a scale of (1,1,1.5) becomes (0,0,3) before the
            // rotation.
            var root = anim.GetRootPosition(length);
            root.Scale(animScale);
            root = VectorEx.LocalToWorldPoint(character.transform.position, state.yaw, root);
            state.targetPosition = root;

            character.SendCharacterStateImmediately(state);
        }

        /// <summary>
        /// The single-play path. It rolls success from the shoot percentage, records that
        /// percentage in the state, notifies without the immediate send, and schedules the ball's
        /// dunk flight.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null) 
            { 
                m_Hook_ProcessSingleBehaviour.Call (new object[]{ this});
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null) { m_Fix_ProcessSingleBehaviour.Call (new object[]{ this}); }

            SetAnimationCategory();

            dunkSuccessEffect = false;

			float percentage = stat.GetShootPercent (charBehavID);

            // The roll takes the value returned by stat.GetShootPercent for this behaviour.
            bool isSuccess = RandomEx.Percent(percentage);

            UIStatisticInfo.Text(animationInventory.name + "   ", percentage + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

            // Server - Set & Send approximated state to slaves. This state is not to represent 
            // current state of this character's state but to be transmitted to other characters
            // as an intermediate state.
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero(); 
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.shootpercent = percentage;
            state.mecanim = animationClipName;
            state.charanim = animationClipName;
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision= false;
            state.feverStyle = animationInventory.feverStyle;
            NotifyStateChanged(false);

            BallAnimation ba = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, isSuccess, percentage);
            // Example: at a local time of 12.0 with a ballOutTime of 0.6, the ball leaves at 12.6,
            // and the loose-ball time is added on top of 12.6.
            float ballShootAt = GameTime.local + animationInventory.ballOutTime;

            ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, ballShootAt, ba.name, ba.goalIn, ballShootAt + ba.GetLooseBallTime(), stat.shootMarked, false, rim.position, 0f);

            // Comes after ballOutTime and the inventory's values have been read, since the reset
            // clears the current selection.
            animationInventory.Reset();

            // The vibration is only set up for the local user's own character.
            if( isSuccess && (character == Character.user) ) {
                dunkSuccessEffect = true;
            }
        }

        /// <summary>
        /// The signed angle runs from the character-to-rim vector to the move input. Any negative
        /// angle gives Left; zero and positive angles give Right. For example, -30 degrees means
        /// Left.
        /// </summary>
        protected Direction GetDirection()
        {
            if (m_Hook_GetDirection != null) 
            { 
                return (Direction)m_Hook_GetDirection.Call (new object[]{ this}) [0]; 
            }
            if (m_Fix_GetDirection != null) { m_Fix_GetDirection.Call (new object[]{ this}); }

            Vector3 player = rim.position - position;
            float angle = VectorEx.SignedAngle(player, moveInput);
            bool left = angle < 0f;

            return left ? Direction.Left : Direction.Right;
        }

        /// <summary>
        /// Compares two positions relative to the rim's side. When both have negative x or both
        /// have positive x, the one with the smaller rim angle decides the side, with the mapping
        /// mirrored between the two halves. Otherwise, including when either x is zero, a negative
        /// player.x gives Left and anything else gives Right.
        /// </summary>
        private Direction LeftOrRight(Vector3 player, Vector3 enemy)
        {
            if (m_Hook_LeftOrRight != null) 
            { 
                return (Direction)m_Hook_LeftOrRight.Call (new object[]{ this, player, enemy}) [0]; 
            }
            if (m_Fix_LeftOrRight != null) { m_Fix_LeftOrRight.Call (new object[]{ this, player, enemy}); }

            if (player.x < 0f && enemy.x < 0f)
            {
                if (GetAngle(player) < GetAngle(enemy))
                {
                    return Direction.Right;
                }
                else
                {
                    return Direction.Left;
                }
            }
            else if (player.x > 0f && enemy.x > 0f)
            {
                if (GetAngle(player) < GetAngle(enemy))
                {
                    return Direction.Left;
                }
                else
                {
                    return Direction.Right;
                }
            }
            else
            {
                if (player.x < 0f)
                {
                    return Direction.Left;
                }
                else
                {
                    return Direction.Right;
                }
            }
        }

        /// <summary>
        /// Returns an angle from 0 to 180 degrees between the rim's forward axis and the direction
        /// from obj to the flattened rim. A point straight along forward gives 0 degrees. A point
        /// exactly at the flattened rim normalizes to a zero vector, giving a dot of 0 and an angle
        /// of 90.
        /// </summary>
        private float GetAngle(Vector3 obj)
        {
            if (m_Hook_GetAngle != null) 
            { 
                return System.Convert.ToSingle(m_Hook_GetAngle.Call(new object[]{this, obj})[0]); 
            }
            if (m_Fix_GetAngle != null) { m_Fix_GetAngle.Call (new object[]{ this, obj}); }

            Vector3 left = (rim.position.YZero() - obj).normalized;
            float dot = Vector3.Dot(left, rim.transform.forward);
            return Mathf.Acos(dot) * Mathf.Rad2Deg;
        }
    }
}
