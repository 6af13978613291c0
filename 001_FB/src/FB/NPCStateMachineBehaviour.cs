/*
 * On entering a state, turns the GameObject name into a number by stripping NPC, every 0 and
 * (Clone), so NPC03(Clone) becomes 3, and sets the Animator Index parameter.
 */
using UnityEngine;

namespace FB
{
    public class NPCStateMachineBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            string name = animator.gameObject.name;
            name = name.Replace("NPC", string.Empty);
            name = name.Replace("0", string.Empty);
            name = name.Replace("(Clone)", string.Empty);

            animator.SetInteger("Index", int.Parse(name));
        }
    }
}
