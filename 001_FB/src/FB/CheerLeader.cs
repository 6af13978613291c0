/*
 * Drives a court-side Animator from game and ball events for the character it is tied to.
 * Initialize must run before the handlers, because it stores the owner whose team every later
 * check reads. It also clones the UI's nametag template beside the template, and SetNametag
 * toggles that clone. OnGameStateChanged fires Ready at a jump ball, and fires Cheer only on a
 * goal by the owner's team. OnBallStateChanged keeps Attack true only while a character of that
 * team owns the ball.
 */
using UnityEngine;

namespace FB
{
    /// <summary>
    /// A player's cheerleader at the court side: cheers when her team scores, gets ready at the
    /// jump ball, and dances while her team has the ball.
    /// </summary>
    public class CheerLeader : MonoBehaviour
    {
        public Character ownerCharacter;
        public GameObject modelobj;
        public string modelName;
        public string path;
        private UICheerLeaderNametag nametag;

        /// <summary>
        /// The Animator is looked up on every access, so a model assigned after Initialize is still
        /// found. With no model, the Animator on this object is used.
        /// </summary>
        Animator animator { get { return modelobj != null ? modelobj.GetComponent<Animator>() : GetComponent<Animator>(); } }

        public void Initialize(Character owner)
        {
            ownerCharacter = owner;
            GameObject nametagObject = Singleton<GameManager>.Instance.ui.cheerLeaderNametagObj;
            if (nametagObject != null)
            {
                // When the UI has no template, no nametag is made, and SetNametag then does
                // nothing.
                GameObject obj = Instantiate<GameObject>(nametagObject);
                // Passing false keeps the clone's local position, rotation and scale as they were,
                // rather than its world placement, under the template's own parent.
                obj.transform.SetParent(nametagObject.transform.parent, false);
                nametag = obj.GetComponent<UICheerLeaderNametag>();
                if (nametag != null)
                {
                    nametag.Initialize(owner);
                }
            }
        }

        public void SetTransform(Vector3 position, Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;
        }

        public void SetNametag(bool active)
        {
            if (nametag != null)
            {
                nametag.gameObject.SetActive(active);
            }
        }

        public void OnGameStateChanged(GameState gameState)
        {
            if (gameState.behaviour == GameBehaviour.ID.Jumpball)
            {
                animator.SetTrigger("Ready");
            }
            else if (gameState.behaviour == GameBehaviour.ID.GoalIn && gameState.attackTeam == ownerCharacter.team)
            {
                animator.SetTrigger("Cheer");
            }
        }

        public void OnBallStateChanged(BallState ballState)
        {
            // Any behaviour other than OWNED, or an ID that finds no character, gives null here
            // and so clears Attack.
            Character owner = ballState.behaviour == BallBehaviour.ID.OWNED ? Character.GetByID(ballState.charID) : null;
            animator.SetBool("Attack", owner != null && owner.team == ownerCharacter.team);
        }
    }
}
