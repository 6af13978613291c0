/*
 * Reuses all Pass logic unchanged, only reporting its own behaviour ID.
 */
using UnityEngine;
using LuaInterface;
namespace FB
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class ReinforcedPass : Pass
	{
		public override CharacterBehaviour.ID charBehavID
		{
	        	get { return CharacterBehaviour.ID.ReinforcedPass; }
		}
	}
}
