/*
 * Carries the data for a popup context that loads the hero attribute detail prefab into the
 * FBGame_Main/POP layer. Its constructors set either a character with its previous and current
 * levels, or a level-up list with an optional callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResultHeroAttributeAddDetailContext : WUIContext
{
	public int charID = 0;
	public int preLevel = 0;
	public int curLevel = 0;
	public List<ResultLevelUpData> levelUpDataList = null;
	public System.Action callBack = null;

	public GameResultHeroAttributeAddDetailContext () :
		base ("assets/fblobby/res/prefab/popwin/myresult/MyHeroAttributeAddDetailPanel.prefab", new string[] {"FBGame_Main/POP"})
	{
	}

	public GameResultHeroAttributeAddDetailContext (int _charID, int _preLevel, int _curLevel) :
		base ("assets/fblobby/res/prefab/popwin/myresult/MyHeroAttributeAddDetailPanel.prefab", new string[] {"FBGame_Main/POP"})
	{
		charID = _charID;
		preLevel = _preLevel;
		curLevel = _curLevel;
	}

	/// <summary>
	/// This form leaves charID and both levels at 0.
	/// </summary>
	public GameResultHeroAttributeAddDetailContext (List<ResultLevelUpData> _list, System.Action _callBack = null) :
		base ("assets/fblobby/res/prefab/popwin/myresult/MyHeroAttributeAddDetailPanel.prefab", new string[] {"FBGame_Main/POP"})
	{
		levelUpDataList = _list;
		callBack = _callBack;
	}
}
