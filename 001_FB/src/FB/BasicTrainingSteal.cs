/*
 * Runs a steal drill in which the user, given the Winner status effect, tries to take the ball
 * from the helper; a steal by the user counts as success. After each ProgressTask a coroutine
 * waits positionResetDelay and then puts the user back at its start and the helper and ball at a
 * random helperPositions entry. ProgressTask and that coroutine share
 * positionResetWaitingCoroutine, so only one reset wait is pending at a time.
 * HoldOnShowDescriptionByHelper shows a description only while the helper is dribbling or keeping
 * the ball. Methods other than ProgressTask let a set static Lua hook replace them and otherwise
 * run the m_Fix_ function before their own body.
 */
namespace FB
{
    using LuaInterface;
    using System;
    using System.Collections;
    using UnityEngine;

    public class BasicTrainingSteal : BasicTrainingBehaviour
    {
        private int helperIndex;
        public Vector3[] helperPositions;
        /// <summary>
        /// Handle of the pending reset wait; the coroutine clears it after repositioning, and it
        /// stays set when the reset is skipped.
        /// </summary>
        private Coroutine positionResetWaitingCoroutine;
        private static LuaFunction m_Hook_OnEnable = null;
        private static LuaFunction m_Fix_OnEnable;
        private static LuaFunction m_Hook_PositionResetWaiting;
        private static LuaFunction m_Fix_PositionResetWaiting;
        private static LuaFunction m_Hook_ProgressTaskByUserSteal;
        private static LuaFunction m_Fix_ProgressTaskByUserSteal;
        private static LuaFunction m_Hook_OnPickupTransition;
        private static LuaFunction m_Fix_OnPickupTransition;
        private static LuaFunction m_Hook_HoldOnShowDescriptionByHelper;
        private static LuaFunction m_Fix_HoldOnShowDescriptionByHelper;
        private static LuaFunction m_Hook_OnExit;
        private static LuaFunction m_Fix_OnExit;

        public BasicTrainingSteal()
        {
        }

        public void HoldOnShowDescriptionByHelper(string description)
        {
            if (m_Hook_HoldOnShowDescriptionByHelper != null)
            {
                object[] args = new object[] { this, description };
                m_Hook_HoldOnShowDescriptionByHelper.Call(args);
            }
            else
            {
                if (m_Fix_HoldOnShowDescriptionByHelper != null)
                {
                    m_Fix_HoldOnShowDescriptionByHelper.Call(new object[] { this, description });
                }
                // While the helper is in Dribble or Keep the description is shown; otherwise it is
                // held back and basicTrainingManager.ResetTime is called instead.
                if ((base.helper.currentBehaviour.charBehavID == CharacterBehaviour.ID.Dribble) || (base.helper.currentBehaviour.charBehavID == CharacterBehaviour.ID.Keep))
                {
                    base.uiController.basicTrainingDialogue.ShowDescription(description);
                }
                else
                {
                    base.basicTrainingManager.ResetTime();
                }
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
                // Stops any pending PositionResetWaiting so it cannot move characters after the
                // drill has exited.
                base.StopAllCoroutines();
                // Lowers the flag that OnEnable raised, before the base class exits.
                base.ignoreResetPosition = false;
                base.OnExit();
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
                base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                base.user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner, 0f);
                base.ignoreResetPosition = true;
            }
        }

        /// <summary>
        /// The base class records the result first; any earlier wait is then stopped so the delay
        /// restarts from this call.
        /// </summary>
        public override void ProgressTask(bool isFailed, bool resetPosition = false)
        {
            base.ProgressTask(isFailed, resetPosition);
            if (this.positionResetWaitingCoroutine != null)
            {
                base.StopCoroutine(this.positionResetWaitingCoroutine);
            }
            this.positionResetWaitingCoroutine = base.StartCoroutine(this.PositionResetWaiting());
        }

        private IEnumerator PositionResetWaiting()
        {
            if (m_Hook_PositionResetWaiting != null)
            {
                object[] args = new object[] { this };
                m_Hook_PositionResetWaiting.Call(args);
                yield break;
            }
            if (m_Fix_PositionResetWaiting != null)
            {
                m_Fix_PositionResetWaiting.Call(new object[] { this });
            }
            yield return new WaitForSeconds(base.positionResetDelay);
            // If the base class still has its progress coroutine running, the repositioning is
            // skipped.
            if (base.progressCoroutine == null)
            {
                base.SetUserPosition(base.startUserPosition, base.startUserYaw);
                // The integer Range excludes its upper bound, so with three helperPositions the
                // index is 0, 1 or 2; the array must be non-empty.
                int index = UnityEngine.Random.Range(0, this.helperPositions.Length);
                // The ball goes to the same spot as the helper, so each round begins with the
                // helper able to take it.
                base.SetHelperPosition(this.helperPositions[index], base.startHelperYaw);
                base.SetBallPosition(this.helperPositions[index]);
                this.positionResetWaitingCoroutine = null;
            }
        }

        public void OnPickupTransition(string description)
        {
            if (m_Hook_OnPickupTransition != null)
            {
                object[] args = new object[] { this, description };
                m_Hook_OnPickupTransition.Call(args);
            }
            else
            {
                if (m_Fix_OnPickupTransition != null)
                {
                    m_Fix_OnPickupTransition.Call(new object[] { this, description });
                }
                // When the helper gains the ball it keeps its position but turns back to
                // startHelperYaw.
                if (base.ball.owner == base.helper)
                {
                    base.SetHelperPosition(base.helper.position, base.startHelperYaw);
                }
            }
        }

        public void ProgressTaskByUserSteal(int taskIndex)
        {
            if (m_Hook_ProgressTaskByUserSteal != null)
            {
                object[] args = new object[] { this, taskIndex };
                m_Hook_ProgressTaskByUserSteal.Call(args);
            }
            else
            {
                if (m_Fix_ProgressTaskByUserSteal != null)
                {
                    m_Fix_ProgressTaskByUserSteal.Call(new object[] { this, taskIndex });
                }
                // A steal is credited when the ball state's character id matches the user's, and
                // it completes the step with a position reset.
                if (base.ball.state.charID == base.user.charID)
                {
                    this.ProgressTask(false, true);
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Steal;
            }
        }
    }
}
