/*
 * A pass variant for throws longer than 8 units that needs a receiver. It picks a clip by the
 * receiver's angle and scales vertical root motion so the clip starts from the character's current
 * height.
 */
using UnityEngine;
using LuaInterface;
namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class ReboundPass : Pass
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.ReboundPass; }
		}
		
		protected override Vector3 characterStatePosition
		{
			get{return this.position;}
		}
		
		protected override Vec3 characterStateRootAnimScale
		{
			get
			{
				return GetRootAnimScale();
			}
		}
		
		protected override bool AdditionalCondition(float distance)
		{
			if (distance > 8.0f)			// 비거리가 일정 이상만 적용할 수 있다.
			{
				return true;
			}
			return false;
		}
		
		public override bool CanBehaviour()
		{
			return base.CanBehaviour() && FindReceiver(this.character) != null;
		}
		
		protected override string SelectPassAnimation(BallBehaviour.PassType passType, float receiverAngle, int level, out bool isTurn, Character character)
		{
			isTurn = false;

			string animName;
			// Boundary angles such as exactly 45, -45, 135 or ±180 match no range and fall through
			// to the left clip.
			if (receiverAngle > -45 && receiverAngle < 45)
			{
				animName = "pass_reboundpass_front";
			}
			else if (receiverAngle > 45 && receiverAngle < 135)
			{
				animName = "pass_reboundpass_right";
			}
			else if ((receiverAngle < -135 && receiverAngle > -180) || receiverAngle > 135 && receiverAngle < 180)
			{
				animName = "pass_reboundpass_back";
			}
			else
			{
				animName = "pass_reboundpass_left";
			}
			return animName;
		}
		
		public override Vec3 GetRootAnimScale()
		{
			float lastHeight = 0;
			
			lastHeight = character.position.y;
			CharacterAnimation anim = CharacterAnimation.Find(character.table.bodyShape, state.charanim);
			float curHeight = anim.rootPosition.Evaluate(0).y;
			
			// Ratio of the current height to the clip's first-frame root height: a character at y
			// 2.0 with the clip root at 1.0 gives 2.0. A clip height of zero or less keeps the
			// scale at 1.
			float ry = curHeight > 0 ? (lastHeight / curHeight) : 1.0f;
			
			return new Vector3(1.0f, ry, 1.0f);
		}
	}
}
