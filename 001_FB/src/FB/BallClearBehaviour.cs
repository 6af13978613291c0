using System.Collections;

namespace FB
{
    /// <summary>(Not named BallClear: that is the RL state.) The ball changed teams in play: the new attackers must take it out past the line before they can score (Playing then clears the notice).</summary>
    public class BallClearBehaviour : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.BallClear; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.Show(Singleton<CharacterManager>.Instance.UserIsAttackTeam() ? "BallClear_Attack" : "BallClear_Defence");
            yield break;
        }
    }
}
