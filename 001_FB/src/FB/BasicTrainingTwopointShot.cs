/*
 * Scores a shot drill through Progress: success comes from the behaviour recorded on the ball
 * state rather than from the caller's argument, and the progress message key from whether the shot
 * was a three-pointer. OnEnable gives the user the Winner status effect after the base set-up.
 * Both methods let a set static Lua hook replace them and otherwise run the m_Fix_ function first.
 */
namespace FB
{
    using LuaInterface;
    using System;

    public class BasicTrainingTwopointShot : BasicTrainingBehaviour
    {
        public string threePointKey;
        public string twoPointKey;
        private static LuaFunction m_Hook_Progress = null;
        private static LuaFunction m_Fix_Progress;
        private static LuaFunction m_Hook_OnEnable;
        private static LuaFunction m_Fix_OnEnable;

        public BasicTrainingTwopointShot()
        {
        }

        /// <summary>
        /// The isFailed argument reaches only the Lua functions; the body always overwrites it.
        /// </summary>
        public void Progress(bool isFailed)
        {
            if (m_Hook_Progress != null)
            {
                object[] args = new object[] { this, isFailed };
                m_Hook_Progress.Call(args);
            }
            else
            {
                if (m_Fix_Progress != null)
                {
                    m_Fix_Progress.Call(new object[] { this, isFailed });
                }
                // Shoot and JumpShotSide count as success, and any other recorded behaviour counts
                // as a failure.
                if ((base.ball.state.charBehaviour == CharacterBehaviour.ID.Shoot) || (base.ball.state.charBehaviour == CharacterBehaviour.ID.JumpShotSide))
                {
                    isFailed = false;
                }
                else
                {
                    isFailed = true;
                }
                // The key is set before base.ProgressTask runs, and the position is always reset.
                this.progressKey = base.ball.state.threePoint ? this.threePointKey : this.twoPointKey;
                base.ProgressTask(isFailed, true);
            }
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
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Shoot;
            }
        }
    }
}
