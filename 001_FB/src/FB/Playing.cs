using System.Collections;

namespace FB
{
    public class Playing : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.Playing; } }

        public override IEnumerator OnEnableCoroutine()
        {
            notifies.HideAll();
            gameManager.ui.SetControlUI(true);
            yield break;
        }
    }
}
