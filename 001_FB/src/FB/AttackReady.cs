using System.Collections;

namespace FB
{
    /// <summary>Possession has changed hands (after a goal or a violation): the teams set up.</summary>
    public class AttackReady : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.AttackReady; } }

        public override IEnumerator OnEnableCoroutine()
        {
            ShowTeamNotice("Offense", "Defense");
            yield break;
        }
    }
}
