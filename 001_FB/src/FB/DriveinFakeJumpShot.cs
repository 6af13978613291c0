/*
 * Runs a drive-in spin jump shot for the ball carrier, choosing a left or right spin from the move
 * input relative to the rim. CanBehaviour allows it only while this character owns the ball and
 * the game is not in ball clear. Both process paths pick the side and compute a hand position
 * toward the rim, adjusted by the stage, along with the root position at release. A shot whose
 * root position is outside the three-point line is marked long. The multi path locks input for the
 * clip and sends the state immediately with an end position, while the single path sends a ball
 * shoot request and notifies locally.
 */
using System;
using UnityEngine;

namespace FB
{
	public class DriveinFakeJumpShot : CharacterBehaviour
	{
		#region variables

		/// <summary>
		/// Static Lua functions: a non-null hook replaces the matching method and supplies its
		/// result, while a non-null fix runs first and the C# body continues.
		/// </summary>
		private static LuaInterface.LuaFunction m_Hook_Initialize = null;
		private static LuaInterface.LuaFunction m_Fix_Initialize;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;

		/// <summary>
		/// Animation names for the two spin directions. Each is added under its own name, so
		/// SetCategory can select it with the same string.
		/// </summary>
		string[] _anim = { "drivein_spinjumpshot_left", "drivein_spinjumpshot_right" };

		public override bool Initialize()        
		{
			if (m_Hook_Initialize != null)
				return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);

			if (m_Fix_Initialize != null)
				m_Fix_Initialize.Call(this);

			SetAnimationInventory();

			return base.Initialize();
		}
		#endregion

		#region Methods
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.DriveinFakeJumpShot;
			}
		}
		#endregion
		#region implementation

		/// <summary>
		/// Creates the inventory, or resets it when reset is true, and then registers both
		/// directions; an existing inventory with reset false is left as is.
		/// </summary>
		public override void SetAnimationInventory( bool reset = false )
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

				animationInventory.Initialize(	this.character, this.charBehavID, AnimationInventory.StyleType.Default );

				for (int i = 0; i < _anim.Length ; ++i)
					animationInventory.AddItemToInventory(_anim[i], _anim[i], 0, 1);
			}
		}

		#endregion

		#region characterBehaviour
		public override bool CanBehaviour()
		{
			if (m_Hook_CanBehaviour != null)
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);

			if (m_Fix_CanBehaviour != null)
				m_Fix_CanBehaviour.Call(this);


			// Only the current ball owner may start the shot.
			if (ball.IsOwner(this.character.charID) == false)
				return false;

			if (GameManager.Instance.state.behaviour == GameBehaviour.ID.BallClear)
				return false;

			return true;
		}

		public override void ProcessMultiBehaviour()
		{
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessMultiBehaviour != null)
                m_Fix_ProcessMultiBehaviour.Call(this);


            Vector3 pos = transform.position;
			Vector3 dir = rim.position.YZero() - pos.YZero();
			// The sign of the angle from the rim direction to the move input picks the side: -30
			// degrees gives left, and 0 or +30 gives right.
			float yawDegree = VectorEx.SignedAngle(dir, this.moveInput);
			float toRimAngle = Vector3.Angle(dir, Singleton<Stage>.Instance.rim.position.YZero());
			float toRimMag = Vector3.Distance(Singleton<Stage>.Instance.rim.position.YZero(), pos.YZero());

			bool isLeft = yawDegree < 0;

			if (isLeft)
				animationInventory.SetCategory("drivein_spinjumpshot_left");
			else
				animationInventory.SetCategory("drivein_spinjumpshot_right");

			// ballPos takes the hand position toward the rim after ZBoundStage adjusts it for this
			// character, while shootfutureposition holds the root position used for the
			// three-point test.
			Vector3 shootFuturePosition = animationInventory.GetHandPositionInWorld(this.rim.position);
			shootFuturePosition = Singleton<Stage> .Instance.ZBoundStage(this.character,shootFuturePosition);
			state.shootfutureposition =  animationInventory.GetRootPositionInWorld();

			// A root position outside the three-point line flags the shot as long; one inside the
			// arc gives false.
			bool isLongPass = Singleton<Stage>.Instance.IsInsideThreePointLine(state.shootfutureposition) ? false : true;
			state.isLongPass = isLongPass;
			state.behaviour = this.charBehavID;
			state.turn = GameManager.Instance.state.turn;
			state.time = GameTime.local;
			state.position = pos.YZero();
			state.yaw = animationInventory.yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null; // no-scale...
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			state.shootmarked = stat.shootMarked;
			state.ballPos = shootFuturePosition;
			state.mecanim = null; // set next
			state.charanim = null; // set next

			// The notification goes out with null animation names. The names, the input lock and
			// the target position are set afterward, and the state is then sent with
			// SendCharacterStateImmediately.
			NotifyStateChanged(true);

			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;

			// Input stays disabled for the length of the chosen left or right clip.
			DisableInputForSeconds(GetAnimLength(state.mecanim));

			var charanim = CharacterAnimation.Find(this.character.table.bodyShape, this.character.state.mecanim);

			Vector3 st_root = charanim.GetRootPosition(charanim.clip.length);
			st_root.Scale(Vector3.zero);
			st_root = VectorEx.LocalToWorldPoint(this.character.transform.position, this.state.yaw, st_root);
			state.targetPosition = st_root; 

			// 마지막 root position 계산..
			CharacterAnimation ca = CharacterAnimation.Find(character.table.bodyShape, state.charanim);
			// The end target is the world position at the clip's end for this yaw, and this is the
			// value that gets sent.
			state.targetPosition =  ca.GetWorldPositionByAnimEnd(character, state.yaw);

			// ball - 
			animationInventory.SetStateCategory();

			// Records the shot's start on the local clock just before the state is sent.
			this.character.m_fStartShootingTime = GameTime.local;
			character.SendCharacterStateImmediately(state);

			// The reset comes last because every step above reads the selected category from the
			// inventory.
			animationInventory.Reset();
		}

		public override void ProcessSingleBehaviour()
		{
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }

            if (m_Fix_ProcessSingleBehaviour != null)
                m_Fix_ProcessSingleBehaviour.Call(this);


            Vector3 dir = rim.position.YZero() - position.YZero();
			float yawDegree = VectorEx.SignedAngle(dir, this.moveInput);
			float toRimAngle = Vector3.Angle(dir, Singleton<Stage>.Instance.rim.position.YZero());
			float toRimMag = Vector3.Distance(Singleton<Stage>.Instance.rim.position.YZero(), position.YZero());

			bool isLeft = yawDegree < 0;
			if (isLeft)
				animationInventory.SetCategory("drivein_spinjumpshot_left");
			else
				animationInventory.SetCategory("drivein_spinjumpshot_right");

			// ball - 
			Vector3 shootFuturePosition = animationInventory.GetHandPositionInWorld(this.rim.position);
			shootFuturePosition = Singleton<Stage> .Instance.ZBoundStage(this.character,shootFuturePosition);
			state.shootfutureposition = animationInventory.GetRootPositionInWorld();


			bool isLongPass = Singleton<Stage>.Instance.IsInsideThreePointLine(state.shootfutureposition) ? false : true;

			// The shoot request goes out before the state is filled. It uses the adjusted hand
			// position both as the target and as the ball animation search point, together with
			// the inventory's ball-out time.
			this.SendShootRequest(true,new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, animationInventory.ballOutTime, isLongPass,
				shootFuturePosition,0f), new BallAnimationSearch(shootFuturePosition));

			state.behaviour = this.charBehavID;
			state.turn = GameManager.Instance.state.turn;
			state.time = GameTime.local;
			state.position = position.YZero();
			state.yaw = animationInventory.yaw;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = null; // no-scale...
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = 0;
			// Unlike the multi path, the state is notified with the animation names already set
			// and with no target position or input lock.
			NotifyStateChanged();

			animationInventory.Reset();
		}
		#endregion
	}
}
