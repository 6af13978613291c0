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

        /// <summary>The client that simulates the ball's owner tells the host once the owner holds it outside the three-point line (the host reads BallClearReq on 10100 and goes on to Playing).</summary>
        void Update()
        {
            Character owner = Singleton<Ball>.Instance.owner;
            if (owner != null && owner.server && owner.team == Singleton<GameManager>.Instance.state.attackTeam
                && Singleton<Stage>.Instance.IsInsideThreePointZone(owner.transform.position))
            {
                Messenger.Send<BallClearReq>(10100u, new BallClearReq { charID = owner.charID });
                enabled = false;
            }
        }
    }
}
