/*
 * Game phase for live play: enabling it calls HideAll on the notifies, turns the control UI on,
 * and finishes in the same frame.
 */
using System.Collections;

namespace FB
{
    public class Playing : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.Playing; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.HideAll();
            Singleton<GameManager>.Instance.ui.SetControlUI(true);
            yield break;
        }
    }
}
