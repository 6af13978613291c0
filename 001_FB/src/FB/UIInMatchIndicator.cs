using UnityEngine;

namespace FB
{
    /// <summary>
    /// Markers on the court under the match: the ball owner's ring, the direct-pass letters over
    /// the teammates, and the landing spot of a fever manual three-point shot.
    /// </summary>
    public class UIInMatchIndicator : Singleton<UIInMatchIndicator>
    {
        public GameObject ownerRing;
        public GameObject[] directPassMarkers = new GameObject[0];
        public GameObject floorMarking;

        /// <summary>The ring follows the ball's owner, and is hidden while nobody holds it.</summary>
        public void OnBallStateChanged(BallState ballState)
        {
            Character owner = ballState.behaviour == BallBehaviour.ID.OWNED ? Character.GetByID(ballState.charID) : null;
            if (ownerRing != null)
            {
                ownerRing.SetActive(owner != null);
                if (owner != null)
                {
                    ownerRing.transform.SetParent(owner.transform, false);
                }
            }
            if (floorMarking != null && ballState.behaviour != BallBehaviour.ID.SHOOT)
            {
                floorMarking.SetActive(false);
            }
        }

        public void OnCharacterStateChanged(Character character)
        {
            if (ownerRing != null && ownerRing.activeSelf && ownerRing.transform.parent == character.transform)
            {
                ownerRing.transform.localPosition = Vector3.zero;
            }
        }

        public void InitializeDirectPass(DirectPass.IdentificationNumber number)
        {
            if ((int)number < directPassMarkers.Length)
            {
                directPassMarkers[(int)number].SetActive(true);
            }
        }

        public void DestroyDirectPass()
        {
            for (int i = 0; i < directPassMarkers.Length; i++)
            {
                directPassMarkers[i].SetActive(false);
            }
        }

        /// <summary>Marks on the floor where the shooter's ball will come down.</summary>
        public void FeverManualThreepointshot_Floormarking(BallState ballState, Character character)
        {
            if (floorMarking != null)
            {
                floorMarking.SetActive(true);
                floorMarking.transform.position = Singleton<Stage>.Instance.rim.position.YZero();
            }
        }
    }
}
