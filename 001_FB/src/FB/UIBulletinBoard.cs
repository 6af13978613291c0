using UnityEngine;

namespace FB
{
    /// <summary>The board of score pop-ups over the match.</summary>
    public class UIBulletinBoard : MonoBehaviour
    {
        public UIObserverPopupScore popUpScore;

        public bool isInitialized { get { return popUpScore != null; } }
    }
}
