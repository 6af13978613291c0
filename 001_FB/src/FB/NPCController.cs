using UnityEngine;

namespace FB
{
    /// <summary>
    /// The people around the players: the referee, who tosses the jump ball from the centre
    /// circle (the ball rides in his hand until then), the announcer (MCU) and the cheerleaders,
    /// who hear of the players' actions through here.
    /// </summary>
    public class NPCController : MonoBehaviour
    {
        public GameObject MCU;
        public MCU mcu;
        public Animator referee;
        public Transform hand;
        public Vector3 jumpballPosition = Vector3.zero;
        public Vector3 restPosition = new Vector3(8.0f, 0.0f, 0.0f);

        public bool Initialize()
        {
            if (mcu == null && MCU != null)
            {
                mcu = MCU.GetComponent<MCU>();
            }
            if (mcu == null)
            {
                mcu = gameObject.AddComponent<MCU>();
            }
            return true;
        }

        /// <summary>The referee steps into the centre circle, facing the home basket.</summary>
        public void SetUp()
        {
            if (referee != null)
            {
                referee.gameObject.SetActive(true);
                referee.transform.position = jumpballPosition;
                referee.transform.rotation = Quaternion.identity;
            }
        }

        public void StartJumpball()
        {
            if (referee != null)
            {
                referee.SetTrigger("Jumpball");
            }
        }

        public void AttachToHand(Transform ball)
        {
            Transform parent = hand != null ? hand : (referee != null ? referee.transform : transform);
            ball.SetParent(parent, false);
            ball.localPosition = Vector3.zero;
        }

        /// <summary>Once the ball is in play the referee walks off to the side line.</summary>
        public void OnGameStateChanged(GameState gameState)
        {
            if (referee != null && gameState.behaviour == GameBehaviour.ID.Playing)
            {
                referee.transform.position = restPosition;
            }
        }

        public void OnCharacterStateChanged(CharacterState state, Character character)
        {
            Singleton<GameManager>.Instance.cheerLeaderManager.OnCharacterStateChanged(state, character);
        }
    }
}
