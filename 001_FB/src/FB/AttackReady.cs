using System.Collections;

namespace FB
{
    /// <summary>Possession has changed hands (after a goal or a violation): the teams set up.</summary>
    public class AttackReady : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.AttackReady; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.Show(Singleton<CharacterManager>.Instance.UserIsAttackTeam() ? "Offense" : "Defense");
            yield break;
        }
    }
}
