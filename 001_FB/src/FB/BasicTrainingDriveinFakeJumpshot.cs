/*
 * Runs a fake-jump-shot drive-in drill: the ball starts at a random spot and the user gets the
 * Winner effect. RecoverFever fills the user's fever gauge to its maximum.
 */
using UnityEngine;

using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingDriveinFakeJumpshot : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.DriveinFakeJumpShot; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetBallPositionRandomly(0);
            user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
        }

        public void RecoverFever()
        {
            Character.user.skill.fever.MaximumFever();
        }
    }
}
