/*
 * Runs a character's jump shot. On the server it picks a shot animation category from the distance
 * to the rim. It first offers the shot to skill behaviours in a fixed order, and otherwise starts
 * a plain jump shot by filling the shared state and broadcasting it. In multiplayer,
 * ProcessMultiBehaviour and StartJumpShot set absolute clock deadlines. In single play,
 * ProcessSingleBehaviour works out its own cancel deadline and sends a shoot request. While the
 * shot plays, input handlers move the private mode among Shoot, FakeShoot, FakePass and
 * DoubleClutchJumpshot, and the "cancel" animation event or Update acts on that mode; a counter
 * caps fake shots per possession.
 */
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Many checks compare charBehavID with ID.Shoot, so skill branching, fakes and category
    /// overrides run only while the override reports ID.Shoot; a derived type returning another ID
    /// skips all of them.
    /// </summary>
    public class Shoot : CharacterBehaviour
    {
        /// <summary>
        /// Seconds added to the shot start time for cancelTime and m_fCancaleBroadTime, and added
        /// on top of the inventory cancel time for m_fSwitchingTime.
        /// </summary>
        private const float SHOOT_CANCEL_TIME = 0.15f;
        /// <summary>
        /// Read in CalculateProbability, where Fail forces 0 and Success forces 100 after
        /// forceToSuccess and the stat value are applied; None leaves the computed percent.
        /// </summary>
        public enum Cheat
        {
            None,
            Fail,
            Success
        }
        /// <summary>
        /// Shoot is set when a jump shot starts, FakeShoot by OnShootCancelInput, and FakePass or
        /// DoubleClutchJumpshot by the input handlers; the "cancel" animation event then acts on
        /// the value, and OnDisable returns it to None.
        /// </summary>
        public enum Mode
        {
            None,
            Shoot,
            FakePass,
            FakeShoot,
            FocuseThreeShoot,
            DoubleClutchJumpshot,
        }
        public enum PendingState
        {
            None,
            Pending,
        }
        public override ID charBehavID { get { return ID.Shoot; } }
        public enum Type
        {
            Bottomshot
        }
        /// <summary>
        /// Multiplayer moment after which Update sends the shot cancel once while in FakeShoot;
        /// Update resets it to zero after sending, and the "&gt; 0" test stops a repeat.
        /// </summary>
        protected float m_fCancaleBroadTime = 0f;
        /// <summary>
        /// Multiplayer deadline for accepting a fake input, and the moment after which Update tries
        /// to transition to Keep.
        /// </summary>
        protected float m_fShootFakeTime = 0f;
        /// <summary>
        /// Set by StartJumpShot to the inventory cancel time plus SHOOT_CANCEL_TIME past the start;
        /// CanBehaviour clears it to zero.
        /// </summary>
        protected float m_fSwitchingTime = 0f;

        protected virtual string anim
        {
            get { return ("jumpshot"); }
        }

        /// <summary>
        /// Set by FindType when the shooter is inside the bottom zone; StartJumpShot uses it to
        /// pick the "bottom_shot" category and then clears it, and OnEnable and OnAnimEnd also
        /// clear it.
        /// </summary>
        public bool Bottomshot = false;

        public Shoot.Cheat cheat;

        /// <summary>
        /// When true, CalculateProbability starts from 100 instead of the stat percent; a Cheat
        /// value still overrides it afterwards.
        /// </summary>
        private bool _forceToSuccess = false;
        public virtual bool forceToSuccess { get { return _forceToSuccess; } set { _forceToSuccess = value; } }


        /// <summary>
        /// Single play only: shot start time plus the rotation time needed to face the rim.
        /// </summary>
        protected float shotTime = 0f;
        /// <summary>
        /// Single-play fake deadline read by OnShootCancelInput and CannotCancel; StartJumpShot
        /// also sets it, but multiplayer checks read m_fShootFakeTime instead.
        /// </summary>
        protected float cancelTime = 0f;

        private Shoot.Mode mode = Shoot.Mode.None;

        /// <summary>
        /// The fake that brings the count to this value shows the helper UI, and later fakes are
        /// refused until the counter resets.
        /// </summary>
        private const int FAKE_COUNT = 3;
        private int shootFakeCount;

        private float ballOutWithoutGameTime;

        private bool isThreePoint = false;

        /// <summary>
        /// Facing angle for the shot, from animationInventory.CalcYaw; copied into state.yaw.
        /// </summary>
        public float yaw = 0.0f;

        /// <summary>
        /// Builds the animation inventory before base initialisation so the shot categories exist
        /// from the start.
        /// </summary>
        public override bool Initialize()
        {
            SetAnimationInventory();
            return base.Initialize();
        }

        /// <summary>
        /// Uses the flat (Y removed) distance to the rim. Inside the near zone it returns NEAR_SHOT
        /// and sets Bottomshot from the bottom-zone test; outside it returns RANGE_SHOOT and leaves
        /// Bottomshot unchanged.
        /// </summary>
        protected BallBehaviour.Type FindType()
        {
            float value = Vector3.Distance(rim.position.YZero(), position.YZero());
            if (Singleton<Stage>.Instance.IsInsideNearZone(value))
            {
                if (Singleton<Stage>.Instance.IsInsideBottomZone(value))
                {
                    Bottomshot = true;
                }
                else
                {
                    Bottomshot = false;
                }
                return BallBehaviour.Type.NEAR_SHOT;
            }

            return BallBehaviour.Type.RANGE_SHOOT;
        }

        /// <summary>
        /// Leaving while in FakeShoot keeps shootFakeCount, so fakes within one possession add up
        /// toward FAKE_COUNT; any other exit resets it.
        /// </summary>
        private void OnDisable()
        {
            if (mode != Shoot.Mode.FakeShoot)
            {
                shootFakeCount = 0;
            }

            mode = Shoot.Mode.None;
        }

        private void OnEnable()
        {
            Bottomshot = false;
        }

        /// <summary>
        /// Once the ball is no longer owned, the fake allowance is restored for the next
        /// possession.
        /// </summary>
        public override void OnBallStateChanged(BallState state)
        {
            if (state.behaviour != BallBehaviour.ID.OWNED)
            {
                shootFakeCount = 0;
            }
        }

        public override void OnAnimEvent(string evt)
        {
            // Client
            if (this.server == false)
                return;

            // Server
            if (evt == "cancel" && this.charBehavID == ID.Shoot)
            {
                // Runs at the animation's "cancel" event. Each branch checks the target behaviour
                // again with CanBehaviour at event time, because the mode was chosen earlier from
                // input.
                switch (mode)
                {
                    case Mode.DoubleClutchJumpshot:
                        if (this.skill.GetFBBehaviour<DoubleClutchJumpshot>() != null && this.skill.GetFBBehaviour<DoubleClutchJumpshot>().CanBehaviour())
                        {
                            // Sends the shot cancel before switching, so the server drops the
                            // pending jump shot for the owner.
                            this.OnCancelation();
                            this.skill.ProcessFBTransition(ID.DoubleClutchJumpshot);
                        }
                        break;
                    case Mode.FakePass:
                        if (this.skill.GetFBBehaviour<JumpShotFakePass>() != null && this.skill.GetFBBehaviour<JumpShotFakePass>().CanBehaviour())
                        {
                            this.OnCancelation();
                            this.skill.ProcessFBTransition(ID.JumpShotFakePass);
                        }
                        break;
                    // In single play a fake shot turns into Keep at the cancel event; multiplayer
                    // fakes are handled over time in Update instead.
                    case Mode.FakeShoot:
                        // 싱글 플레이는 페이크샷
                        if (GameModeHelper.singlePlay && this.skill.ProcessFBTransition(ID.Keep))
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Accepts flat distances from 6.75 to 8.25 inclusive; for example 7.0 returns true and 6.5
        /// or 8.3 return false.
        /// </summary>
        public bool IsInRange()
        {
            float value = Vector3.Distance(rim.position.YZero(), position.YZero());
            if (value < 6.75f || value > 8.25f) // 페어웨이 이펙트 1.5 범위
                return false;

            return true;
        }

        /// <summary>
        /// Every path ends in CharacterMove, except when the server sees its own shot animation end
        /// and CeremonyOnAnimEnd takes over.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            float time = GameTime.local - character.m_fStartShootingTime;
            Bottomshot = false;

            if (this.server && animState == animationInventory.name)
            {
                if (CeremonyOnAnimEnd())
                    return;

                this.skill.ProcessFBTransition(ID.CharacterMove);
            }
            else
            {
                this.skill.ProcessFBTransition(ID.CharacterMove);
            }
        }

        //이 behaviour에서만 페이크 샷이 가능하다.
        public override void OnShootCancelInput()
        {
            // Fake shots are judged only on the server; clients return without changing mode or
            // count.
            if (!this.server)
                return;

            // Single play uses cancelTime, which includes rotation time; multiplayer uses
            // m_fShootFakeTime, which is the start time plus the inventory cancel time.
            var canCancel = false;
            if (GameModeHelper.singlePlay)
            {
                if (GameTime.local < this.cancelTime)
                    canCancel = true;
            }
            else
            {
                if (GameTime.local < m_fShootFakeTime)
                    canCancel = true;
            }

            // A fake needs an open window, a plain shot in progress (not already faked or
            // switched), this behaviour's own ID, and fakes left.
            if (canCancel && this.mode == Mode.Shoot && this.charBehavID == ID.Shoot && this.shootFakeCount < FAKE_COUNT)
            {
                this.mode = Mode.FakeShoot;
                this.shootFakeCount++;

                // Only the fake that reaches the limit shows the helper, so it appears once per
                // possession.
                if (this.shootFakeCount == FAKE_COUNT)
                {
                    gameManager.ui.plays.playHelper.Show(this.charID, UIPlayHelper.Category.ShootCanCel, 100);
                }

                // 싱글 튜토리얼에 페이크 모션 실패
                if (GameModeHelper.singlePlay)
                {
                    // In basic training, a fake during a shot lesson counts as a failed attempt
                    // and shows the lesson's failure dialogue.
                    if (GameModeHelper.isBasicTraining && gameManager.basicTrainingManager.currentTrainingBehaviour.charBehavID == this.charBehavID)
                    {
                        gameManager.basicTrainingManager.currentTrainingBehaviour.ShowDialogue(gameManager.basicTrainingManager.currentTrainingBehaviour.failedKey);
                        gameManager.basicTrainingManager.currentTrainingBehaviour.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFailed);
                    }
                }
            }
        }

        // 슛 취소
        public override void OnTriangleInputChanged(bool _postupInput)
        {
            // Arms a double-clutch only before the animation's "cancel" moment, which is the
            // event's offset added to the state start time; with state.time 10.0 and offset 0.4,
            // the input must come before 10.4. The switch itself happens in OnAnimEvent.
            if (this.server)
            {
                if (this.mode == Mode.Shoot || this.mode == Mode.FakeShoot)
                {
                    if (this.charBehavID == ID.Shoot && this.skill.GetFBBehaviour<DoubleClutchJumpshot>() && this.skill.CanFBBehaviour(CharacterBehaviour.ID.DoubleClutchJumpshot))
                    {
                        var midTime = this.CurAnimEvent("cancel").time + this.state.time;
                        if (midTime > GameTime.local)
                        {
                            this.mode = Mode.DoubleClutchJumpshot;
                        }
                    }
                }
            }
        }

        // 페이크 패스
        public override void OnCrossInputChanged(bool _passInput)
        {
            // Only a press (true) counts. It arms a fake pass under the same timing rule as the
            // double-clutch, and OnAnimEvent performs the transition at the "cancel" event.
            if (this.server)
            {
                if (_passInput)
                {
                    if (this.mode == Mode.Shoot || this.mode == Mode.FakeShoot)
                    {
                        if (this.charBehavID == ID.Shoot && this.skill.GetFBBehaviour<JumpShotFakePass>() && this.skill.CanFBBehaviour(ID.JumpShotFakePass))
                        {
                            var midTime = this.CurAnimEvent("cancel").time + this.state.time;
                            if (midTime > GameTime.local)
                            {
                                this.mode = Mode.FakePass;
                            }
                        }
                    }
                }
            }
        }

        public override void OnCancelation()
        {
            // A bottom shot animation is never cancelled, and clients do nothing.
            if (!this.server || character.state.charanim == "bottom_shot")
                return;

            // Only the current ball owner can cancel. In single play the queued shoot request is
            // stopped first, so no shot goes out after the cancel message.
            if (this.ball.IsOwner(this.charID) && this.charBehavID == ID.Shoot)
            {
                if (GameModeHelper.singlePlay)
                {
                    StopSendShootReqeust();
                }

                var message = new ShootCancelReq();
                message.charID = this.charID;
                Messenger.Send(11000u, message);
            }
        }

        /// <summary>
        /// Runs on the server only. The focus three-pointer needs the skill, the distance band from
        /// IsInRange, real movement input, and a move direction within Define.ANGLE of the line to
        /// the rim.
        /// </summary>
        public bool CheckFocusThreepointShot()
        {
            var curVelocity = Vector3.Distance(this.rim.position.YZero(), this.position.YZero());

            // 클라이언트는 체크만 한다.
            if (!this.server)
                return false;

            if (this.skill.GetFBBehaviour<FocusThreepointShot>())
            {
                if (!IsInRange())
                {
                    return false;
                }
                //1023 : 이동중일 때만 적용
                if (moveInput.sqrMagnitude < 0.1f)
                    return false;

                //1023 : 골대를 바라보는 방향과 캐릭터의 이동방향의 각도 제한
                Vector3 distance = rim.position.YZero() - position.YZero();
                float angle = Vector3.Angle(moveInput, distance);
                if (angle > Define.ANGLE)
                    return false;

                // The mode is FocuseThreeShoot only for the length of the transition call and is
                // reset to None afterwards, whether or not the switch happened.
                this.mode = Mode.FocuseThreeShoot;
                bool switched = this.skill.ProcessFBTransition(ID.FocusThreepointShot);
                this.mode = Mode.None;

                return switched;
            }

            return false;
        }

        /// <summary>
        /// Gates both shot paths. It rejects during an unfinished dribble-collision reaction,
        /// without ball ownership, while already shooting, during ball clear, or when a non-exempt
        /// character is not on the attacking team.
        /// </summary>
        public override bool CanBehaviour()
        {
            var time = GameTime.local - character.m_fStartShootingTime;
            // 반응 애니메이션 중에는 아무것도 못함.
            if (character.state.behaviour == ID.DribbleCollision)
            {
                // The reaction counts as still playing while the time since it started is shorter
                // than its clip length; with no matching animation found, it does not block.
                CharacterAnimation animation = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);
                float aniLength = GameTime.local - character.m_fStartAniTime;
                    if (animation != null && aniLength < animation.clip.length)
                    return false;

            }

            // 공을 소유하지 않은 경우 실행불가능
            if (!ball.IsOwner(character.charID))
                return false;

            //잦은 Gm을 막기 위해 추가
            if (character.state.behaviour == ID.Shoot || character.state.behaviour == ID.FocusThreepointShot)
                return false;

            // These deadlines are cleared before the later checks, so a refused attempt also
            // closes any old fake or cancel window.
            cancelTime = 0f;
            m_fSwitchingTime = 0f;
            m_fShootFakeTime = 0f;

            //클리어 상황일 때에는 사용 불가능
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
                return false;

            // 자유투의 경우 유저 팀이 공격팀인 것을 확인하지 않아도 무방
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING)
                if (character.team != Singleton<GameManager>.Instance.state.attackTeam)
                    return false;

            //1023 : 포커스 슛 체크
            bool res = CheckFocusThreepointShot();
            if (res)
            {
                return false;
            }

            return true;
        }

        public override void ProcessMultiBehaviour()
        {
            // USER_ORIGINAL and AI_TRAINING characters skip the attacking-team check; all others
            // must belong to the attacking team.
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING)
                if (character.team != Singleton<GameManager>.Instance.state.attackTeam)
                    return;

            if (this.charBehavID == ID.Shoot)
            {
                // The distance category is set before the skill chain, and FindType also refreshes
                // Bottomshot for StartJumpShot.
                animationInventory.SetCategory(TypeToStringLower(FindType()));

                // 스킬 북
                if (this.skill.ProcessFBTransition(ID.Floater))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.PostupFadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.HookShot))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.Fadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.ThreePointFadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.JumpShotSide))
                {
                    return;
                }
            }

            StartJumpShot();
        }

        /// <summary>
        /// Multiplayer shot start: picks the final animation category and yaw, sets the cancel
        /// deadlines, fills state, stops the character, records ball-out timing, and broadcasts.
        /// </summary>
        private void StartJumpShot()
        {
            mode = Mode.Shoot;

            if (Bottomshot && charBehavID == ID.Shoot)
            {
                animationInventory.SetCategory("bottom_shot");
            }

            Vector3 ballDirection = rim.position.YZero() - position.YZero();
            float angle = Vector3.Angle(ballDirection, Singleton<Stage>.Instance.rim.position.YZero());
            Bottomshot = false;
            if (angle > 90 && Bottomshot)
            {
                yaw = animationInventory.CalcYaw(new Vector3(0, 0, 0));
            }
            else
            {
                yaw = animationInventory.CalcYaw(rim.position);
            }

            // A three-point position overrides any bottom or near category with "far_jumpshot" and
            // works out the yaw again for that category.
            isThreePoint = character.IsThreePoint();
            state.isLongPass = isThreePoint;
            if (isThreePoint && charBehavID == ID.Shoot)
            {
                animationInventory.SetCategory("far_jumpshot");
                yaw = animationInventory.CalcYaw(rim.position);
            }

            Vector3 handpos = animationInventory.GetHandPositionInWorld();
            Vector3 stateip = this.character.transform.position;

            // Example: at clock 20.0 with an inventory cancel time of 0.3, switching is 20.45,
            // cancel 20.15, fake 20.3, and cancel broadcast 20.15.
            m_fSwitchingTime = GameTime.local + animationInventory.cancelTime + SHOOT_CANCEL_TIME;
            cancelTime = GameTime.local + SHOOT_CANCEL_TIME;
            m_fShootFakeTime = GameTime.local + animationInventory.cancelTime;
            m_fCancaleBroadTime = GameTime.local + SHOOT_CANCEL_TIME; ;


            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = character.transform.position;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;

            var evt = AnimEvent(animationInventory.name, "ball_out");
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.shootmarked = stat.shootMarked;
            state.ballPos = handpos;
            // The character is stopped where it stands, since the shot moves it only through its
            // animation.
            character.CharacterStop(character.transform.position);

            float ballOutTime = evt.time;
            float realsec = animationInventory.ballOutTime;
            // The ball-out time is stored both as seconds from the start and as an absolute clock
            // time.
            character.m_fBallOutTime = realsec;
            character.m_fRealBallOutTime = GameTime.local + realsec;

            state.targetPosition = GetMoveStopPosition();
            state.shootfutureposition = animationInventory.GetRootPositionInWorld();

            animationInventory.SetStateCategory();

            var shootingInterval = GameTime.local - character.m_fStartShootingTime;
            character.m_fStartShootingTime = GameTime.local;

            // The state goes to this character's client channel before local listeners are
            // notified.
            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged();

            // Reset after the state has read the inventory's name, timings and positions, so the
            // next shot starts fresh.
            animationInventory.Reset();
        }

        protected override float CalculateProbability()
        {
            // Example: a stat value of 45 gives 45, forceToSuccess gives 100, and Cheat.Fail gives
            // 0 no matter what.
            var percent = this.forceToSuccess ? 100.0f : stat.GetShootPercent(charBehavID);

            switch (this.cheat)
            {
                case Cheat.Fail:    percent = 0;        break;
                case Cheat.Success: percent = 100.0f;   break;
            }
            
            return percent;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory once, or refills it when reset is true; an existing instance is
            // reset rather than replaced.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default,
                                              TypeToStringLower(BallBehaviour.Type.RANGE_SHOOT), TypeToStringLower(BallBehaviour.Type.NEAR_SHOT), "far_jumpshot");

                animationInventory.AddItemToInventory(TypeToStringLower(BallBehaviour.Type.RANGE_SHOOT), "jumpshot", 0, 1);
                animationInventory.AddItemToInventory(TypeToStringLower(BallBehaviour.Type.NEAR_SHOT), "jumpshot_near", 0, 1);
                animationInventory.AddItemToInventory("bottom_shot", "bottom_shot", 0, 1);
                // The "far_jumpshot" category reuses the "jumpshot" clip.
                animationInventory.AddItemToInventory("far_jumpshot", "jumpshot", 0, 1);
            }
        }

        /// <summary>
        /// Turns enum names into category keys, for example RANGE_SHOOT into "range_shoot".
        /// </summary>
        protected string TypeToStringLower(BallBehaviour.Type type)
        {
            return type.ToString().ToLower();
        }


        // 싱글 게임
        public override void ProcessSingleBehaviour()
        {
            // Single-play shot start. It runs the same team check and skill chain as multiplayer,
            // then sends a ShootRequest instead of broadcasting to a client channel.
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING)
                if (character.team != Singleton<GameManager>.Instance.state.attackTeam)
                    return;

            if (this.charBehavID == ID.Shoot)
            {
                animationInventory.SetCategory(TypeToStringLower(FindType()));

                // 스킬 북
                if (this.skill.ProcessFBTransition(ID.Floater))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.PostupFadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.HookShot))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.Fadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.ThreePointFadeaway))
                {
                    return;
                }
                else if (this.skill.ProcessFBTransition(ID.JumpShotSide))
                {
                    return;
                }
            }

            mode = Mode.Shoot;

            if (Bottomshot && charBehavID == ID.Shoot)
            {
                animationInventory.SetCategory("bottom_shot");
            }

            Vector3 ballDirection = rim.position.YZero() - position.YZero();
            float angle = Vector3.Angle(ballDirection, Singleton<Stage>.Instance.rim.position.YZero());
            Bottomshot = false;
            if (angle > 90 && Bottomshot)
            {
                yaw = animationInventory.CalcYaw(new Vector3(0, 0, 0));
            }
            else
            {
                yaw = animationInventory.CalcYaw(rim.position);
            }

            isThreePoint = character.IsThreePoint();
            state.isLongPass = isThreePoint;
            if (isThreePoint && charBehavID == ID.Shoot)
            {
                animationInventory.SetCategory("far_jumpshot");
                yaw = animationInventory.CalcYaw(rim.position);
            }

            // Rotation time assumes 720 degrees per second; a 90 degree turn gives 0.125 s, so
            // cancelTime is now + 0.125 + the inventory cancel time + one frame.
            float differAngle = Vector3.Angle(transform.forward, VectorEx.FromYaw(yaw));
            float rotateAniSec = differAngle / 720.0f;

            cancelTime = GameTime.local + rotateAniSec + animationInventory.cancelTime + Time.deltaTime;

            // The request's three-point flag comes from the three-point line test, not from
            // character.IsThreePoint.
            isThreePoint = !Singleton<Stage>.Instance.IsInsideThreePointLine(position.YZero());

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;

            shotTime = GameTime.local + rotateAniSec;

            state.targetPosition = GetMoveStopPosition();
            character.m_fStartShootingTime = GameTime.local;

            NotifyStateChanged();

            // The request carries the shot type, ball-out time, three-point flag, hand position
            // and cancel deadline, so the receiver can time the release.
            SendShootRequest(true, 
                new ShootRequest(FindType(), animationInventory.ballOutTime, isThreePoint, animationInventory.GetHandPositionInWorld(), cancelTime), 
                new BallAnimationSearch(this.position));

            animationInventory.Reset();
        }

        /// <summary>
        /// Multiplayer fake handling: first, once m_fCancaleBroadTime passes, the cancel is sent a
        /// single time and its moment is recorded; after that, once the fake deadline passes, it
        /// tries to switch to Keep.
        /// </summary>
        private void Update()
        {
            //슛 페이크 체크         
            if (!GameModeHelper.singlePlay && this.mode == Mode.FakeShoot)
            {
                if (GameTime.local > m_fCancaleBroadTime && m_fCancaleBroadTime > 0)
                {
                    m_fCancaleBroadTime = 0.0f;
                    OnCancelation();
                    character.m_shootCancelTime = GameTime.local;
                }
                else if (GameTime.local > m_fShootFakeTime && skill.ProcessFBTransition(ID.Keep))
                {
                    return;
                }
            }
        }

        public int GetLeftCancelCount()
        {
            // Example: after two fakes, one remains.
            return FAKE_COUNT - this.shootFakeCount;
        }
        /// <summary>
        /// Uses the same acceptance test as OnShootCancelInput but changes no state; true means a
        /// fake input right now would be accepted.
        /// </summary>
        public bool CannotCancel()
        {
            var canCancel = false;
            if (GameModeHelper.singlePlay)
            {
                if (GameTime.local < this.cancelTime)
                    canCancel = true;
            }
            else
            {
                if (GameTime.local < m_fShootFakeTime)
                    canCancel = true;
            }

            return canCancel && this.mode == Mode.Shoot && this.charBehavID == ID.Shoot && this.shootFakeCount < FAKE_COUNT;
        }

        /// <summary>
        /// True from an accepted fake until the mode changes again or the behaviour is disabled.
        /// </summary>
        public bool IsFakeShoot()
        {
            return mode == Mode.FakeShoot;
        }
    }
}
