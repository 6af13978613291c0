/// <summary>
/// 球员饰品：向服务器取某个皮肤的饰品信息（GetOrnamentInfo），交给 Lua 的饰品界面显示
/// </summary>
public class FE_GamePlayerAccessoryTool
{
    static FE_GamePlayerAccessoryTool _instance;
    public static FE_GamePlayerAccessoryTool Instance
    {
        // Created on first access and reused afterwards.
        get { return _instance ?? (_instance = new FE_GamePlayerAccessoryTool()); }
    }

    public void GetOrnamentInfo(int skinID)
    {
        // The reply text goes to Lua unparsed, with the skin id, as a PlayerAccessory_ShowInfo
        // event through Game.EventSendMessage.
        HttpModule.instance.CommonAccess("GetOrnamentInfo", skinID, null, (text) =>
        {
            LuaFramework.Util.CallMethod("Game", "EventSendMessage", "PlayerAccessory_ShowInfo", skinID, text);
        });
    }
}
