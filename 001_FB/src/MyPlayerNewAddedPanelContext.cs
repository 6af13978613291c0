/*
 * Describes the new player popup; all four constructors use the same prefab and POP parent.
 * Callers set a character id, an id with an experience time, or a reward list with an optional
 * after-call, and fields they do not set keep their defaults of 0 or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPlayerNewAddedPanelContext : WUIContext
{
    public List<RewardData> heroList;
    public int charID;

    public int experienceTime;

    public System.Action afterCall;

    /// <summary>
    /// FE_GameMyCharacters passes its CurrentSkinID here.
    /// </summary>
    public MyPlayerNewAddedPanelContext(int _charID)
        :base("assets/fblobby/res/prefab/popwin/popwiniii/NewPlayerPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
        charID = _charID;
    }

    public MyPlayerNewAddedPanelContext(List<RewardData> _heroList, System.Action _afterCall = null) 
        : base("assets/fblobby/res/prefab/popwin/popwiniii/NewPlayerPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
        heroList = _heroList;
        afterCall = _afterCall;
    }

    public MyPlayerNewAddedPanelContext(int _charID, int _time)
        : base("assets/fblobby/res/prefab/popwin/popwiniii/NewPlayerPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
        charID = _charID;
        experienceTime = _time;
    }

    public MyPlayerNewAddedPanelContext()
        : base("assets/fblobby/res/prefab/popwin/popwiniii/NewPlayerPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
