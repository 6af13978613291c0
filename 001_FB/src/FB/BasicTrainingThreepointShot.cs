/*
 * Runs a three-point drill: on enable the user gets the Winner status effect, the ball is placed
 * randomly through SetBallPositionRandomly(0) and stage objects are toggled. In ProgressTask only
 * shots flagged threePoint on the Ball singleton advance the task; a two-pointer only shows
 * descriptionWhen2PointShot. Both methods let a set static Lua hook replace them and otherwise run
 * the m_Fix_ function first.
 */
namespace FB
{
    using LuaInterface;

    public class BasicTrainingThreepointShot : BasicTrainingBehaviour
    {
        public string descriptionWhen2PointShot;
        public string descriptionWhen3PointShot;
        private static LuaFunction m_Hook_ProgressTask = null;
        private static LuaFunction m_Fix_ProgressTask;
        private static LuaFunction m_Hook_OnEnable;
        private static LuaFunction m_Fix_OnEnable;

        public BasicTrainingThreepointShot()
        {
        }

        protected override void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                object[] args = new object[] { this };
                m_Hook_OnEnable.Call(args);
            }
            else
            {
                if (m_Fix_OnEnable != null)
                {
                    m_Fix_OnEnable.Call(new object[] { this });
                }
                base.OnEnable();
                base.user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner, 0f);
                base.SetBallPositionRandomly(0);
                Singleton<Stage>.Instance.SetActiveStageObjects(false, true, false);
            }
        }

        public override void ProgressTask(bool isFailed, bool isReset)
        {
            if (m_Hook_ProgressTask != null)
            {
                object[] args = new object[] { this, isFailed, isReset };
                m_Hook_ProgressTask.Call(args);
            }
            else
            {
                if (m_Fix_ProgressTask != null)
                {
                    m_Fix_ProgressTask.Call(new object[] { this, isFailed, isReset });
                }
                // The shot type is read from Singleton<Ball> rather than base.ball.
                if (Singleton<Ball>.Instance.state.threePoint)
                {
                    base.ProgressTask(isFailed, isReset);
                    // The three-point text appears only while task 0 is still open after progress,
                    // so the shot that completes it shows no text.
                    if (!base.isCompleteTask(0))
                    {
                        base.uiController.basicTrainingDialogue.ShowDescription(this.descriptionWhen3PointShot);
                    }
                }
                else
                {
                    // A two-pointer never reaches base.ProgressTask, so isFailed and isReset have
                    // no effect here.
                    base.uiController.basicTrainingDialogue.ShowDescription(this.descriptionWhen2PointShot);
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.ThreePointFreeThrow;
            }
        }
    }
}
