/*
 * Runs a passing drill: the helper stands at a set position facing the rim on the user's team,
 * passes to the user when allowed, and the user's pass back completes the task unless it was a
 * long pass. isAvailablePass is the shared flag: PickupByHelper and Update set it while the ball
 * is away from the user, and Update uses it up by ordering the helper's pass. Each method lets its
 * static Lua hook replace it when one is set, otherwise runs the m_Fix_ function, if present, and
 * then its own body.
 */
namespace FB
{
    using LuaInterface;
using UnityEngine;

    public class BasicTrainingPass : BasicTrainingBehaviour
    {
        /// <summary>
        /// True means the helper will pass to the user on the next Update; OnEnable clears it, and
        /// so does the frame that orders the pass.
        /// </summary>
        private bool isAvailablePass;
        /// <summary>
        /// Nothing in this class changes this index, so it stays 0 and helperPositions needs at
        /// least one entry.
        /// </summary>
        private int helperIndex;
        public Vector3[] helperPositions;
        private static LuaFunction m_Hook_OnEnable = null;
        private static LuaFunction m_Fix_OnEnable;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_ProgressTaskAsPassByUser;
        private static LuaFunction m_Fix_ProgressTaskAsPassByUser;
        private static LuaFunction m_Hook_PickupByHelper;
        private static LuaFunction m_Fix_PickupByHelper;
        private static LuaFunction m_Hook_OnExit;
        private static LuaFunction m_Fix_OnExit;

        public BasicTrainingPass()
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
                // The base set-up runs first, then the flag is cleared so no pass left over from
                // an earlier run fires.
                this.isAvailablePass = false;
                base.SetBallPosition(base.startBallPosition);
                // The helper's yaw comes from the vector from its position to the rim, so it
                // starts facing the basket.
                base.helper.Reset(this.helperPositions[this.helperIndex], (Singleton<Stage>.Instance.rim.position - this.helperPositions[this.helperIndex]).Yaw());
                CharacterManager.ChangeCharacterTeam(base.helper, base.user.team);
            }
        }

        public override void OnExit()
        {
            if (m_Hook_OnExit != null)
            {
                object[] args = new object[] { this };
                m_Hook_OnExit.Call(args);
            }
            else
            {
                if (m_Fix_OnExit != null)
                {
                    m_Fix_OnExit.Call(new object[] { this });
                }
                // Uses the parameterless overload to put the ball back before the base class
                // exits.
                this.SetBallPosition();
                base.OnExit();
            }
        }

        public void PickupByHelper(int taskIndex)
        {
            if (m_Hook_PickupByHelper != null)
            {
                object[] args = new object[] { this, taskIndex };
                m_Hook_PickupByHelper.Call(args);
            }
            else
            {
                if (m_Fix_PickupByHelper != null)
                {
                    m_Fix_PickupByHelper.Call(new object[] { this, taskIndex });
                }
                // A pass is armed only when the ball is away from the user, none is already
                // pending and the task is still open; a complete task ignores pickups.
                if (((base.ball.owner != base.user) && !this.isAvailablePass) && !base.isCompleteTask(taskIndex))
                {
                    this.isAvailablePass = true;
                    base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                }
            }
        }

        public void ProgressTaskAsPassByUser(int taskIndex)
        {
            if (m_Hook_ProgressTaskAsPassByUser != null)
            {
                object[] args = new object[] { this, taskIndex };
                m_Hook_ProgressTaskAsPassByUser.Call(args);
            }
            else
            {
                if (m_Fix_ProgressTaskAsPassByUser != null)
                {
                    m_Fix_ProgressTaskAsPassByUser.Call(new object[] { this, taskIndex });
                }
                // Only passes thrown by the user count; a long pass raises OnFailed, and any other
                // pass counts as success with positions reset.
                if (base.ball.passSender == base.user)
                {
                    if (base.ball.state.IsLongPass())
                    {
                        base.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                    }
                    else
                    {
                        base.ProgressTask(false, true);
                    }
                }
            }
        }

        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Update != null)
                {
                    m_Fix_Update.Call(new object[] { this });
                }
                // Trace while the user lacks the ball: a frame in Stay with no pass pending sets
                // the flag, the next frame orders OnPass and clears it, so a pass order goes out
                // every other frame until the user owns the ball.
                if (this.isAvailablePass && (base.ball.owner != base.user))
                {
                    base.helper.GetComponent<AIControl>().OnPass(base.user);
                    this.isAvailablePass = false;
                    base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                }
                else if ((base.helperMode == BasicTrainingBehaviour.HelperMode.Stay) && ((base.ball.owner != base.user) && !this.isAvailablePass))
                {
                    this.isAvailablePass = true;
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Pass;
            }
        }
    }
}
