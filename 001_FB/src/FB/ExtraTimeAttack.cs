/*
 * On enable, this game behaviour hides the control UI and shows the ExtraTimeAttack notice,
 * passing 3.0 as its duration. The coroutine then ends at once without waiting.
 */
using System.Collections;

namespace FB
{
    /// <summary>Overtime after a tie: a new jump ball follows.</summary>
    public class ExtraTimeAttack : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.ExtraTimeAttack; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.SetControlUI(false);
            Singleton<GameManager>.Instance.ui.commons.notifies.Show("ExtraTimeAttack", 3.0f);
            yield break;
        }
    }
}
