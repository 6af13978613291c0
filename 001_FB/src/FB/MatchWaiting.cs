using System.Collections;

namespace FB
{
    /// <summary>Until every player has loaded: no control, no notices.</summary>
    public class MatchWaiting : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.MatchWaiting; } }

        public override IEnumerator OnEnableCoroutine()
        {
            gameManager.ui.SetControlUI(false);
            notifies.HideAll();
            yield break;
        }
    }
}
