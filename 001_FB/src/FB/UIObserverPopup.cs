/*
 * Base class for observer popups. Initialize asks the subclass to build elements for the home team
 * and then for the away team, and gives each call that team's template object and parent
 * transform.
 */
using UnityEngine;

namespace FB
{
    public abstract class UIObserverPopup : MonoBehaviour
    {

        [Header("Home")]
        public GameObject home;
        public Transform homeParent;

        [Header("Away")]
        public GameObject away;
        public Transform awayParent;

        public void Initialize()
        {
            CreateElements((int)TEAM.HOME, home, homeParent);
            CreateElements((int)TEAM.AWAY, away, awayParent);
        }

        protected abstract void CreateElements(int team, GameObject original, Transform parent);

    }
}
