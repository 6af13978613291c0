/*
 * Entering the MatchWaiting phase switches off the control UI and hides all notices, then ends its
 * coroutine at once.
 */
using System.Collections;

namespace FB
{
    /// <summary>Until every player has loaded: no control, no notices.</summary>
    public class MatchWaiting : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.MatchWaiting; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.SetControlUI(false);
            Singleton<GameManager>.Instance.ui.commons.notifies.HideAll();
            // Nothing is awaited, so both UI changes take effect on the coroutine's first step.
            yield break;
        }
    }
}
