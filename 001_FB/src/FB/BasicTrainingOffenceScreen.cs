/*
 * Runs an offence-screen drill in which a supporter character travels between shootPositions and
 * shoots once it holds the ball, while team membership is switched around the user. Each of the
 * five behaviour methods first checks its static Lua hook: a non-null hook replaces the whole
 * body, otherwise the matching m_Fix_ function, if set, runs before the C# logic. Update steers
 * the supporter every frame, and Beachcombing and FollowIfSupporterHasABall react to who owns the
 * ball. OnAnimEvent ends an attempt on a rim hit or goal by calling ProgressTask, which idles both
 * AI characters and puts the teams back. positionIndex is the shared state: whichever method picks
 * a new spot writes it, and Update reads it to aim the shot.
 */
namespace FB
{
    using LuaInterface;
    using UnityEngine;

    public class BasicTrainingOffenceScreen : BasicTrainingBehaviour
    {
        /// <summary>
        /// Set to true in Beachcombing when an incomplete task finds the ball away from the user;
        /// nothing in this class sets it back to false.
        /// </summary>
        private bool canPass;
        /// <summary>
        /// Index into shootPositions of the supporter's current target; it starts at 0 and is
        /// replaced through RandomEx.SelectNewIndex, which is given the previous index.
        /// </summary>
        private int positionIndex;
        /// <summary>
        /// Update indexes this array on most frames, so it needs at least one entry before the
        /// behaviour runs.
        /// </summary>
        public Vector3[] shootPositions;
        /// <summary>
        /// Static Lua entry points shared by every instance; each Hook, when set, takes over its
        /// method entirely, and each Fix runs ahead of the C# body.
        /// </summary>
        private static LuaFunction m_Hook_Update = null;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_OnAnimEvent;
        private static LuaFunction m_Fix_OnAnimEvent;
        private static LuaFunction m_Hook_FollowIfSupporterHasABall;
        private static LuaFunction m_Fix_FollowIfSupporterHasABall;
        private static LuaFunction m_Hook_ProgressTask;
        private static LuaFunction m_Fix_ProgressTask;
        private static LuaFunction m_Hook_Beachcombing;
        private static LuaFunction m_Fix_Beachcombing;

        public BasicTrainingOffenceScreen()
        {
        }

        /// <summary>
        /// Does nothing once the task at taskIndex is complete; otherwise the outcome depends on
        /// the ball's owner, and an owner that is neither supporter nor helper only affects
        /// canPass.
        /// </summary>
        public void Beachcombing(int taskIndex)
        {
            if (m_Hook_Beachcombing != null)
            {
                object[] args = new object[] { this, taskIndex };
                m_Hook_Beachcombing.Call(args);
            }
            else
            {
                if (m_Fix_Beachcombing != null)
                {
                    m_Fix_Beachcombing.Call(new object[] { this, taskIndex });
                }
                if (!base.isCompleteTask(taskIndex))
                {
                    if (base.ball.owner != base.user)
                    {
                        this.canPass = true;
                    }
                    if (base.ball.owner == base.supporter)
                    {
                        // The user joins the supporter's team here; ProgressTask later moves the
                        // supporter to the user's opponentTeam, so teams go back to normal after
                        // each attempt.
                        CharacterManager.ChangeCharacterTeam(base.user, base.supporter.team);
                        this.positionIndex = RandomEx.SelectNewIndex<Vector3>(this.shootPositions, this.positionIndex);
                        base.supporterMode = BasicTrainingBehaviour.HelperMode.Move;
                        // This target has YZero applied, whereas the arrival branch in Update
                        // passes the raw shootPositions entry.
                        base.supporter.GetComponent<AIControl>().OnMove(this.shootPositions[this.positionIndex].YZero());
                    }
                    else if (base.ball.owner == base.helper)
                    {
                        // With the helper holding the ball, ball, helper and supporter are all
                        // returned to their set positions.
                        base.SetBallPosition();
                        base.SetHelperPosition();
                        base.SetSupporterPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Following starts only while the supporter owns the ball; OnAnimEvent and ProgressTask
        /// are what stop it.
        /// </summary>
        public void FollowIfSupporterHasABall()
        {
            if (m_Hook_FollowIfSupporterHasABall != null)
            {
                object[] args = new object[] { this };
                m_Hook_FollowIfSupporterHasABall.Call(args);
            }
            else
            {
                if (m_Fix_FollowIfSupporterHasABall != null)
                {
                    m_Fix_FollowIfSupporterHasABall.Call(new object[] { this });
                }
                if (base.ball.owner == base.supporter)
                {
                    base.StartFollowing();
                }
            }
        }

        public override void OnAnimEvent(string eventName)
        {
            if (m_Hook_OnAnimEvent != null)
            {
                object[] args = new object[] { this, eventName };
                m_Hook_OnAnimEvent.Call(args);
            }
            else
            {
                if (m_Fix_OnAnimEvent != null)
                {
                    m_Fix_OnAnimEvent.Call(new object[] { this, eventName });
                }
                // Only "RimCollision" and "GoalIn" end the attempt; a null name or any other event
                // leaves the drill untouched.
                string str = eventName;
                if (str != null)
                {
                    if (!(str == "RimCollision") && !(str == "GoalIn"))
                    {
                        return;
                    }
                    // isFailed is passed as true for both events, so a goal also makes
                    // ProgressTask show failedKey.
                    this.ProgressTask(true, true);
                    // This call still runs when a ProgressTask hook has replaced the body that
                    // would otherwise stop following.
                    base.StopFollowing();
                }
            }
        }

        /// <summary>
        /// Freezes both AI characters and stops following before the base class records progress,
        /// then returns the user's skill to CharacterMove and restores the teams.
        /// </summary>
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
                base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                // With supporterMode at Stay, the next Update picks a new shoot spot and sends the
                // supporter there, unless the supporter holds the ball.
                base.supporterMode = BasicTrainingBehaviour.HelperMode.Stay;
                base.helper.GetComponent<AIControl>().OnIdle();
                base.supporter.GetComponent<AIControl>().OnIdle();
                base.StopFollowing();
                base.ProgressTask(isFailed, isReset);
                if (isFailed)
                {
                    // The failure text is shown only for failed attempts and after the base class
                    // has handled the progress.
                    base.uiController.basicTrainingDialogue.ShowDescription(base.failedKey);
                }
                base.user.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                CharacterManager.ChangeCharacterTeam(base.supporter, base.user.opponentTeam);
                CharacterManager.ChangeCharacterTeam(base.helper, base.user.team);
            }
        }

        /// <summary>
        /// Each frame the supporter first moves to pick up the ball according to its mode; once it
        /// owns the ball it is ordered to shoot at the current spot.
        /// </summary>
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
                base.MovetoPickUp(base.supporter, base.supporterMode);
                if (base.ball.owner == base.supporter)
                {
                    base.CommandCharacterToShoot(base.supporter, this.shootPositions[this.positionIndex], base.supporterMode);
                }
                else if (base.supporterMode == BasicTrainingBehaviour.HelperMode.Stay)
                {
                    this.positionIndex = RandomEx.SelectNewIndex<Vector3>(this.shootPositions, this.positionIndex);
                    base.supporterMode = BasicTrainingBehaviour.HelperMode.Move;
                    base.supporter.GetComponent<AIControl>().OnMove(this.shootPositions[this.positionIndex].YZero());
                }
                else if ((base.supporterMode == BasicTrainingBehaviour.HelperMode.Move) && AIControlUtil.CloseEnough(base.supporter.position, this.shootPositions[this.positionIndex]))
                {
                    this.positionIndex = RandomEx.SelectNewIndex<Vector3>(this.shootPositions, this.positionIndex);
                    base.supporter.GetComponent<AIControl>().OnMove(this.shootPositions[this.positionIndex]);
                    base.supporterMode = BasicTrainingBehaviour.HelperMode.Move;
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.OffenceScreen;
            }
        }
    }
}
