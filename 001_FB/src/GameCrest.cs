/*
 * Builds a crest panel context from the fixed value 64, a prefab and one parent path.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class GameCrestContext : UIContext {
	public GameCrestContext() : 
			base(64, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameCrest.prefab", new string[]{"FBGame_Main/BP"})
	{
	}
}

public class GameCrest : FEUIBehaviour {



}
