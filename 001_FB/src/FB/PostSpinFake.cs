/*
 * Performs a post spin fake and picks a left or right animation. CanBehaviour records the side
 * from whether the current animation name contains "lhand". StartPostSpinFake, reached from both
 * Process methods, plays that side's animation with zero velocity toward the move-stop position
 * and arms the ankle breaker over the clip's event window. When a non-looping clip ends, OnAnimEnd
 * disarms the ankle breaker and switches to Dribble. Each method first checks a Lua hook that
 * replaces its body, then a Lua fix that runs before it.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
	public class PostSpinFake : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.PostSpinFake; } }

		private AnkleBreaker ankleBreaker;

		private const string LEFT = "left";
		private const string RIGHT = "right";
		private const string LHAND = "lhand";

		/// <summary>
		/// Side chosen for the next fake. It is set by CanBehaviour or MovedJoystickLeftAndRight
		/// and read by StartPostSpinFake.
		/// </summary>
		private bool isLeft = true;

		/// <summary>
		/// A non-null m_Hook_ function replaces the C# body; a non-null m_Fix_ function runs before
		/// it.
		/// </summary>
		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_MovedJoystickLeftAndRight;
		private static LuaFunction m_Fix_MovedJoystickLeftAndRight;
		private static LuaFunction m_Hook_StartAction;
		private static LuaFunction m_Fix_StartAction;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaFunction m_Hook_StartPostSpinFake;
		private static LuaFunction m_Fix_StartPostSpinFake;
		private static LuaFunction m_Hook_OnAnimEnd;
		private static LuaFunction m_Fix_OnAnimEnd;

		public override bool Initialize ()
		{
			if(m_Hook_Initialize != null){
				return System.Convert.ToBoolean(m_Hook_Initialize.Call(new object[]{this})[0]);
			}
			if(m_Fix_Initialize != null){
				m_Fix_Initialize.Call(new object[]{this});
			}

			// The ankle-breaker behaviour may be absent; every use checks for null.
			ankleBreaker = skill.GetFBBehaviour<AnkleBreaker>();

			SetAnimationInventory();

			return base.Initialize();
		}

		/// <summary>
		/// Builds the inventory once, or clears and rebuilds it when reset is requested. It then
		/// registers one clip for each side category.
		/// </summary>
		public override void SetAnimationInventory(bool reset = false)
		{
			if (animationInventory == null || reset) {
				if(animationInventory == null)
					animationInventory = new AnimationInventory ();
				else
					animationInventory.Reset();

				animationInventory.Initialize (character, charBehavID, AnimationInventory.StyleType.Default);
				animationInventory.AddItemToInventory (LEFT, "postspin_fake_left");
				animationInventory.AddItemToInventory (RIGHT, "postspin_fake_right");
			}
		}

		/// <summary>
		/// The C# path never refuses. It only sets isLeft from whether the current animation is a
		/// left-hand one.
		/// </summary>
		public override bool CanBehaviour ()
		{
			if(m_Hook_CanBehaviour != null){
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[]{this})[0]);
			}
			if(m_Fix_CanBehaviour != null){
				m_Fix_CanBehaviour.Call(new object[]{this});
			}

			bool bRet = true;

			if(state.charanim.Contains(LHAND)){
				isLeft = true;
			}else
				isLeft = false;

			return bRet;
		}

		/// <summary>
		/// True when the stick is pushed (squared magnitude above 0.1) at a side angle relative to
		/// the direction toward the rim. With a left-hand animation, the angle must be within
		/// -135..-45 degrees; otherwise it must be within 45..135. For example, 90 degrees with a
		/// right-hand animation returns true and sets isLeft to false.
		/// </summary>
		private bool MovedJoystickLeftAndRight()
		{
			if(m_Hook_MovedJoystickLeftAndRight != null){
				return System.Convert.ToBoolean(m_Hook_MovedJoystickLeftAndRight.Call(new object[]{this})[0]);
			}
			if(m_Fix_MovedJoystickLeftAndRight != null){
				m_Fix_MovedJoystickLeftAndRight.Call(new object[]{this});
			}

			bool bRet = false;

			if (moveInput.sqrMagnitude > 0.1f)
			{
				Vector3 pickingBallDist = (rim.position - state.position).YZero();
				float signedAngle = pickingBallDist.SignedAngle(moveInput, Vector3.up);
				
				if (DebugUI.isOn) DebugUI.Text(character.transform, "signedAngle", signedAngle);
				
				//-180 ~ 180 degree
				if ( state.charanim.Contains(LHAND) )
				{
					if ( signedAngle >= -135 && signedAngle <= -45 ){
						bRet = true;
						isLeft = true;
					}
				}
				else
				{
					if ( signedAngle <= 135 && signedAngle >= 45 ){
						bRet = true;
						isLeft = false;
					}
				}
			}
			
			return bRet;
		}

		public override void StartAction ()
		{
			if(m_Hook_StartAction != null){
				m_Hook_StartAction.Call(new object[]{this});
				return;
			}
			if(m_Fix_StartAction != null){
				m_Fix_StartAction.Call(new object[]{this});
			}

			// Only non-server instances arm the ankle breaker here, using the clip's enable and
			// disable event times.
			if(!server && ankleBreaker != null)
				ankleBreaker.BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);
		}

		public override void ProcessMultiBehaviour ()
		{
			if(m_Hook_ProcessMultiBehaviour != null){
				m_Hook_ProcessMultiBehaviour.Call(new object[]{this});
				return;
			}
			if(m_Fix_ProcessMultiBehaviour != null){
				m_Fix_ProcessMultiBehaviour.Call(new object[]{this});
			}

			StartPostSpinFake();
		}

		public override void ProcessSingleBehaviour ()
		{
			if(m_Hook_ProcessSingleBehaviour != null){
				m_Hook_ProcessSingleBehaviour.Call(new object[]{this});
				return;
			}
			if(m_Fix_ProcessSingleBehaviour != null){
				m_Fix_ProcessSingleBehaviour.Call(new object[]{this});
			}
		
			StartPostSpinFake();
		}

		/// <summary>
		/// Writes the complete fake state: same yaw, no velocity, collision on, and a target from
		/// GetMoveStopPosition. In multiplayer, it also stores the chosen category in the state
		/// before broadcasting.
		/// </summary>
		public void StartPostSpinFake()
		{
			if(m_Hook_StartPostSpinFake != null){
				m_Hook_StartPostSpinFake.Call(new object[]{this});
				return;
			}
			if(m_Fix_StartPostSpinFake != null){
				m_Fix_StartPostSpinFake.Call(new object[]{this});
			}

			string Category = RIGHT;
			if(isLeft){
				Category = LEFT;
			}

			animationInventory.SetCategory(Category);

			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.time = GameTime.local;
			state.position = position;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.targetPosition = GetMoveStopPosition ();
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = character.yaw;
			state.lookTarget = 0;
			state.rootAnimScale = null;
			state.collision = true;

			if(!GameModeHelper.singlePlay){
				animationInventory.SetStateCategory();
			}

			if(ankleBreaker != null)
				ankleBreaker.BreakAnkles(AnimEventTime(state.charanim, "ankleBreakEnabled"), AnimEventTime(state.charanim, "ankleBreakDisabled"), false);

			NotifyStateChanged(false);
		}

		/// <summary>
		/// Looping clips are ignored. A finished one-shot clip stops ankle breaking and requests
		/// Dribble.
		/// </summary>
		public override void OnAnimEnd (string animState)
		{
			if(m_Hook_OnAnimEnd != null){
				m_Hook_OnAnimEnd.Call(new object[]{this, animState});
				return;
			}
			if(m_Fix_OnAnimEnd != null){
				m_Fix_OnAnimEnd.Call(new object[]{this, animState});
			}

			if(!character.animator.loop){
				if(ankleBreaker != null)
					ankleBreaker.StopBreakingAnkles();
				
				if(skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble))
					return;
			}
		}
	}
}
