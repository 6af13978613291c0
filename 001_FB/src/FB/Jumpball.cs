using System.Collections;

namespace FB
{
    /// <summary>The tip-off. isJumpBall stays true while the tossed ball is still in its jump ball flight.</summary>
    public class Jumpball : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.Jumpball; } }

        public bool isJumpBall
        {
            get
            {
                BallState state = Singleton<Ball>.Instance.state;
                return state != null && state.behaviour == BallBehaviour.ID.SHOOT && state.animation != null && state.animation.Contains("jumpball");
            }
        }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.commons.notifies.HideAll();
            Singleton<GameManager>.Instance.ui.SetControlUI(true);
            yield break;
        }
    }
}
