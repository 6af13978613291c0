/*
 * Steers a character by writing a raw, unnormalized offset into its move input: toward the ball in
 * DoPickup, toward a destination in DoMove. A Lua hook can replace either method.
 */
using UnityEngine;

namespace FB
{
	internal static class AISequenceFactory
	{
		private static LuaInterface.LuaFunction m_Hook_DoPickup = null;
		private static LuaInterface.LuaFunction m_Fix_DoPickup;
		private static LuaInterface.LuaFunction m_Hook_DoMove;
		private static LuaInterface.LuaFunction m_Fix_DoMove;

		public static bool DoPickup(Character character)
		{
		    if(m_Hook_DoPickup != null)
            {
                return System.Convert.ToBoolean(m_Hook_DoPickup.Call(new object[]{character})[0]);
            }
            
            if(m_Fix_DoPickup != null)
            {
                m_Fix_DoPickup.Call(new object[]{character});
            }
                
			Ball ball = Singleton<Ball>.Instance;
			// The ball is projected onto the floor, so its height does not count toward the
			// distance.
			Vector3 ballPos = new Vector3(ball.position.x, 0.0f, ball.position.z);
			float dist = Vector3.Distance(ballPos, character.position);
			// True means the pickup is done: the character is within 0.5 units of an owned,
			// non-loose ball, and the move input is left unchanged.
			if(dist < 0.5f && ball.owner != null && !ball.IsLooseBall())
				return true;
			character.input.move = ballPos - character.position;
			return false;
		}
		
		public static void DoMove(Character character, Vector3 dest)
		{
		    if(m_Hook_DoMove != null)
            {
                m_Hook_DoMove.Call(new object[]{character, dest});
                return;
            }
            
            if(m_Fix_DoMove != null)
            {
                m_Fix_DoMove.Call(new object[]{character, dest});
            }
                
			character.input.move = dest - character.position;
		}
	}
}
