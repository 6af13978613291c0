/*
 * Sets up the dunk drill by running the base setup, then placing the ball at random for task 0,
 * marking the user as Winner and turning on the stage colliders.
 */
using UnityEngine;

using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingDunk : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Dunk; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetBallPositionRandomly(0);
            user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
            // Only the in-game colliders (rim and backboard) are turned on.
            Singleton<Stage>.Instance.SetActiveColliders(true);
        }
    }
}
