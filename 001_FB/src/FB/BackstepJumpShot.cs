/*
 * Runs a server-driven fever move in which an attacking player first asks for a pass and, if the
 * ball arrives in time, performs a backstep jump shot. ProcessSingleBehaviour or
 * ProcessMultiBehaviour call StartBackstepJumpShot. It fires Shoot when a receive wait is active
 * and under 4 s old, and otherwise sends a throttled pass request through SendPassReq and
 * OnPassReq. OnPassReq starts the ReceiveWaitTime coroutine, which raises the give-me-the-ball
 * flags and calls CancelFever after 3 s unless a shot or a movement cancel comes first. The mode,
 * passReqStartTime and passReqWait fields carry this state between calls, and CancelFever resets
 * them and hands control to Dribble or CharacterMove.
 */
namespace FB
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class BackstepJumpShot : CharacterBehaviour
    {
        /// <summary>
        /// Animation names registered as inventory categories by SetAnimationInventory. The first
        /// two are the left and right shots chosen in Shoot, and the third is the pass-request pose
        /// set in OnPassReq. OnAnimEnd, PlayStartFx and Shoot compare against or select the same
        /// literals, so renaming an entry here means changing those strings too.
        /// </summary>
        private string[] _anim = new string[] { "fever_backstep_jumpshot_left", "fever_backstep_jumpshot_right", "backstep_quickjumpshot_passreq" };
        /// <summary>
        /// Starts at None. OnPassReq sets PassReq, ReceiveWaitTime sets ReceiveWait and Shoot sets
        /// Shoot. CancelFever, StartBackstepJumpShot after a shot, and OnDisable return it to None.
        /// </summary>
        private BackstepJumpShot.ActionMode mode;
        /// <summary>
        /// Time.realtimeSinceStartup value of the last accepted pass request, zeroed by
        /// CancelFever. The 4 s shot window in StartBackstepJumpShot and the 1 s movement grace in
        /// Update are both measured from it.
        /// </summary>
        private float passReqStartTime;
        /// <summary>
        /// Minimum gap SendPassReq enforces after passReqStartTime before it accepts another
        /// request. It starts at 0, becomes 3 s on each accepted request and 0.3 s after
        /// OnActionFail.
        /// </summary>
        private float passReqWait;
        private const float ferverCancelTime = 1f;
        private const float feverReceiveDuration = 3f;

        /// <summary>
        /// Every overridable method follows one pattern: a non-null m_Hook_ function replaces the
        /// C# body and supplies any return value, while a non-null m_Fix_ function is called with
        /// the same arguments and the C# body then runs as usual.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_PlayStartFx;
        private static LuaInterface.LuaFunction m_Fix_PlayStartFx;
        private static LuaInterface.LuaFunction m_Hook_OnDisable;
        private static LuaInterface.LuaFunction m_Fix_OnDisable;
        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
        private static LuaInterface.LuaFunction m_Hook_StartAction;
        private static LuaInterface.LuaFunction m_Fix_StartAction;
        private static LuaInterface.LuaFunction m_Hook_OnActionFail;
        private static LuaInterface.LuaFunction m_Fix_OnActionFail;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Hook_CancelFever;
        private static LuaInterface.LuaFunction m_Fix_CancelFever;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_StartBackstepJumpShot;
        private static LuaInterface.LuaFunction m_Fix_StartBackstepJumpShot;
        private static LuaInterface.LuaFunction m_Hook_SendPassReq;
        private static LuaInterface.LuaFunction m_Fix_SendPassReq;
        private static LuaInterface.LuaFunction m_Hook_OnPassReq;
        private static LuaInterface.LuaFunction m_Fix_OnPassReq;
        private static LuaInterface.LuaFunction m_Hook_ReceiveWaitTime;
        private static LuaInterface.LuaFunction m_Fix_ReceiveWaitTime;
        private static LuaInterface.LuaFunction m_Hook_Shoot;
        private static LuaInterface.LuaFunction m_Fix_Shoot;

        public BackstepJumpShot()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.BackstepJumpShot;
            }
        }

        /// <summary>
        /// Works only on the server and only for the attacking team. The ball requirement depends
        /// on mode. While waiting to receive, GetOwnedballState must return a state for this
        /// character. Otherwise the ball must be in OWNED state and GetOwnedballState must return
        /// null for this character.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                object[] args = new object[] { this };
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(args)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(new object[] { this });
            }
            if (!base.server)
            {
                return false;
            }
            if (!base.character.IsAttackTeam())
            {
                return false;
            }
            // OnDisable keeps ReceiveWait when the character switches to Receive, so this branch
            // can still apply after that switch.
            if (this.mode == BackstepJumpShot.ActionMode.ReceiveWait)
            {
                if (base.ball.GetOwnedballState(base.character.charID) == null)
                {
                    return false;
                }
            }
            else
            {
                if (base.ball.state.behaviour != BallBehaviour.ID.OWNED)
                {
                    return false;
                }
                if (base.ball.GetOwnedballState(base.character.charID) != null)
                {
                    return false;
                }
            }
            // Refused during the BallClear and AttackReady game phases, even when the ball checks
            // above pass.
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear || Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
            {
                return false;
            }
            return base.IsWithinCorrectArea();
        }

        /// <summary>
        /// Ends the whole sequence. It clears the fever and give-me-the-ball flags, returns mode to
        /// None and zeroes passReqStartTime, which makes the 4 s shot window count as expired and
        /// lifts the 1 s movement grace in Update. On the server it also stops a character still in
        /// Prepare, then transitions to Dribble if the character owns the ball and to CharacterMove
        /// otherwise.
        /// </summary>
        private void CancelFever()
        {
            if (m_Hook_CancelFever != null)
            {
                object[] args = new object[] { this };
                m_Hook_CancelFever.Call(args);
                return;
            }
            if (m_Fix_CancelFever != null)
            {
                m_Fix_CancelFever.Call(new object[] { this });
            }
            base.character.fever_start = false;
            base.state.giveMeTheBall = false;
            base.character.giveMeTheBall_Pass = false;
            this.mode = BackstepJumpShot.ActionMode.None;
            this.passReqStartTime = 0f;
            base.DisableInputForSeconds(0.01f);
            if (base.server)
            {
                // Only a character still in the Prepare pose of the pass request is stopped here;
                // a character in another action mode is not stopped by this call.
                if (base.state.actionmode == CharacterState.ActionMode.Prepare)
                {
                    base.character.CharacterStop(base.transform.position);
                }
                base.skill.ProcessFBTransition((!Singleton<Ball>.Instance.IsOwner(base.character.charID)) ? CharacterBehaviour.ID.CharacterMove : CharacterBehaviour.ID.Dribble, false);
            }
        }

        /// <summary>
        /// On clients during the Start phase, this stretches the horizontal root motion so the
        /// animation ends at state.targetPosition instead of its own end point. The scale is the
        /// distance to the target divided by the distance to the animation's end. For example, an
        /// animation end 2 m away and a target 3 m away give (1.5, 1, 1.5), with vertical motion
        /// unscaled. The server and all other phases use the base scale.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            if (!base.server && (base.state.actionmode == CharacterState.ActionMode.Start) && (base.state.targetPosition != null))
            {
                Vector3 vectorA = base.transform.position;
                Vector3 endAniPosition = base.GetEndAniPosition();
                float magnitude = Vector3.Distance(vectorA, endAniPosition);
                Vector3 vectorTarget = (Vector3) base.state.targetPosition;
                float distance = Vector3.Distance(vectorA, vectorTarget);
                float scaleRatio = distance / magnitude;
                Vector3 v = new Vector3(scaleRatio, 1f, scaleRatio);
                return (Vec3) v;
            }
            return base.GetRootAnimScale();
        }

        /// <summary>
        /// Passing false builds the animation inventory only when none exists yet, so initializing
        /// again keeps the existing inventory.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                object[] args = new object[] { this };
                return Convert.ToBoolean(m_Hook_Initialize.Call(args)[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            this.SetAnimationInventory(false);
            return base.Initialize();
        }

        /// <summary>
        /// Stops the receive-wait coroutine before cancelling, so its timer cannot call CancelFever
        /// again later. It then sets passReqWait to 0.3 s, a shorter gap for SendPassReq than the 3
        /// s set after a normal request.
        /// </summary>
        public override void OnActionFail(CharacterState characterState)
        {
            if (m_Hook_OnActionFail != null)
            {
                object[] args = new object[] { this, characterState };
                m_Hook_OnActionFail.Call(args);
                return;
            }
            if (m_Fix_OnActionFail != null)
            {
                m_Fix_OnActionFail.Call(new object[] { this, characterState });
            }
            base.StopAllCoroutines();
            this.CancelFever();
            this.passReqWait = 0.3f;
        }

        /// <summary>
        /// Only the two shot animations end the sequence. The end of the pass-request pose does
        /// not, so the receive wait keeps running until its timer expires, a shot starts or a
        /// movement cancel happens.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                object[] args = new object[] { this, animState };
                m_Hook_OnAnimEnd.Call(args);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(new object[] { this, animState });
            }
            if (animState == "fever_backstep_jumpshot_left" || animState == "fever_backstep_jumpshot_right")
            {
                this.CancelFever();
            }
        }

        /// <summary>
        /// Unity calls this when the component is disabled. The mode is kept if the character moved
        /// on to Receive or is still in this behaviour, so a pending ReceiveWait survives the
        /// switch into Receive. A switch to any other behaviour drops the mode to None.
        /// </summary>
        private void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                object[] args = new object[] { this };
                m_Hook_OnDisable.Call(args);
                return;
            }
            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(new object[] { this });
            }
            if (base.state.behaviour != CharacterBehaviour.ID.Receive && base.state.behaviour != this.charBehavID)
            {
                this.mode = BackstepJumpShot.ActionMode.None;
            }
        }

        /// <summary>
        /// Suppresses the start effect during the pass-request phase, while the pass-request
        /// animation is playing, or when another behaviour is active. In practice only the shot
        /// itself plays it.
        /// </summary>
        public override void PlayStartFx(bool bFever)
        {
            if (m_Hook_PlayStartFx != null)
            {
                object[] args = new object[] { this, bFever };
                m_Hook_PlayStartFx.Call(args);
                return;
            }
            if (m_Fix_PlayStartFx != null)
            {
                m_Fix_PlayStartFx.Call(new object[] { this, bFever });
            }
            if (this.mode == BackstepJumpShot.ActionMode.PassReq)
            {
                return;
            }
            if (base.state.charanim == "backstep_quickjumpshot_passreq")
            {
                return;
            }
            if (base.state.behaviour != this.charBehavID)
            {
                return;
            }
            base.PlayStartFx(bFever);
        }

        /// <summary>
        /// Puts the character into the pass-request pose. It sets the mode and the fever flag,
        /// selects the pass-request animation with its yaw computed toward the rim, and turns the
        /// state yaw toward the ball. It then enters Prepare with both position and target at the
        /// current spot, and stops movement.
        /// </summary>
        private void OnPassReq()
        {
            if (m_Hook_OnPassReq != null)
            {
                object[] args = new object[] { this };
                m_Hook_OnPassReq.Call(args);
                return;
            }
            if (m_Fix_OnPassReq != null)
            {
                m_Fix_OnPassReq.Call(new object[] { this });
            }
            this.mode = BackstepJumpShot.ActionMode.PassReq;
            base.character.fever_start = true;
            base.state.behaviour = this.charBehavID;
            base.animationInventory.CalcYaw(base.rim.position);
            base.animationInventory.SetCategory("backstep_quickjumpshot_passreq");
            base.state.yaw = VectorEx.Yaw(base.ball.position - base.position);
            base.state.actionmode = CharacterState.ActionMode.Prepare;
            base.state.position = (Vec3) VectorEx.YZero(base.position);
            base.state.targetPosition = (Vec3) base.transform.position;
            Singleton<GameManager>.Instance.ui.plays.emoticon.SetEmoticon(base.character, string.Empty, true);
            base.character.CharacterStop(base.transform.position);
            // In single play the state change is applied locally. In other modes the first
            // notification is sent with the animation names cleared; the names are then restored
            // and the state goes out at once with a stop packet. Both paths then start the 3 s
            // receive wait.
            if (GameModeHelper.singlePlay)
            {
                base.state.charanim = base.animationInventory.name;
                base.state.mecanim = base.animationInventory.name;
                base.NotifyStateChanged(false);
                // Unity runs a coroutine up to its first yield immediately, so mode is already
                // ReceiveWait when OnPassReq returns.
                base.StartCoroutine(this.ReceiveWaitTime(3f));
            }
            else
            {
                base.state.mecanim = null;
                base.state.charanim = null;
                base.NotifyStateChanged(true);
                base.state.charanim = base.animationInventory.name;
                base.state.mecanim = base.animationInventory.name;
                base.character.SendStopPacket();
                base.character.SendCharacterStateImmediately(base.state);
                base.StartCoroutine(this.ReceiveWaitTime(3f));
            }
        }

        /// <summary>
        /// Marks the character as wanting the ball for the given number of seconds, then cancels
        /// the sequence. Because this is an iterator, the hook check runs only when Unity first
        /// steps the coroutine, not when it is created. StopAllCoroutines in Shoot, OnActionFail
        /// and Update ends it before CancelFever is reached.
        /// </summary>
        public IEnumerator ReceiveWaitTime(float time)
        {
            if (m_Hook_ReceiveWaitTime != null)
            {
                m_Hook_ReceiveWaitTime.Call(new object[] { this, time });
                yield break;
            }
            if (m_Fix_ReceiveWaitTime != null)
            {
                m_Fix_ReceiveWaitTime.Call(new object[] { this, time });
            }
            this.mode = BackstepJumpShot.ActionMode.ReceiveWait;
            base.state.giveMeTheBall = true;
            base.character.giveMeTheBall_Pass = true;
            yield return new WaitForSeconds(time);
            this.CancelFever();
        }

        /// <summary>
        /// Builds the inventory when it is missing, or resets and rebuilds it when reset is true;
        /// otherwise it leaves the inventory untouched. Each name in _anim is registered with
        /// itself as both category and clip.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if ((base.animationInventory == null) || reset)
            {
                if (base.animationInventory == null)
                {
                    base.animationInventory = new AnimationInventory();
                }
                else
                {
                    base.animationInventory.Reset();
                }
                base.animationInventory.Initialize(base.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                for (int index = 0; index < this._anim.Length; index++)
                {
                    base.animationInventory.AddItemToInventory(this._anim[index], this._anim[index], 0u, 1u);
                }
            }
        }

        /// <summary>
        /// Builds and publishes the full shooting state. The side comes from the signed angle
        /// between the direction to the rim and the move input: a negative angle picks the left
        /// animation, and zero or positive picks the right. The landing point from the animation's
        /// root jump position sets isLongPass, which is true when that point lies outside the
        /// three-point line.
        /// </summary>
        private void Shoot()
        {
            if (m_Hook_Shoot != null)
            {
                object[] args = new object[] { this };
                m_Hook_Shoot.Call(args);
                return;
            }
            if (m_Fix_Shoot != null)
            {
                m_Fix_Shoot.Call(new object[] { this });
            }
            // Stops the receive-wait coroutine so its 3 s timer cannot cancel the shot midway.
            base.StopAllCoroutines();
            this.mode = BackstepJumpShot.ActionMode.Shoot;
            Vector3 vectorA = base.rim.position - base.position;
            float yaw = VectorEx.SignedAngle(vectorA, base.moveInput);
            bool v = yaw < 0f;
            if (v)
            {
                base.animationInventory.SetCategory("fever_backstep_jumpshot_left");
            }
            else
            {
                base.animationInventory.SetCategory("fever_backstep_jumpshot_right");
            }
            float ballYaw = base.animationInventory.CalcYaw(base.rim.position);
            Vector3 ballInWorld = base.animationInventory.GetHandPositionInWorld();
            base.state.shootfutureposition = (Vec3) base.animationInventory.GetRootJumpPositionInWorld();
            bool v2 = !Singleton<Stage>.Instance.IsInsideThreePointLine((Vector3) base.state.shootfutureposition);
            base.state.isLongPass = v2;
            base.state.behaviour = this.charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = GameTime.local;
            base.state.velocity = (Vec3) Vector3.zero;
            base.state.targetVelocity = (Vec3) Vector3.zero;
            base.state.yaw = ballYaw;
            base.state.rootAnimScale = null;
            base.state.lookTarget = 0u;
            base.state.feverStyle = 0u;
            base.state.shootmarked = base.stat.shootMarked;
            base.state.ballPos = (Vec3) ballInWorld;
            base.state.success = true;
            base.state.mecanim = base.animationInventory.name;
            base.state.charanim = base.animationInventory.name;
            base.state.actionmode = CharacterState.ActionMode.Start;
            base.animationInventory.SetStateCategory();
            base.state.position = (Vec3) VectorEx.YZero(base.position);
            base.state.targetPosition = (Vec3) base.GetMoveStopPosition();
            base.character.CharacterStop(base.character.transform.position);
            base.NotifyStateChanged(true);
            // Single play sends the range-shot request at the animation's ball-out time and
            // consumes fever here. In other modes only the character state is sent to the network
            // immediately.
            if (GameModeHelper.singlePlay)
            {
                base.SendShootRequest(true, new CharacterBehaviour.ShootRequest(BallBehaviour.Type.RANGE_SHOOT, base.animationInventory.ballOutTime, v2, ballInWorld, 0f), new CharacterBehaviour.BallAnimationSearch(ballInWorld));
                base.character.skill.ConsumeFever(this);
            }
            else
            {
                base.character.SendCharacterStateImmediately(base.state);
            }
            // Input stays locked for the full length of the chosen shot animation.
            base.DisableInputForSeconds(base.GetAnimLength(base.state.mecanim));
        }

        /// <summary>
        /// Throttles requests: a call made before passReqStartTime plus passReqWait does nothing.
        /// For example, after a request at t = 50 s with the 3 s wait, every call until t = 53 s is
        /// ignored. An accepted request restarts the timer, runs OnPassReq and, for a USER_ORIGINAL
        /// character, locks input for 3 s.
        /// </summary>
        private void SendPassReq()
        {
            if (m_Hook_SendPassReq != null)
            {
                object[] args = new object[] { this };
                m_Hook_SendPassReq.Call(args);
                return;
            }
            if (m_Fix_SendPassReq != null)
            {
                m_Fix_SendPassReq.Call(new object[] { this });
            }
            if (Time.realtimeSinceStartup < (this.passReqStartTime + this.passReqWait))
            {
                return;
            }
            this.passReqWait = 3f;
            this.passReqStartTime = Time.realtimeSinceStartup;
            this.OnPassReq();
            if (base.character.charType == CharacterType.USER_ORIGINAL)
            {
                base.character.input.DisableForSeconds(3f, true, false, false, false, false, false);
            }
        }

        private void StartBackstepJumpShot()
        {
            if (m_Hook_StartBackstepJumpShot != null)
            {
                object[] args = new object[] { this };
                m_Hook_StartBackstepJumpShot.Call(args);
                return;
            }
            if (m_Fix_StartBackstepJumpShot != null)
            {
                m_Fix_StartBackstepJumpShot.Call(new object[] { this });
            }
            // timedOut is true more than 4 s after the pass request (3 s receive plus 1 s grace). For
            // example, a request at t = 100 s allows the shot until t = 104 s.
            bool timedOut = Time.realtimeSinceStartup > ((this.passReqStartTime + 3f) + 1f);
            // A receive wait that is still valid leads to a shot. Anything else, including a wait
            // older than 4 s, starts a new pass request. After Shoot returns, the mode is set to
            // None, overwriting the Shoot mode that Shoot has just set.
            if (this.mode == BackstepJumpShot.ActionMode.ReceiveWait && !timedOut)
            {
                this.Shoot();
                this.mode = BackstepJumpShot.ActionMode.None;
            }
            else
            {
                this.SendPassReq();
            }
        }

        /// <summary>
        /// Both process entry points act only on the server and share StartBackstepJumpShot, so
        /// single and multi play follow the same decision.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                object[] args = new object[] { this };
                m_Hook_ProcessMultiBehaviour.Call(args);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
            }
            if (!base.server)
            {
                return;
            }
            this.StartBackstepJumpShot();
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                object[] args = new object[] { this };
                m_Hook_ProcessSingleBehaviour.Call(args);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });
            }
            if (!base.server)
            {
                return;
            }
            this.StartBackstepJumpShot();
        }

        /// <summary>
        /// Does no work of its own beyond the hooks; the sequence begins from
        /// ProcessSingleBehaviour or ProcessMultiBehaviour instead.
        /// </summary>
        public override void StartAction()
        {
            if (m_Hook_StartAction != null)
            {
                object[] args = new object[] { this };
                m_Hook_StartAction.Call(args);
                return;
            }
            if (m_Fix_StartAction != null)
            {
                m_Fix_StartAction.Call(new object[] { this });
            }
        }

        /// <summary>
        /// Cancels the sequence when move input exceeds 0.1 more than 1 s after the last request,
        /// unless a pass is already in flight to this character. For example, after a request at t
        /// = 20 s, movement is ignored until t = 21 s. Only the None and ReceiveWait modes are
        /// cancelled; PassReq and Shoot are left running.
        /// </summary>
        public void Update()
        {
            if (m_Hook_Update != null)
            {
                object[] args = new object[] { this };
                m_Hook_Update.Call(args);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(new object[] { this });
            }
            if ((base.character.input.move.magnitude > 0.1f) && (Time.realtimeSinceStartup > (this.passReqStartTime + 1f)))
            {
                if ((base.ball.state.behaviour == BallBehaviour.ID.PASS) && (base.ball.state.passReceiver == base.charID))
                {
                    return;
                }
                if (this.mode == BackstepJumpShot.ActionMode.ReceiveWait)
                {
                    base.StopAllCoroutines();
                    this.CancelFever();
                }
                if (this.mode == BackstepJumpShot.ActionMode.None)
                {
                    base.StopAllCoroutines();
                    this.CancelFever();
                }
            }
        }

        /// <summary>
        /// Phases of one sequence, listed in the order they occur. None serves as both the idle and
        /// the finished state.
        /// </summary>
        private enum ActionMode
        {
            None,
            PassReq,
            ReceiveWait,
            Shoot
        }
    }
}
