/*
 * UI context for the story character selection panel, id 24, with its prefab path and parent path.
 */
using UnityEngine;
using CHSocket;

public class StorySelectCharacterContext : UIContext
{
	public StorySelectCharacterContext() : base(24, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/StorySelectCharacter.prefab", new string[] { "FBGame_Main/BP" }, 0, null)
	{
	
	}
}
