using UnityEngine;
using System.Collections;

namespace FB
{
    /// <summary>The opening cinematic; the host waits its duration before the jump ball.</summary>
    public class Opening : GameBehaviour
    {
        public override ID gameBehavID { get { return ID.Opening; } }

        public override IEnumerator OnEnableCoroutine()
        {
            CinematicController cinematic = Singleton<GameManager>.Instance.cinematic;
            yield return StartCoroutine(cinematic.SetOpeningCinema());
            cinematic.SetupConfigurationForCinematic(true);
            yield return new WaitForSeconds(cinematic.Play());
            cinematic.SetupConfigurationForCinematic(false);
        }
    }
}
