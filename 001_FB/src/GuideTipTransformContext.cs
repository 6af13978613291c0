/*
 * Pairs the GuideTip prefab path with "FBGame_Main/TOP" when building its WUIContext base.
 */
using UnityEngine;

public class GuideTipTransformContext : WUIContext
{

    public GuideTipTransformContext()
        : base("assets/fblobby/res/prefab/popwin/popwiniii/GuideTip.prefab", new string[]{"FBGame_Main/TOP"})
    {

    }
}
