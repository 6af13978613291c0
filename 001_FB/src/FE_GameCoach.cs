/*
 * FE_GameCoachContext gives the UI system the number 4, the coach prefab path and the
 * FBGame_Main/BP parent path; FE_GameCoach is the panel itself. Its lifecycle overrides only call
 * the base class, and the open and stop animations each restart a named HOTween tween after the
 * base animation has run.
 */
using Holoville.HOTween;

public class FE_GameCoachContext : UIContext
{
    public FE_GameCoachContext() : base(
        4,
        "assets/fblobby/res/prefab/functionpanel/gamesecondui/GameCoach.prefab",
        new string[] { "FBGame_Main/BP" })
    { }
}


public class FE_GameCoach : FEUIBehaviour
{
    public FE_GameCoach()
    {
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Reopen()
    {
        base.Reopen();
    }

    public override void Stop()
    {
        base.Stop();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        HOTween.Restart("GameCoachIn");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        HOTween.Restart("GameCoachOut");
    }

    public override void Recovery()
    {
        base.Recovery();
    }
}
