/*
 * Runs the fever clairvoyance shot, a range shot thrown from a single animation that is always
 * flagged as a three-pointer. Initialize builds the animation inventory under the lower-cased
 * behaviour name. The start method fills the state facing the rim. In single play it also sends
 * the shoot request itself.
 */
using UnityEngine;

namespace FB {
	// バスケフィーバー　超絶シュート
	public class FeverClairvoyanceShot : CharacterBehaviour {
		/// <summary>
		/// Lower-cased behaviour ID, used as the only inventory category key.
		/// </summary>
		private string charBehav;

		public override CharacterBehaviour.ID charBehavID {
			get { return CharacterBehaviour.ID.FeverClairvoyanceShot; }
		}

		public override bool Initialize()
		{
			charBehav	= charBehavID.ToString().ToLower();
			SetAnimationInventory();
			
			return base.Initialize();
		}
		
		public override void SetAnimationInventory (bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if(animationInventory == null)
				{
					animationInventory	= new AnimationInventory();
				}
				else
				{
					animationInventory.Reset();
				}
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { charBehav });
				animationInventory.AddItemToInventory(charBehav, "fever_clairvoyance_shot");
			}
		}
		
		/// <summary>
		/// Requires the character to own the ball and to stand within the allowed area.
		/// </summary>
		public override bool CanBehaviour()
		{
			bool result = true;
			result &= ball.IsOwner(character.charID);
			result &= IsWithinCorrectArea();
			return result;
		}
		
		public override void ProcessMultiBehaviour()
		{
			StartFeverClairvoyanceShot();
		}

		public override void ProcessSingleBehaviour ()
		{
			StartFeverClairvoyanceShot();
		}

		private void StartFeverClairvoyanceShot()
		{
			state.behaviour	= charBehavID;
			state.turn		= gameManager.state.turn;
			state.time		= GameTime.local;
			state.position	= VectorEx.YZero(position);

			state.velocity		= Vector3.zero;
			state.targetVelocity	= Vector3.zero;
			state.yaw			= animationInventory.CalcYaw(rim.position);

			state.mecanim		= animationInventory.name;
			state.charanim		= animationInventory.name;
			state.rootAnimScale	= GetRootAnimScale();

			state.lookTarget	= 0;
			state.collision		= false;
			state.ballPos		= animationInventory.GetHandPositionInWorld();

			// Single play sends a RANGE_SHOOT request at once, marked as three-point. Multiplayer
			// only sets the state category.
			if (GameModeHelper.singlePlay == true)
			{
				SendShootRequest(true,
					new ShootRequest(BallBehaviour.Type.RANGE_SHOOT,
									 animationInventory.ballOutTime,
									 true,
									 state.ballPos),
					new BallAnimationSearch(VectorEx.YZero(position)));
			}
			else
			{
				animationInventory.SetStateCategory();
			}

			state.targetPosition = GetMoveStopPosition();
			
			// キャラアニメ同期のためにここで送信
			NotifyStateChanged(false);

			// アニメーションインベントリーのアクティベートをチェック
			animationInventory.Reset();
		}
		
		public override void OnAnimEnd(string animState)
		{
			// On the server, CeremonyOnAnimEnd can take over the animation end. In that case base
			// handling is skipped.
			if (server && CeremonyOnAnimEnd())
			{
				return;
			}	
			base.OnAnimEnd(animState);
		}
	}
}	
