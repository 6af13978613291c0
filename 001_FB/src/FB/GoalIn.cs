/*
 * Shows the GoalIn notice, passing 2.0 as its time, when this phase is enabled; the coroutine then
 * ends at once.
 */
using System.Collections;

namespace FB
{
    public class GoalIn : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.GoalIn; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.Show("GoalIn", 2.0f);
            yield break;
        }
    }
}
