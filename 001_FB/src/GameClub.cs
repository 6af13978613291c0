/*
 * Club panel behaviour: the lifecycle overrides pass straight to FEUIBehaviour, and only the open
 * and stop animations add work, restarting the GameClubIn and GameClubOut tweens after the base
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class GameClub : FEUIBehaviour
{

    public override void UIAwake()
    {
        base.UIAwake();
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Reopen()
    {
        base.Reopen();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        HOTween.Restart("GameClubIn");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        HOTween.Restart("GameClubOut");
    }
}
