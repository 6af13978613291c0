/*
 * Puts a character into one of three knocked-back states: a fallback, a fall to the ground, or a
 * fall from the air. Each behaviour fills the shared state record in one pass and calls
 * NotifyStateChanged last. In single play the local call applies directly; in multiplayer the
 * Multi methods return early unless running as server. When the animation ends, control passes
 * back through skill.ProcessFBTransition, usually to CharacterMove.
 */
using UnityEngine;

namespace FB
{
	/// <summary>
	/// Fallback behaviour: the character stumbles back while facing a point. During it, block
	/// inputs can cancel it into a block move.
	/// </summary>
	public class Fallback : CharacterBehaviour
	{
		///返回角色行为类型ID
		public override ID charBehavID { get { return ID.Fallback; } }

		/// <summary>
		/// Checks every frame for an input that can cancel the fallback. Candidates are tried in a
		/// fixed order, and the first transition that returns true ends the frame. Circle input
		/// tries ShotBlock, then FastBlock, then SideBlock. Fever input is only reached if no
		/// circle transition was taken.
		/// </summary>
		private void Update()
		{
			if (circleInput)
			{
				if (character.skill.ProcessFBTransition(ID.ShotBlock, false))
					return;
				if(character.skill.ProcessFBTransition(ID.FastBlock, false))
					return;
				if(character.skill.ProcessFBTransition(ID.SideBlock, false))
					return;
			}
			if (feverInput)
			{
				if (character.skill.ProcessFBTransition(ID.BlockAndCatch, false))
					return;
				if(character.skill.ProcessFBTransition(ID.FeverVolleyballBlocking, false))
					return;
			}
		}

        /// <summary>
        /// A fallback can always start, even when the character is already in one, unlike Falldown
        /// and FalldownAir.
        /// </summary>
        public override bool CanBehaviour()
        {
            return true;
        }
		/// <summary>
		/// Plays the crash sound here, then StartFallback leads to SingleStartFallback or
		/// MultiStartFallback, which play it as well.
		/// </summary>
		public override void ProcessMultiBehaviour ()
		{
            Sound.Play("crash", character);
			StartFallback(rim.position, false);
		}

		public override void ProcessSingleBehaviour ()
		{
			StartFallback(rim.position, false); 
		}
		/// <summary>
		/// The input held as the animation ends picks the next behaviour: triangle goes to
		/// Defstance, anything else to CharacterMove.
		/// </summary>
		public override void OnAnimEnd (string animEnd)
		{
			if (triangleInput)
			{
				skill.ProcessFBTransition(ID.Defstance, false);
			}
			else
			{
				skill.ProcessFBTransition(ID.CharacterMove, false);
			}
		}

		/// <summary>
		/// Routes by game mode. keyinput is passed on only to the multiplayer path.
		/// </summary>
		public void StartFallback(Vector3 lookAt, bool keyinput=false)
		{
			if (GameModeHelper.singlePlay)
				SingleStartFallback(lookAt);
			else
				MultiStartFallback(lookAt, keyinput);
		}
		///单机模式fallback启动
		public void SingleStartFallback (UnityEngine.Vector3 lookAt)
		{
			Sound.Play("crash", character);
			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			// YZero flattens the stored position to the ground, while the yaw below is taken from
			// the full vector between lookAt and the character.
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = "fallback";
			state.charanim = "fallback";
			state.rootAnimScale = null;
			state.forceAnimPlay = true;
			state.lookTarget = 0;
			state.feverStyle = 0;
			// Every field above is written before NotifyStateChanged, so listeners see the whole
			// fallback state at once.
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged();
		}
		/// <summary>
		/// 远程模式fallback启动
		/// </summary>
		public void MultiStartFallback (Vector3 lookAt, bool keyinput)
		{
			if (!server) return;
			// Reads the transform directly, which shadows the position member for the rest of this
			// method.
			Vector3 position = transform.position;
            Sound.Play("crash", character);
			state.behaviour = ID.Fallback;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = true;
			state.lookTarget = 0;
			state.feverStyle = 0;
            state.mecanim = "fallback";
            state.charanim = "fallback";
			state.targetPosition = GetMoveStopPosition();
			// Stops the character at its current transform position before the state change goes
			// out.
			character.CharacterStop(character.transform.position);
			NotifyStateChanged();
		}
	}

	/// <summary>
	/// Falldown behaviour: the character is knocked flat on the ground, drops any ball it holds,
	/// and returns to CharacterMove when the animation ends.
	/// </summary>
	public class Falldown : CharacterBehaviour
	{
		public override ID charBehavID {
			get {
				return ID.Falldown;
			}
		}
		
		public override void OnAnimEnd (string animEnd)
		{
			skill.ProcessFBTransition(ID.CharacterMove, false);
		}
		
		/// <summary>
		/// Direction the character faces while down. The StartFalldown paths and PowerFalldow store
		/// it, and the Process methods read whatever value was stored last.
		/// </summary>
		Vector3 lookAt;
		
		/// <summary>
		/// Refuses a second falldown while one is running. Also refuses unless the match is in the
		/// Playing or BallClear state.
		/// </summary>
		public override bool CanBehaviour()
		{
			if(state.behaviour == this.charBehavID)
				return false;
			if(gameManager.state.behaviour!=GameBehaviour.ID.Playing&&gameManager.state.behaviour!=GameBehaviour.ID.BallClear)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Unlike the StartFalldown paths, this does not call DropTheBall or set ballPos. It still
		/// records whether this character owns the ball and an upward ball velocity of 4.
		/// </summary>
		public override void ProcessMultiBehaviour ()
		{
            if (!server)
                return;
            // Blocks the character's input for 1.5 seconds, starting from the fall.
            DisableInputForSeconds(1.5f);
			Vector3 position = transform.position;
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
            Sound.Play("crash", character);
			state.behaviour = ID.Falldown;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			// Records whether this character held the ball when it fell.
			state.success = ball.owner == character;
			state.ballVelocity = new Vector3(0, 4, 0);
			state.mecanim = "falldown_ground";
			state.charanim = "falldown_ground";
			state.targetPosition = GetMoveStopPosition();
			character.CharacterStop(character.transform.position);
			NotifyStateChanged();
		}
		
		public override void ProcessSingleBehaviour ()
		{
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
            Sound.Play("crash", character);
			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = "falldown_ground";
			state.charanim = "falldown_ground";
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged();
		}
		/// <summary>
		/// 抛球处理
		/// </summary>
        public void DropTheBall()
        {
            if (ball.owner == character)
                ball.SendPhysicsBallRequest(charID, GameTime.local + 0.1f, ID.Stun, position.YZero() + new Vector3(0, 1.5f, 0), new Vector3(0, 4, 0));
        }
		/// <summary>
		/// 发送falldown请求
		/// </summary>
		public void StartFalldown(Vector3 _lookAt)
		{
			if(GameModeHelper.singlePlay)
				SingleStartFalldown(_lookAt);
			else
				MultiStartFalldown(_lookAt);
		}
		
		/// <summary>
		/// Single-play fall using the default falldown_ground clip. Stores the look target first,
		/// because the yaw below is computed from it.
		/// </summary>
		public void SingleStartFalldown (Vector3 _lookAt)
		{
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
			lookAt = _lookAt;
            Sound.Play("crash", character);
			DropTheBall();
			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = "falldown_ground";
			state.charanim = "falldown_ground";
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged();
		}

		/// <summary>
		/// Has no server check, so it runs the full server-style falldown in either mode. The
		/// ball's start point and velocity, (0, 1.5, 0) above ground and (0, 4, 0), match the
		/// DropTheBall request.
		/// </summary>
		public void PowerFalldow(Vector3 _lookAt)
		{
            DisableInputForSeconds(1.5f);
			Vector3 position = transform.position;
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
			lookAt = _lookAt;
            Sound.Play("crash", character);
			DropTheBall();
			state.behaviour = ID.Falldown;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			state.success = ball.owner == character;
			// ballPos is the same point DropTheBall launches from, so the state agrees with the
			// physics request.
			state.ballPos = position.YZero() + new Vector3(0, 1.5f, 0);
			state.ballVelocity = new Vector3(0, 4, 0);
			state.mecanim = "falldown_ground";
			state.charanim = "falldown_ground";
			state.targetPosition = GetMoveStopPosition();
			character.CharacterStop(character.transform.position);
			NotifyStateChanged();
		}
		
		/// <summary>
		/// 远程模式falldown启动
		/// </summary>
		public void MultiStartFalldown(Vector3 _lookAt)
		{
			// Clients return here, so only the server starts a falldown and sends out the new
			// state.
			if (!server) return;
            DisableInputForSeconds(1.5f);
			Vector3 position = transform.position;
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
            Sound.Play("crash", character);
			lookAt = _lookAt;
			DropTheBall();
			state.behaviour = ID.Falldown;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.feverStyle = 0;
			state.success = ball.owner == character;
			state.ballPos = position.YZero() + new Vector3(0, 1.5f, 0);
			state.ballVelocity = new Vector3(0, 4, 0);
			state.mecanim = "falldown_ground";
			state.charanim = "falldown_ground";
			state.targetPosition = GetMoveStopPosition();
			character.CharacterStop(character.transform.position);
			NotifyStateChanged();
		}

		/// <summary>
		/// Same routing as StartFalldown, but the caller picks the animation clip.
		/// </summary>
		public void StartFalldown(Vector3 _lookAt,string clips)
		{
            if (GameModeHelper.singlePlay)
                SingleStartFalldown(_lookAt, clips);
            else
                MultiStartFalldown(_lookAt, clips);
		}
		
		public void SingleStartFalldown (Vector3 _lookAt,string clips)
		{
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
			lookAt = _lookAt;
            Sound.Play("crash", character);
			DropTheBall();
			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			// The caller's clip name goes to both the mecanim and charanim fields, in place of
			// falldown_ground.
			state.mecanim = clips;
			state.charanim = clips;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged();
		}
		
		
		/// <summary>
		/// 远程模式falldown启动
		/// </summary>
		public void MultiStartFalldown(Vector3 _lookAt, string clips)
		{
			if (!server) return;
			DisableInputForSeconds(1.5f);
			Vector3 position = transform.position;
            gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
            Sound.Play("crash", character);
			lookAt = _lookAt;
			DropTheBall();
			state.behaviour = ID.Falldown;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			state.yaw = (lookAt - position).Yaw();
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.rootAnimScale = null;
			state.lookTarget = 0;
			state.success = ball.owner == character;
			state.ballPos = position.YZero() + new Vector3(0, 1.5f, 0);
			state.ballVelocity = new Vector3(0, 4, 0);
			state.mecanim = clips;
			state.charanim = clips;
			state.targetPosition = GetMoveStopPosition();
			character.CharacterStop(character.transform.position);
			NotifyStateChanged();
		}
		
		
		/// <summary>
		/// Each time this component is disabled, for example when the behaviour is switched off,
		/// the character becomes invincible by calling StartInvincible(1).
		/// </summary>
		void OnDisable()
		{
            character.StartInvincible(1);
		}
	}
	
	/// <summary>
	/// 天上被打下来
	/// </summary>
	public class FalldownAir : CharacterBehaviour
	{
        public override ID charBehavID
        {
            get { return ID.FalldownAir; }
        }

        /// <summary>
        /// Blocks a repeat while already falling. The Playing and BallClear check applies only when
        /// GameModeHelper.isNotMainMode is false; otherwise the fall is allowed in any match state.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (state.behaviour == charBehavID)
                return false;
            if(!GameModeHelper.isNotMainMode)
            {
                if (gameManager.state.behaviour != GameBehaviour.ID.Playing && gameManager.state.behaviour != GameBehaviour.ID.BallClear)
                    return false;
            }
            return true;
        } 

		public override void OnAnimEnd (string animEnd)
		{
			skill.ProcessFBTransition(ID.CharacterMove, false);
		}
		
		public override void ProcessMultiBehaviour ()
		{
			StartFalldownAir();
		}
		
		public override void ProcessSingleBehaviour ()
		{
			StartFalldownAir();
		}

		/// <summary>
		/// Clip name shared by the start methods and GetRootAnimScale. It must be set before
		/// GetRootAnimScale runs.
		/// </summary>
		string anim = "falldown_air";
		/// <summary>
		/// Resets the clip and plays both sounds before the mode split, so either path uses
		/// falldown_air.
		/// </summary>
		public void StartFalldownAir()
		{
            anim = "falldown_air";
            Sound.Play("crash", character);
            gameManager.npcController.mcu.PlaySound("FallDown", MCU.Voice.Type.Null);
			
			if(GameModeHelper.singlePlay)
                SingleStartFalldownAir();
			else
                MultiStartFalldownAir();
		}

		/// <summary>
		/// Scales the clip's vertical root motion so the fall starts at the character's real
		/// height. The scale is the current y divided by the clip's root y at time 0. Example: y =
		/// 3 and clip height = 2 give (1, 1.5, 1). If the clip height is 0 or below, the ratio is 1
		/// and the clip plays unscaled.
		/// </summary>
		public override Vec3 GetRootAnimScale()
		{
			var h = 0f;
            h = character.position.y;
            var ca = CharacterAnimation.Find(character.table.bodyShape, anim);
            var clipHeight = ca.rootPosition.Evaluate(0f).y;
            var ratio = clipHeight > 0 ? (h / clipHeight) : 1;
            return new Vector3(1, ratio, 1);
		}
		
		public void SingleStartFalldownAir()
		{
            // Releases a held ball at once, with no delay. It is tagged with this behaviour's ID
            // and uses the same start point and upward velocity as a ground falldown.
            if (ball.owner == character)
                ball.SendPhysicsBallRequest(charID, GameTime.local, charBehavID, position.YZero() + new Vector3(0, 1.5f, 0), new Vector3(0, 4, 0));
			state.behaviour = charBehavID;
			state.turn = gameManager.state.turn;
			state.position = position.YZero();
			// Keeps the current facing, since an air fall has no look target.
			state.yaw = character.yaw;
			state.time = GameTime.local;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim = anim;
			state.charanim = anim;
			state.rootAnimScale = GetRootAnimScale();
			// forceAnimPlay is false here, while Fallback sets it true.
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.targetPosition = GetMoveStopPosition();
			NotifyStateChanged();
		}

        public void MultiStartFalldownAir()
        {
            if (!server) return;
            // Input stays blocked for 2 seconds, longer than the 1.5 seconds used for a ground
            // falldown.
            DisableInputForSeconds(2f);

            if (ball.owner == character)
                ball.SendPhysicsBallRequest(charID, GameTime.local, charBehavID, position.YZero() + new Vector3(0, 1.5f, 0), new Vector3(0, 4, 0));

            state.behaviour = ID.FalldownAir;
            state.turn = gameManager.state.turn;
            state.position = position.YZero();
            state.yaw = character.yaw;
            state.time = GameTime.local;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = GetRootAnimScale();
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.ballPos = position.YZero() + new Vector3(0, 1.5f, 0);
            state.ballVelocity = new Vector3(0, 4, 0);
            state.mecanim = anim;
            state.charanim = anim;
            state.targetPosition = GetMoveStopPosition();
            character.CharacterStop(character.transform.position);
            // Sends the finished state on this character's client channel before the local change
            // notification.
            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged();
        }
    }
}
