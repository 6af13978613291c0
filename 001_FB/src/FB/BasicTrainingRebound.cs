/*
 * Runs a rebound drill: the helper holds the ball, waits WAITING_TIME seconds, shows a
 * SHOOT_TIME-second countdown above its head and then shoots, and the user must catch the rebound.
 * wasShoot links the methods: Update sets it when the helper shoots, GetAsRebound counts success
 * when the user holds the ball in the Rebound state, and a pickup by helper or user, or a rebound
 * animation ending without an owned ball, raises OnFailed and clears it. OnEnable moves the shared
 * countdown UI under the helper and disables a ball animation lookup by name; OnExit hides the
 * countdown and re-enables the lookup. Apart from the ProgressTask override, each method lets a
 * set static Lua hook replace it and otherwise runs the m_Fix_ function before its own body.
 */
namespace FB
{
    using LuaInterface;
    using System;
    using UnityEngine;

    public class BasicTrainingRebound : BasicTrainingBehaviour
    {
        /// <summary>
        /// Seconds spent in ShootReady; it is reset to 0 on the frame the shot fires.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// When non-empty, this name is passed to DisableBallAnimFind on enable.
        /// </summary>
        public string fixedBallAnimtionName;
        /// <summary>
        /// Length of the countdown; for example, 0.5 s elapsed shows 3, 1.2 s shows 2 and 2.1 s
        /// shows 1, and the shot fires once 3 s have elapsed.
        /// </summary>
        private const float SHOOT_TIME = 3f;
        /// <summary>
        /// Accumulates only while the helper holds an unshot ball and is not yet in ShootReady.
        /// </summary>
        private float waitingTime;
        private const float WAITING_TIME = 3f;
        /// <summary>
        /// Never changed here, so helperPositions[0] is always the start spot and the array needs
        /// at least one entry.
        /// </summary>
        private int helperIndex;
        public Vector3[] helperPositions;
        /// <summary>
        /// True from the helper's shot until the outcome is decided by a catch, a pickup or the end
        /// of the rebound animation.
        /// </summary>
        private bool wasShoot;
        private static LuaFunction m_Hook_OnEnable = null;
        private static LuaFunction m_Fix_OnEnable;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;
        private static LuaFunction m_Hook_CollectBallByHelper;
        private static LuaFunction m_Fix_CollectBallByHelper;
        private static LuaFunction m_Hook_GetAsRebound;
        private static LuaFunction m_Fix_GetAsRebound;
        private static LuaFunction m_Hook_PickupByUser;
        private static LuaFunction m_Fix_PickupByUser;
        private static LuaFunction m_Hook_PickupByHelper;
        private static LuaFunction m_Fix_PickupByHelper;
        private static LuaFunction m_Hook_OnExit;
        private static LuaFunction m_Fix_OnExit;

        public BasicTrainingRebound()
        {
        }

        public void CollectBallByHelper()
        {
            if (m_Hook_CollectBallByHelper != null)
            {
                object[] args = new object[] { this };
                m_Hook_CollectBallByHelper.Call(args);
            }
            else
            {
                if (m_Fix_CollectBallByHelper != null)
                {
                    m_Fix_CollectBallByHelper.Call(new object[] { this });
                }
                // Pickup mode is treated like Stay by PickupByHelper, so the helper's next pickup
                // can start a new round.
                base.helperMode = BasicTrainingBehaviour.HelperMode.Pickup;
                base.helper.GetComponent<AIControl>().OnPickup();
            }
        }

        public void GetAsRebound(string description)
        {
            if (m_Hook_GetAsRebound != null)
            {
                object[] args = new object[] { this, description };
                m_Hook_GetAsRebound.Call(args);
            }
            else
            {
                if (m_Fix_GetAsRebound != null)
                {
                    m_Fix_GetAsRebound.Call(new object[] { this, description });
                }
                // Success needs both the ball in the user's hands and the user in the Rebound
                // state; a plain pickup goes through PickupByUser instead.
                if ((base.ball.owner == base.user) && (base.user.state.behaviour == CharacterBehaviour.ID.Rebound))
                {
                    base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                    // Calls the override, so the countdown is hidden before the base class records
                    // the success.
                    this.ProgressTask(false, true);
                    this.wasShoot = false;
                }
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
                // Helper and ball start on the same spot, with the helper turned toward the rim.
                base.helper.Reset(this.helperPositions[this.helperIndex], (Singleton<Stage>.Instance.rim.position - this.helperPositions[this.helperIndex]).Yaw());
                base.SetBallPosition(this.helperPositions[this.helperIndex]);
                base.helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Loser, 0f);
                // The countdown is reparented with worldPositionStays false so that it follows the
                // helper at uiController.offset, and it stays hidden until ShootReady.
                if (base.uiController.countdown != null)
                {
                    base.uiController.countdown.transform.SetParent(base.helper.ui.transform, false);
                    base.uiController.countdown.transform.Reset();
                    base.uiController.countdown.transform.localPosition = base.uiController.offset;
                    base.uiController.countdown.gameObject.SetActive(false);
                }
                if (!string.IsNullOrEmpty(this.fixedBallAnimtionName))
                {
                    Singleton<GameManager>.Instance.animationContainer.DisableBallAnimFind(this.fixedBallAnimtionName);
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
                if (base.uiController.countdown != null)
                {
                    base.uiController.countdown.gameObject.SetActive(false);
                }
                // Re-enables the ball animation lookup that OnEnable disabled by name.
                Singleton<GameManager>.Instance.animationContainer.EnableBallAnimFind();
                base.OnExit();
            }
        }

        public override void OnAnimEnd(string curAnimStateName)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                object[] args = new object[] { this, curAnimStateName };
                m_Hook_OnAnimEnd.Call(args);
            }
            else
            {
                if (m_Fix_OnAnimEnd != null)
                {
                    m_Fix_OnAnimEnd.Call(new object[] { this, curAnimStateName });
                }
                // curAnimStateName must not be null, since Contains is called on it; the match is
                // case-sensitive on "rebound", and the miss counts only when the ball is not OWNED
                // as the animation ends.
                if (curAnimStateName.Contains("rebound") && (base.ball.state.behaviour != BallBehaviour.ID.OWNED))
                {
                    this.wasShoot = false;
                    base.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                }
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
                // Outside the Playing state the helper is only parked in Stay.
                if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.Playing)
                {
                    base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                }
                else if (base.ball.owner == base.helper)
                {
                    // Move here still lets Update's waiting timer run, because that timer only
                    // excludes ShootReady.
                    if ((base.helperMode == BasicTrainingBehaviour.HelperMode.Stay) || (base.helperMode == BasicTrainingBehaviour.HelperMode.Pickup))
                    {
                        if (!base.isCompleteTask(taskIndex))
                        {
                            base.helperMode = BasicTrainingBehaviour.HelperMode.Move;
                            // The helper recovering its own shot before the user means the rebound
                            // was missed.
                            if (this.wasShoot)
                            {
                                base.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                                this.wasShoot = false;
                            }
                        }
                    }
                }
            }
        }

        public void PickupByUser(string description)
        {
            if (m_Hook_PickupByUser != null)
            {
                object[] args = new object[] { this, description };
                m_Hook_PickupByUser.Call(args);
            }
            else
            {
                if (m_Fix_PickupByUser != null)
                {
                    m_Fix_PickupByUser.Call(new object[] { this, description });
                }
                if (base.ball.owner == base.user)
                {
                    // Picking the ball up in Pickup or CharacterMove rather than Rebound means a
                    // shot the helper had taken is counted as failed.
                    if ((base.user.state.behaviour == CharacterBehaviour.ID.Pickup) || (base.user.state.behaviour == CharacterBehaviour.ID.CharacterMove))
                    {
                        base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                        if (this.wasShoot)
                        {
                            base.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                            this.wasShoot = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the countdown before the base class records the result, so it is not left showing
        /// after success or failure.
        /// </summary>
        public override void ProgressTask(bool isFailed, bool resetPosition = false)
        {
            base.uiController.countdown.gameObject.SetActive(false);
            base.ProgressTask(isFailed, resetPosition);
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
                // Waiting phase: at 60 frames per second, about 180 frames with the ball pass
                // before the helper switches to ShootReady and turns toward the rim where it
                // stands.
                if (((base.ball.owner == base.helper) && (base.helperMode != BasicTrainingBehaviour.HelperMode.ShootReady)) && !this.wasShoot)
                {
                    this.waitingTime += Time.deltaTime;
                    if (this.waitingTime >= WAITING_TIME)
                    {
                        this.waitingTime = 0f;
                        base.helperMode = BasicTrainingBehaviour.HelperMode.ShootReady;
                        base.helper.Reset(base.helper.position, (Singleton<Stage>.Instance.rim.position - base.helper.position).Yaw());
                    }
                }
                if (base.helperMode == BasicTrainingBehaviour.HelperMode.ShootReady)
                {
                    this.elapsedTime += Time.deltaTime;
                    base.uiController.countdown.gameObject.SetActive(true);
                    int secondsLeft = Mathf.CeilToInt(SHOOT_TIME - this.elapsedTime);
                    // Comparing with the shown text makes the beep play once per whole-second
                    // change instead of every frame; the final 0 is written without a beep.
                    if (base.uiController.countdownText.text != secondsLeft.ToString())
                    {
                        if (secondsLeft > 0)
                        {
                            Sound.Play("countdown_beep_1", false);
                        }
                        base.uiController.countdownText.text = secondsLeft.ToString();
                    }
                    // The shot fires once, after which Stay and wasShoot stop both phases until
                    // the helper holds the ball again.
                    if (this.elapsedTime >= SHOOT_TIME)
                    {
                        this.elapsedTime = 0f;
                        base.helper.GetComponent<AIControl>().OnShot();
                        base.helperMode = BasicTrainingBehaviour.HelperMode.Stay;
                        this.wasShoot = true;
                        base.uiController.countdown.gameObject.SetActive(false);
                    }
                }
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Rebound;
            }
        }
    }
}
