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
            // The backboard and hoop are hidden and only the in-game collider stays active for the
            // layup.
            Singleton<Stage>.Instance.SetActiveStageObjects(backboard: false, hoop: false, inGameCollider: true);
        }
    }
}
