using UnityEngine;
using System.Collections;

namespace FB
{
    /// <summary>The opening cinematic; the host waits its duration before the jump ball.</summary>
    public class Opening : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.Opening; } }

        bool showing;

        public override IEnumerator OnEnableCoroutine()
        {
            CinematicController cinematic = Singleton<GameManager>.Instance.cinematic;
            yield return StartCoroutine(cinematic.SetOpeningCinema());
            cinematic.SetupConfigurationForCinematic(true);
            showing = true;
            yield return new WaitForSeconds(cinematic.Play());
            OnDisable();
        }

        /// <summary>The host's opening may end before the cinematic does (its enable coroutine is then stopped): the court, ball and characters come back either way.</summary>
        void OnDisable()
        {
            if (showing)
            {
                showing = false;
                Singleton<GameManager>.Instance.cinematic.SetupConfigurationForCinematic(false);
            }
        }
    }
}
