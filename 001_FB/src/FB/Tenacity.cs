/*
 * Starts a near shot from the character's current height and has no Lua hooks. CanBehaviour allows
 * it unless the current behaviour is in Define.TENACITY_EXCEPT_BEHAV. Both process methods share
 * StartTenacity, which fills state with the "tenacity" clip. In single play it then sends a
 * NEAR_SHOT request; in multiplayer it stores the shot data in state instead.
 */
using UnityEngine;

namespace FB
{
	public class Tenacity : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.Tenacity; }
		}
		
		/// <summary>
		/// The inventory is built before the base Initialize, whose result is returned.
		/// </summary>
		public override bool Initialize()
		{
			SetAnimationInventory();

			return base.Initialize();
		}

		/// <summary>
		/// Built once, or cleared and rebuilt on reset. The category is the name of the behaviour
		/// ID.
		/// </summary>
		public override void SetAnimationInventory(bool reset = false)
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

                //Animation name
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { charBehavID.ToString() });
				
				animationInventory.AddItemToInventory(charBehavID.ToString(), "tenacity");
			}
		}
		public override bool CanBehaviour()
		{
			bool result = false;
			if (Define.TENACITY_EXCEPT_BEHAV.Contains(character.state.behaviour) == false)
			{
				result = true;
			}

			return result;
		}
		/// <summary>
		/// Scales root motion on y so the clip's starting root height matches the character's
		/// current height. For example, a height of 1.2 with a clip root of 0.8 gives 1.5. If the
		/// clip is missing or its root is at or below zero, the scale stays 1.
		/// </summary>
		public override Vec3 GetRootAnimScale()
		{
			Vector3 animScale = new Vector3();
			animScale = Vector3.one;

			//Get current character position
			float currentCharPosY = character.position.y;

			CharacterAnimation eachAnim = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);
			if (eachAnim != null)
			{
				//Get root position in animation clip
				float animRootPosY = eachAnim.rootPosition.Evaluate(0.0f).y;
				
				//Calculate anim scale for adjusting to be in rim
				float scaleYValue = (animRootPosY > 0) ? (currentCharPosY / animRootPosY) : 1;
				animScale.y = scaleYValue;
			}

			return (Vec3)animScale;
		}

		public override void ProcessMultiBehaviour()
		{
			StartTenacity();
		}

		public override void ProcessSingleBehaviour()
		{
			StartTenacity();
		}

		private void StartTenacity()
		{
			animationInventory.SetCategory(charBehavID.ToString());
			float yaw = animationInventory.CalcYaw(rim.position);
            // A three-point position is passed on as the long-shot flag in both paths.
            bool islong = character.IsThreePoint();
			state.behaviour = charBehavID;
			state.turn = GameManager.Instance.state.turn;
			state.time = GameTime.local;
			state.position = (Vec3)position.YZero();
			state.velocity = (Vec3)Vector3.zero;
			state.charanim = animationInventory.name;
			state.mecanim = animationInventory.name;
			state.targetVelocity = (Vec3)Vector3.zero;
			state.yaw = yaw;
			state.rootAnimScale = GetRootAnimScale();
			state.lookTarget = 0;
			state.feverStyle = animationInventory.feverStyle;
			state.targetPosition = (Vec3)GetMoveStopPosition();

			// The shot's ball position is the hand position taken from the inventory.
			Vector3 correctBallPosition = animationInventory.GetHandPositionInWorld();



			//Send Shoot request
			if (GameModeHelper.singlePlay == true)
			{
				BallAnimationSearch searchCondition = new BallAnimationSearch(correctBallPosition);
				float requestBallOutTime = animationInventory.ballOutTime;
                SendShootRequest(true, new ShootRequest(BallBehaviour.Type.NEAR_SHOT, requestBallOutTime, islong, correctBallPosition, animationInventory.cancelTime), searchCondition);
				
			}
			else
			{
				// Multiplayer stores the shot details in state, stops the character where it
				// stands, and records the ball-out and shot start times.
				state.shootmarked = stat.shootMarked;
				state.ballPos = (Vec3)correctBallPosition;
				state.shootfutureposition = (Vec3)animationInventory.GetRootPositionInWorld();
				state.isLongPass = islong;
				character.CharacterStop(character.transform.position);
                character.m_fBallOutTime = animationInventory.ballOutTime;
                character.m_fRealBallOutTime = GameTime.local + animationInventory.ballOutTime;
				animationInventory.SetStateCategory();
                character.m_fStartShootingTime = GameTime.local;
			}
			NotifyStateChanged();
			// Reset comes after every inventory read.
			animationInventory.Reset();
		}
	}
}
