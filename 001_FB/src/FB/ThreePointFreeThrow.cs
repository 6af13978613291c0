/*
 * Runs a three-point free-throw shot that is always flagged to succeed, and lets a cross (pass)
 * press turn it into a pass. Each start reopens a window. A cross press inside that window is
 * remembered, and when the server gets the animation's "cancel" event, it sends a shoot-cancel
 * request and tries to switch to a pass. If no press came, that event just closes the window, so
 * later presses are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FB
{
	public class ThreePointFreeThrow : Shoot
	{
		bool isPressed;
		
		public override CharacterBehaviour.ID	charBehavID { get { return CharacterBehaviour.ID.ThreePointFreeThrow; } }
		protected override		string			anim { get { return "threepoint_freethrow";	} }
		
		public override bool forceToSuccess { get { return true; } }
		
		public override bool Initialize()
		{
			SetAnimationInventory();
			
			return base.Initialize();
		}
		
		/// <summary>
		/// Builds the inventory once, or clears and rebuilds it when reset is true, and registers
		/// the single animation under the behaviour ID's name.
		/// </summary>
		public override void SetAnimationInventory(bool reset = false)
		{
			if(animationInventory == null || reset == true)
			{
				if(animationInventory == null)
				{
					animationInventory = new AnimationInventory();
				}
				else
				{
					animationInventory.Reset();
				}
				
				this.animationInventory.Initialize(this.character, charBehavID, AnimationInventory.StyleType.Default, this.charBehavID.ToString());
				
				this.animationInventory.AddItemToInventory(this.charBehavID.ToString(), this.anim);
			}
		}
		
		/// <summary>
		/// Only latches the press; the "cancel" animation event consumes it later.
		/// </summary>
		public override void OnCrossInputChanged (bool _passInput)
		{
			if(_passInput && beforeCancelEvent && !isPressed)
			{
				isPressed = true;
			}
		}
		
		public override void OnAnimEvent( string evt )
		{
			if(server == false) return;
			
			switch ( evt )
			{
			case "cancel":
				if(isPressed)
				{
					isPressed = false;
					ShootCancelReq _send = new ShootCancelReq();
					
					_send.charID = charID;
		
					Messenger.Send<ShootCancelReq>(11000u, _send);
					
					// When the transition succeeds, the method returns before beforeCancelEvent is
					// cleared.
					if(character.skill.ProcessFBTransition(CharacterBehaviour.ID.Pass) == true)
					{
						character.effect.Play ( "" );
						character.skill.fever.Restore( );
						return;
					}
				}
				
				beforeCancelEvent = false;
				break;
			}
		}
		
		public override bool CanBehaviour()
		{
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
				return false;
			
			// Characters of the two listed types skip the team check; every other character must
			// belong to the attacking team.
			if (character.charType != CharacterType.USER_ORIGINAL
				&& character.charType != CharacterType.AI_TRAINING 
				&& character.team != Singleton<GameManager>.Instance.state.attackTeam)
				return false;
				
			return IsWithinCorrectArea();
		}
		
		bool beforeCancelEvent = true;
		
		void StartThreePointFreeThrow()
		{
			beforeCancelEvent = true;
		}
		
		public override void ProcessSingleBehaviour ()
		{
			StartThreePointFreeThrow();
			
			base.ProcessSingleBehaviour();
		}
		
		public override void ProcessMultiBehaviour()
		{
			StartThreePointFreeThrow();
			base.ProcessMultiBehaviour();
			
			// Fever input stays off for the length of the current state's animation.
			this.DisableFeverInputForSeconds( this.GetAnimLength( this.state.mecanim ) );
		}
	}
}
