/*
 * A diving catch variant that reports its own behaviour id, never reports a collision, and sizes
 * its capsule from the global diving hand radius. It keeps the base catch logic and swaps in its
 * own animation setup.
 */
using UnityEngine;

namespace FB
{
	/// <summary>
	/// Diving catch
	/// </summary>
	public class DivingSmash : Divingcatch
	{
		#region variables
		private static LuaInterface.LuaFunction m_Hook_Initialize = null;
		private static LuaInterface.LuaFunction m_Fix_Initialize;

		public override	CharacterBehaviour.ID	charBehavID			{ get { return CharacterBehaviour.ID.DivingSmash; } }
		public override bool					isCollided			{ get { return false; } }
		public override float					capsuleRadius		{ get { return this.stat.global.divingHandRadius; } }
		/// <summary>
		/// The category is set to the id's name, which matches the key under which
		/// SetAnimationInventory stores its single item, before base.Initialize runs.
		/// </summary>
		public override bool Initialize()
		{
			if (m_Hook_Initialize != null)
				return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);

			if (m_Fix_Initialize != null)
				m_Fix_Initialize.Call(this);

			SetAnimationInventory();
			animationInventory.SetCategory(this.charBehavID.ToString());

			return base.Initialize ();
		}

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

				animationInventory.AddItemToInventory( this.charBehavID.ToString(), "dynamic_catch", 0, 1);
			}
		}
		#endregion
	}
}
