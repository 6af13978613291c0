/*
 * Runs a block drill in which the helper holds the ball at a set spot, counts down three seconds
 * over its head and then shoots, and the user has to block the shot. Update moves the helper from
 * Stay to ShootReady and then to Move. The public handlers for block, pickup, animation end and
 * task progress read and clear the shared helperMode and wasShoot flags. wasShoot stays true from
 * the shot until the attempt is settled; if the ball reaches the user or helper first, OnFailed is
 * raised. ProgressTask queues one delayed position reset, and Update does not start a new
 * countdown while it is pending.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingBlock : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.ShotBlock; } }

        float elapsedTime = 0;
        const float SHOOT_TIME = 3;
        float waitingTime = 0;
        const float WAITING_TIME = 3;
        public Vector3[] helperPositions;
        int helperIndex = 0;
        float moveElapsedTime = 0;
        bool wasShoot = false;
        Coroutine positionResetWaitingCoroutine = null;

        protected override void OnEnable()
        {
            base.OnEnable();
            helperMode = HelperMode.Stay;
            // The helper faces the rim: its yaw comes from the vector running from its spot to the
            // rim position.
            helper.Reset(helperPositions[helperIndex], (Singleton<Stage>.Instance.rim.position - helperPositions[helperIndex]).Yaw());
            SetBallPosition(helperPositions[helperIndex]);
            helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Loser);
            // The countdown is parented to the helper's UI with a fixed local offset, so it
            // follows the helper, and it stays hidden until ShootReady.
            if (uiController.countdown != null)
            {
                uiController.countdown.transform.SetParent(helper.ui.transform, false);
                uiController.countdown.transform.Reset();
                uiController.countdown.transform.localPosition = uiController.offset;
                uiController.countdown.gameObject.SetActive(false);
            }
            ignoreResetPosition = true;
        }

        void Update()
        {
            // Requiring no pending reset keeps a countdown from starting while the reset coroutine
            // is still about to move everyone.
            if (ball.owner == helper && helperMode == HelperMode.Stay && positionResetWaitingCoroutine == null)
            {
                helperMode = HelperMode.ShootReady;
                helper.Reset(helper.position, (Singleton<Stage>.Instance.rim.position - helper.position).Yaw());
            }

            if(helperMode == HelperMode.ShootReady)
            {
                elapsedTime += Time.deltaTime;
                uiController.countdown.gameObject.SetActive(true);
                // The shown digit is the remaining time rounded up: 0.4 s elapsed shows 3 and 2.1
                // s shows 1. The beep plays only when the digit changes to a positive value, so it
                // sounds three times.
                int count = Mathf.CeilToInt(SHOOT_TIME - elapsedTime);
                if(uiController.countdownText.text != count.ToString())
                {
                    if(count > 0) Sound.Play("countdown_beep_1");
                    uiController.countdownText.text = count.ToString();
                }
                // The timer is cleared and wasShoot is marked before the AI shoots. Switching to
                // Move stops this branch until a pickup sets Stay again.
                if (elapsedTime >= SHOOT_TIME)
                {
                    elapsedTime = 0;
                    wasShoot = true;
                    helper.GetComponent<AIControl>().OnShot();
                    helperMode = HelperMode.Move;
                    uiController.countdown.gameObject.SetActive(false);
                }
            }
        }

        public void ProgressTaskbyBlock(string description)
        {
            // A block counts only when the ball state names the user and the user's behaviour is a
            // Block action. Clearing wasShoot keeps the later pickup from reporting a failure.
            if (ball.state.charID == user.charID && user.state.behaviour.IsAction(CharacterState.ActionType.Block))
            {
                ProgressTask(false, true);
                uiController.basicTrainingDialogue.ShowDescription(description);
                wasShoot = false;
            }
        }

        /// <summary>
        /// After positionResetDelay, unless the base progressCoroutine is running, this puts the
        /// user back and places the helper and ball together at a random preset spot. Clearing the
        /// handle lets Update arm the next countdown.
        /// </summary>
        IEnumerator PositionResetWaiting()
        {
            yield return new WaitForSeconds(positionResetDelay);
            if (progressCoroutine != null) yield break; 
            SetUserPosition();
            // The integer overload of Random.Range excludes its upper bound, so the index always
            // falls inside helperPositions.
            int helperPositionIndex = Random.Range(0, helperPositions.Length);
            SetHelperPosition(helperPositions[helperPositionIndex]);
            helper.GetComponent<AIControl>().OnIdle();
            SetBallPosition(helperPositions[helperPositionIndex]);
            positionResetWaitingCoroutine = null;
        }

        public void PickupByUser(string description)
        {
            if(ball.owner == user)
            {
                CharacterManager.ChangeCharacterTeam(helper, CharacterState.Team.Home);
                uiController.basicTrainingDialogue.ShowDescription(description);
                helperMode = HelperMode.Stay;
                // A shot that was not blocked before the user got the ball is counted as a failed
                // attempt.
                if(wasShoot)
                {
                    Invoke(BasicTrainingEvents.OnFailed);
                    wasShoot = false;
                }
            }
        }

        /// <summary>
        /// The countdown is hidden first. Any pending reset is stopped before a new one starts, so
        /// only one reset waits at a time.
        /// </summary>
        public override void ProgressTask(bool isFailed, bool resetPosition = false)
        {
            uiController.countdown.gameObject.SetActive(false);
            base.ProgressTask(isFailed, resetPosition);
            if (positionResetWaitingCoroutine != null) StopCoroutine(positionResetWaitingCoroutine);
            positionResetWaitingCoroutine = StartCoroutine(PositionResetWaiting());
        }

        public override void OnAnimEnd(string curAnimStateName)
        {
            // A block animation that ends without user success fails the attempt at once. wasShoot
            // is cleared so the following pickup does not raise OnFailed a second time.
            if (curAnimStateName.Contains("block") && user.state.success == false)
            {
                wasShoot = false;
                Invoke(BasicTrainingEvents.OnFailed);
            }
        }

        public void CollectBallByHelper()
        {
            helperMode = HelperMode.Pickup;
            helper.GetComponent<AIControl>().OnPickup();
        }

        public void PickupByHelper(int taskIndex)
        {
            // Catches are accepted only in Stay or Pickup, so a catch while the helper is in
            // ShootReady or Move is ignored.
            if (ball.owner == helper && (helperMode == HelperMode.Stay || helperMode == HelperMode.Pickup))
            {
                if (!isCompleteTask(taskIndex))
                {
                    // Returning to Stay lets Update start the next countdown now that the helper
                    // owns the ball.
                    helperMode = HelperMode.Stay;
                    if (wasShoot)
                    {
                        Invoke(BasicTrainingEvents.OnFailed);
                        wasShoot = false;
                    }
                }
            }
        }

        /// <summary>
        /// All coroutines, timers and flags are cleared before base.OnExit, so the next OnEnable
        /// starts from a clean state.
        /// </summary>
        public override void OnExit()
        {
            StopAllCoroutines();
            helper.GetComponent<AIControl>().OnIdle();
            helperMode = HelperMode.Stay;
            positionResetWaitingCoroutine = null;
            elapsedTime = 0;
            waitingTime = 0;
            wasShoot = false;
            moveElapsedTime = 0;
            if (uiController.countdown != null)
            {
                uiController.countdown.gameObject.SetActive(false);
            }
            ignoreResetPosition = false;
            base.OnExit();
        }
    }
}
