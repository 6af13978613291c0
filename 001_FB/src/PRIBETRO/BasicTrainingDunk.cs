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
            // The backboard and hoop are hidden and only the in-game collider stays active.
            Singleton<Stage>.Instance.SetActiveStageObjects(backboard: false, hoop: false, inGameCollider: true);
        }
    }
}
