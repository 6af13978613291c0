/*
 * Game phase for a shot clock violation: enabling it shows the ShotclockViolation notice with a
 * duration argument of 2.0 and finishes at once.
 */
using System.Collections;

namespace FB
{
    public class ShotclockViolation : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.ShotclockViolation; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.Show("ShotclockViolation", 2.0f);
            yield break;
        }
    }
}
