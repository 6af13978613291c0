/*
 * Describes the rank panel screen. Both constructors pass the base UIContext the same UI type,
 * prefab path and one-entry path array; the two-argument form also records a tab index and a
 * position index.
 */
using UnityEngine;

public class RankPanelContext : UIContext
{
    public int tabIndex;
    public int positionIndex;

    public RankPanelContext() : base(UIType.RankPanel, "assets/fblobby/res/prefab/functionpanel/gamesecondui/RankPanel.prefab", new string[] { "FBGame_Main/BP" }, 0f, null)
    {
    }

    public RankPanelContext(int _index1, int _index2)
        : base(UIType.RankPanel, "assets/fblobby/res/prefab/functionpanel/gamesecondui/RankPanel.prefab", new string[] { "FBGame_Main/BP" }, 0f, null)
    {
        tabIndex = _index1;
        positionIndex = _index2;
    }
}
