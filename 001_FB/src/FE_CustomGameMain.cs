/*
 * Relays each lifecycle hook to Lua by function name after the FEUIBehaviour base step has run;
 * destroy and close stay C#-only.
 */
using UnityEngine;
using LuaInterface;

public class FE_CustomGameMain : FEUIBehaviour
{
    FE_CustomGameMainContext wcontext;
	public LuaTarget target;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();
        // The as cast leaves wcontext null if the context is of another type; the Lua call still
        // runs.
        wcontext = context as FE_CustomGameMainContext;
        target.InvokeLuaMethod("Open");
    }

     public override void Reopen()
    {
        base.Reopen();
        target.InvokeLuaMethod("Reopen");
    }

    public override void Close()
    {
        base.Close();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        target.InvokeLuaMethod("PlayAni");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        target.InvokeLuaMethod("StopAni");
    }
}
