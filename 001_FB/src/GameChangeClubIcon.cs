/*
 * Club icon picker window: Open plays its intro tweens, takes the GameChangeClubIconContext and
 * hands the selected icon name to the Lua Open method; Close plays the exit tweens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameChangeClubIcon : FEWINUIBehaviour
{
    public LuaTarget luaTarget;
    private GameChangeClubIconContext wContext;
    public override void Open()
    {
        base.Open();
        CommonFunc.DoTween("ChangeClubIconIn", "ChangeClubIconColIn");
        wContext = context as GameChangeClubIconContext;

        //初始化选择为当前头像 并为每一个按钮添加回调
        luaTarget.InvokeLuaMethod("Open", wContext.SelectIconName);
    }

    public override void Close()
    {
        base.Close();
        CommonFunc.DoTween("ChangeClubIconOut", "ChangeClubIconColOut");
    }
}
