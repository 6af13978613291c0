using UnityEngine;

using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingLayup : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Layup; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
            SetBallPositionRandomly(0);
            // Only the in-game colliders (rim and backboard) are turned on for the layup.
            Singleton<Stage>.Instance.SetActiveColliders(true);
        }
    }
}
