/*
 * Drives the ball through a shot or other thrown-ball animation. OnEnable places the ball at the
 * thrower's hand and starts effects, commentator voice and fever recovery. It can also start a
 * buzzer-beater slow motion and, for shot animation types, a gravity parabola toward the
 * animation's collision point. Each frame, Update calls ManualUpdate, which poses the ball from
 * GetPosition or the BallAnimation curve, flags ground contact, snaps to the final pose once the
 * duration passes and forwards animation events in order. OnDisable undoes the slow motion, the
 * debug drawing, the skill-name coroutine and the trail. Every method first checks its static Lua
 * pair: a non-null m_Hook_ function replaces the body, while a non-null m_Fix_ function is called
 * and the body still runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class ShootBallControl : BallBehaviour
    {
        /// <summary>
        /// Each method has one Lua pair; the fields are static, so a set function applies to every
        /// instance and receives that instance as its first argument.
        /// </summary>
        private static LuaFunction m_Hook_IsBuzzerBeater = null;
        private static LuaFunction m_Fix_IsBuzzerBeater;
        private static LuaFunction m_Hook_PlayMCVoice;
        private static LuaFunction m_Fix_PlayMCVoice;
        private static LuaFunction m_Hook_OnEnable;
        private static LuaFunction m_Fix_OnEnable;
        private static LuaFunction m_Hook_Parabola;
        private static LuaFunction m_Fix_Parabola;
        private static LuaFunction m_Hook_ShowShootPercent;
        private static LuaFunction m_Fix_ShowShootPercent;
        private static LuaFunction m_Hook_StopNicePassEffect;
        private static LuaFunction m_Fix_StopNicePassEffect;
        private static LuaFunction m_Hook_ShowUIEffect;
        private static LuaFunction m_Fix_ShowUIEffect;
        private static LuaFunction m_Hook_StartSkillName;
        private static LuaFunction m_Fix_StartSkillName;
        private static LuaFunction m_Hook_StopSkillName;
        private static LuaFunction m_Fix_StopSkillName;
        private static LuaFunction m_Hook_SkillNameCoroutine;
        private static LuaFunction m_Fix_SkillNameCoroutine;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_ManualUpdate;
        private static LuaFunction m_Fix_ManualUpdate;
        private static LuaFunction m_Hook_DrawCircularSector;
        private static LuaFunction m_Fix_DrawCircularSector;
        private static LuaFunction m_Hook_GetPosition;
        private static LuaFunction m_Fix_GetPosition;

        public override BallBehaviour.ID ballBehavID
        {
            get
            {
                return BallBehaviour.ID.SHOOT;
            }
        }

        /// <summary>
        /// Decides whether the shot triggers buzzer-beater slow motion. In single play three gates
        /// must pass in turn, and any missing character, animation or event returns false.
        /// </summary>
        private bool IsBuzzerBeater()
        {
            if (m_Hook_IsBuzzerBeater != null)
            {
                // The hook's first return value is converted to bool and returned in place of
                // every check below.
                return Convert.ToBoolean(m_Hook_IsBuzzerBeater.Call(new object[] { this })[0]);
            }
            if (m_Fix_IsBuzzerBeater != null)
            {
                m_Fix_IsBuzzerBeater.Call(new object[] { this });
            }


            // Outside single play, the ball state's long-pass flag is returned as is.
            if (!GameModeHelper.singlePlay) //3ON3   
                return state.isLongPass;

            // Whenever a tutorial manager exists, the result is false.
            if (gameManager.tutorialManager != null)
                return false;

            // This stays false on every early return; only the score check at the end can set it
            // true.
            bool isBuzzerBeater = false;
            Character shooter = Character.GetByID(state.charID);
            if (shooter != null)
            {
                CharacterAnimation shooterCharacterAnim = CharacterAnimation.Find(shooter.table.bodyShape, shooter.state.charanim);
                if (shooterCharacterAnim != null)
                {
                    CharacterAnimation.Event ev = shooterCharacterAnim.FindEvent("ball_out");

                    // A missing ball_out event counts as time zero.
                    float ballOutTime = (null != ev) ? ev.time : 0.0f;
                    // Gate one: continue only when shooter.state.time plus ballOutTime is below
                    // matchRemainTime plus GameTime.local.
                    if (shooter.state.time + ballOutTime >= gameManager.state.matchRemainTime + GameTime.local)//不是buzzerBeater
                        return isBuzzerBeater;
                }
                else
                {
                    return isBuzzerBeater;
                }
            }
            else
            {
                return isBuzzerBeater;
            }

        

            BallAnimation ballAni = BallAnimation.Find(state.animation);
            if (ballAni != null)
            {
                string eventName = state.goalIn ? "GoalIn" : "RimCollision";  //是否進球以及是否會發生碰撞
                BallAnimation.Event ev = ballAni.FindEvent(eventName);
                if (ev != null)
                {
                    // Gate two: continue only when the chosen event's time is at or past
                    // matchRemainTime.
                    if (gameManager.state.matchRemainTime - ev.time > 0) //不是buzzerBeater
                        return isBuzzerBeater;
                }
                else
                {
                    return isBuzzerBeater;
                }
            }
            else
            {
                return isBuzzerBeater;
            }


            int tScore = gameManager.analyzer.currentOurTeamScore;
            int otherTScore = gameManager.analyzer.currentOtherTeamScore;
            // Gate three: if the shooting side is already ahead, the result is false.
            if (tScore <= otherTScore)
            {
                int scoreDiff = tScore - otherTScore;
                int shootScore = state.threePoint ? 3 : 2;
                // scoreDiff is zero or negative here, so the shot must overturn the gap. At 78 to
                // 80, a three gives -2 + 3 = 1, which is true, and a two gives 0, which is false
                // because a tie does not count. At 80 to 80, a two gives 2, which is true.
                if (scoreDiff + shootScore > 0)
                {
                    isBuzzerBeater = true;
                }
            }
            else
            {
                return isBuzzerBeater;
            }
        


            return isBuzzerBeater;
        }

        /// <summary>
        /// Picks the commentator line: two or three points from the ball's flag, raised to
        /// BuzzerBeater when ball_out falls at or past the end of the clock. A wide-open shot plays
        /// a wideopen or wideopenEnemy line instead, and nothing plays for a null character.
        /// </summary>
        public void PlayMCVoice(Character character)
        {
            if (m_Hook_PlayMCVoice != null)
            {
                m_Hook_PlayMCVoice.Call(new object[] { this, character });
                return;
            }
            if (m_Fix_PlayMCVoice != null)
            {
                m_Fix_PlayMCVoice.Call(new object[] { this, character });
            }


            MCU.Voice.Type type = MCU.Voice.Type.Null;
            if (ball.state.threePoint)
            {
                type = MCU.Voice.Type.ThreePoint;
            }
            else
            {
                type = MCU.Voice.Type.TwoPoint;
            }

            if (character != null)
            {
                CharacterAnimation characterAnimation = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);

                CharacterAnimation.Event ev = (characterAnimation != null) ? characterAnimation.FindEvent("ball_out") : null;
                //投球
                float customTime = gameManager.state.matchRemainTime - ((null != ev) ? ev.time : 0.0f); //BUZZERBEATER
                if (ev != null && customTime <= 0)
                    type = MCU.Voice.Type.BuzzerBeater;

                if (ball.wideopen_shoot)
                {
                    string type_name = "";
                    // The side is judged against the observed team in observer mode, otherwise
                    // against the local user's team.
                    if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                    {
                        if (character.team == Singleton<CharacterManager>.Instance.m_nObserverTargetTeam)
                        {
                            type_name = "wideopen";
                        }
                        else
                        {
                            type_name = "wideopenEnemy";
                        }
                    }
                    else
                    {
                        if (character.team == Character.user.team)
                        {
                            type_name = "wideopen";
                        }
                        else
                        {
                            type_name = "wideopenEnemy";
                        }
                    }
                    gameManager.npcController.mcu.PlaySound(type_name, MCU.Voice.Type.Null);  //要求wideopen一定播放
                }
                else
                {
                    gameManager.npcController.mcu.PlaySound(character.state.behaviour.ToString(), type);
                }

            }
        }

        /// <summary>
        /// Runs when the ball enters this behaviour. The ball position must be set before Parabola
        /// runs, because Parabola takes state.position as its launch point.
        /// </summary>
        private void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(new object[] { this });
            }


            Character shooter = Character.GetByID(state.charID);
            if (shooter && shooter.currentBehaviour != null)
            {
                shooter.currentBehaviour.StopShootSmoother();
            }

            if ( null != shooter && state.charBehaviour == CharacterBehaviour.ID.AlleyoopPass)
              ball.SetLastPass (shooter);

            DrawCircularSector();

            // This is timestamped in real time, not game time.
            ball.SetAssistDuration(state.charBehaviour, ballBehavID, Time.realtimeSinceStartup);

            // No skill name is scheduled in training modes.
            if (!GameModeHelper.isTraining)
                StartSkillName();

            Singleton<CharacterManager>.Instance.m_fLastShootingTime = GameTime.local;

            // Runs only in the main mode and outside replays. Slow motion runs at a 0.2 time scale
            // with the game manager in manual mode, and ManualUpdate or OnDisable restores it.
            if (!GameModeHelper.isNotMainMode && !ReplayManager.isReplayingMode && IsBuzzerBeater())  //比賽命中率計算模式 不啟動例外
            {
                gameManager.isSlowMotionEnabled = true;
                Time.timeScale = 0.2f;
                gameManager.manual = true;
                // Real time is used so that ManualUpdate's 2-second window is not stretched by the
                // 0.2 time scale.
                slowMotionStartTime = Time.realtimeSinceStartup;
                gameManager.IsBuzzerBeater = true;
            }

            // Reset so that ManualUpdate can flag ground contact again for this flight.
            ball.isCollidedWithTheGround = false;

            Character character = Character.GetByID(ball.state.charID);
            if (character != null)
            {
                // Fever recovers only for the observed target in observer mode, otherwise for the
                // user or the self-play AI; three-point shots recover with the ThreePoints action.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character myTarget = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (myTarget != null && character == myTarget)
                    {
                        Fever.Action action = Fever.Action.TwoPoints;//通常都是兩分球，除非有標記
                        if (state.threePoint)
                        {
                            action = Fever.Action.ThreePoints;
                        }
                        character.skill.fever.Recover(action);
                    }
                }
                else
                {
                    if (character == Character.user || character.IsSelfDeepLearningAI)
                    {
                        Fever.Action action = Fever.Action.TwoPoints;//通常都是兩分球，除非有標記
                        if (state.threePoint)
                        {
                            action = Fever.Action.ThreePoints;
                        }
                        character.skill.fever.Recover(action);
                    }
                }

                if (character.ballBone != null)
                {
                    if (character.state.mecanim == "chipout")////Q炸彈，球超高，手接傳球原地射門球會被抓住，所以用手指的座標。
                    {
                        Transform tran = character.model.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bip01 R Finger1");
                        if (tran != null)
                        {
                            state.position = tran.position;
                            // The height is forced to 2.9 whatever the finger's actual height.
                            state.position.y = 2.9f;
                        }
                    }
                    else
                    {
                        // Otherwise the ball starts at the character's ball bone.
                        Vector3 v = character.ballBone.position;
                        state.position = v;
                    }
                }
            }

            // Kinematic, so physics does not move the ball against the position set each frame.
            rigidbody.isKinematic = true;

            anim = BallAnimation.Find(state.animation);
            // The loose-ball time is measured from the shot's start time.
            state.loseballTime = state.time + anim.GetLooseBallTime();

            if (character != null && character.state.behaviour == CharacterBehaviour.ID.Shoot)//bugfix bug222110,若丟球方並非負責接球方
            {
                PlayMCVoice(character);  //轉換方法接口
            }

            // Any exception here is swallowed. duration is assigned first, so it survives a failed
            // GroundCollision lookup, while groundCollisionTime then keeps its earlier value.
            try
            {
                duration = anim.duration;
                groundCollisionTime = anim.FindEvent("GroundCollision").time;
            }
            catch (System.Exception)
            {
            }
            // Lets ManualUpdate snap to the end pose once for this flight.
            durartionEnd = false;

            Sound.Play("throwing", ball.audioSource);
            // Animation events are dispatched again from the first one.
            eventIndex = 0;

            ShowUIEffect();
            ball.ballEffectController.SetLifetimeSmoothTrail(true);  //用來控制Lifetime拖尾是否開啟
            ball.ballEffectController.SetActiveSmoothTrailEmit(true);  //決定球的拖尾

            // Looks for a character in a chipout or block action; if several match, the last one
            // in the list wins.
            List<Character> chars = Character.GetAll();
            for (int i = 0; i < chars.Count; i++)
            {
                if (chars[i].state.behaviour == CharacterBehaviour.ID.Chipout ||
                    CharacterBehaviourEx.GetActionType(chars[i].state.behaviour) == CharacterState.ActionType.Block)
                {
                    skill_User = chars[i];
                }
            }

            if (skill_User != null)
            {
                if (skill_User.state.behaviour == CharacterBehaviour.ID.Chipout)
                {
                    ball.ballEffectController.SetActiveSmoothTrailEmit(false);       //綠炸彈，一定不會生成拖尾顯示
                }
                else if (CharacterBehaviourEx.GetActionType(skill_User.state.behaviour) == CharacterState.ActionType.Block)
                {
                    if (skill_User.m_fNetworkLatency > 0.035)
                    {
                        ball.ballEffectController.SetActiveSmoothTrailEmit(false);   //超過0.035給0.035以下的使用預測不會生成拖尾顯示（冷卻不使用）
                    }
                    else if (skill_User.state.success && state.charBehaviour != CharacterBehaviour.ID.Tenacity)  //成功，且不是壓線球（投球軌跡與其他不相同）
                    {
                        ball.ballEffectController.SetActiveSmoothTrailEmit(false);   // BUG225977 => 紅色防守拉霸棒成功盲蓋(不含壓線)不見投球軌跡
                    }
                }
            }

            // Basic training and tutorial each get an OnShoot event, and at most one of them
            // fires.
            if (GameModeHelper.isBasicTraining)
            {
                BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnShoot);
            }
            else if (GameModeHelper.isTutorial)
            {
                TutorialManager.Invoke(TutorialBehaviour.TutorialEvent.OnShoot);
            }

            // Shot-type animations fly the analytic parabola; pass, chipout and block types use
            // only the animation curve. Types not listed keep bParabola from before.
            switch (anim.type)
            {
                case BallBehaviour.Type.RANGE_SHOOT:
                case BallBehaviour.Type.DUNK:
                case BallBehaviour.Type.LAYUP:
                case BallBehaviour.Type.JUMPBALL:
                case BallBehaviour.Type.HIGH_SHOT:
                case BallBehaviour.Type.NEAR_SHOT:
                case BallBehaviour.Type.LAYUP_NEAR: //BUG195830,追加LAYUP_NEAR在射門拋物線的判斷,目前，英雄已經都使用了我的拋物線
                    bParabola = true;
                    Parabola();
                    break;
                case BallBehaviour.Type.PASS_CHEST:
                case BallBehaviour.Type.PASS_BOUND:
                case BallBehaviour.Type.PASS_OVERHEAD:
                case BallBehaviour.Type.PASS_ALLEYOOP:
                case BallBehaviour.Type.PASS_SHORT:
                case BallBehaviour.Type.PASS_BASEBALL:
                case BallBehaviour.Type.ALLEYOOP_SHOT:
                case BallBehaviour.Type.CHIPOUT:
                case BallBehaviour.Type.FEVERCHIPOUT:
                case BallBehaviour.Type.SHOTBLOCK:
                    bParabola = false;
                    break;
            }

            // Jump balls never show a trail, overriding the earlier settings.
            if (anim.type == BallBehaviour.Type.JUMPBALL)
            {
                ball.ballEffectController.SetActiveSmoothTrailEmit(false);
            }

            // nicepass
            if (GameModeHelper.singlePlay && state.nicePass)  //Nice Pass 暫時不要
            {
                // Nice-pass data is cleared in single play.
                state.nicePass = false;
                state.nicepassPercent = 0;
                state.nicepassTime = 0;
            }
        }
        /// <summary>
        /// Launch velocity per axis, computed by Parabola and read by GetPosition along with
        /// fBall_time and Start_Pos.
        /// </summary>
        private float vx;
        private float vy;
        private float vz;
        /// <summary>
        /// Flight time from the shot's start to the animation's parabola collision event.
        /// </summary>
        private float fBall_time;
        Vector3 Start_Pos;
        /// <summary>
        /// True while GetPosition should use the analytic parabola.
        /// </summary>
        bool bParabola;
        /// <summary>
        /// Solves a launch velocity so that free fall reaches the animation's own position at its
        /// parabola collision time T. The horizontal axes move linearly, and vy solves y0 + vy*T -
        /// 0.5*g*T*T = target y.
        /// </summary>
        private void Parabola()
        {
            if (m_Hook_Parabola != null)
            {
                m_Hook_Parabola.Call(new object[] { this });
                return;
            }
            if (m_Fix_Parabola != null)
            {
                m_Fix_Parabola.Call(new object[] { this });
            }


            fBall_time = anim.GetParabolaCollisionEvent().time;
            Start_Pos = state.position;

            Vector3 vTarget = anim.GetPosition(fBall_time);

            vx = (vTarget.x - Start_Pos.x) / fBall_time;
            // Example: a target 1 below the start, g 10 and T 1 give vy = (-1 + 5) / 1 = 4, and 4
            // - 5 = -1 lands on the target.
            vy = ((vTarget.y - Start_Pos.y + (float)0.5 * g * fBall_time * fBall_time) / fBall_time);
            vz = (vTarget.z - Start_Pos.z) / fBall_time;
        }

        /// <summary>
        /// Plays the shoot-percent effect on the shooter unless replay skips character effects.
        /// </summary>
        void ShowShootPercent()
        {
            if (m_Hook_ShowShootPercent != null)
            {
                m_Hook_ShowShootPercent.Call(new object[] { this });
                return;
            }
            if (m_Fix_ShowShootPercent != null)
            {
                m_Fix_ShowShootPercent.Call(new object[] { this });
            }


            if (state != null)
            {
                Character shooter = Character.GetByID(state.charID);
                if (shooter != null && !ReplayManager.skipCharacterEffect)
                {
                    shooter.effect.Play("fx_shoot_percent");
                }
            }
        }

        /// <summary>
        /// Stops the shooter's nice-pass UI effect, and only when the ball state carries the
        /// nice-pass flag.
        /// </summary>
        void StopNicePassEffect()
        {
            if (m_Hook_StopNicePassEffect != null)
            {
                m_Hook_StopNicePassEffect.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopNicePassEffect != null)
            {
                m_Fix_StopNicePassEffect.Call(new object[] { this });
            }


            if (state != null && state.nicePass)
            {
                Character shooter = Character.GetByID(state.charID);
                if (null != shooter)
                {
                    shooter.effect.Stop("uiState_nicePass");
                }
            }
        }

        /// <summary>
        /// Called from OnEnable, so the dunk-fail UI shows as soon as a dunk-action shooter's ball
        /// is known not to go in.
        /// </summary>
        void ShowUIEffect()
        {
            if (m_Hook_ShowUIEffect != null)
            {
                m_Hook_ShowUIEffect.Call(new object[] { this });
                return;
            }
            if (m_Fix_ShowUIEffect != null)
            {
                m_Fix_ShowUIEffect.Call(new object[] { this });
            }


            if (state != null)
            {
                Character shooter = Character.GetByID(state.charID);
                if (null == shooter)
                    return;

                if (CharacterBehaviourEx.GetActionType(shooter.state.behaviour) == CharacterState.ActionType.Dunk
                        && !state.goalIn)
                {
                    shooter.effect.Play("uiState_dunkFail");
                }
            }
        }

        /// <summary>
        /// Keys for the two debug sectors: DrawCircularSector adds them and OnDisable removes them
        /// by the same names.
        /// </summary>
        private const string MAIN_CILRCULAR_SECTOR_NAME = "mainBlockCircularSector";
        private const string SUB_CILRCULAR_SECTOR_NAME = "subBlockCircularSector";

        /// <summary>
        /// Inspector values that feed only the debug block radius in DrawCircularSector.
        /// </summary>
        [Header("ShotBlock For Debug")]
        public float statDataBlock = 0;
        public float blockRangeGrowth;
        public float charSetHeight;
        public float statDataJump;
        public float shooterCharSetHeight = 0.0f;

        /// <summary>
        /// Debug-only view of the block zone. It draws a main sector whose radius grows with the
        /// block stat and with the height and jump difference, plus a sub sector taken straight
        /// from the table. Both are centred on the shooter's predicted position at the block judge
        /// time and turned by the shooter's yaw.
        /// </summary>
        private void DrawCircularSector()
        {
            if (m_Hook_DrawCircularSector != null)
            {
                m_Hook_DrawCircularSector.Call(new object[] { this });
                return;
            }
            if (m_Fix_DrawCircularSector != null)
            {
                m_Fix_DrawCircularSector.Call(new object[] { this });
            }


            if (DebugUI.isOn)
            {
                Character shooter = Character.GetByID(state.charID);
                if (shooter == null)
                    return;

                if (string.IsNullOrEmpty(shooter.state.charanim))  //還沒有進入動作，則會是null
                    return;

                ShootDataTable.Row shootDataRow = ShootDataTable.Find_name(shooter.state.charanim);
                if (shootDataRow != null)
                {
                    // Example: blockRadius 1, statDataBlock 10, blockRangeGrowth 0.01,
                    // charSetHeight 1.9, statDataJump 0.2, shooterCharSetHeight 2.0 and blockRes 0
                    // give 1 + 0.1 + 0.1 * 0.01 = 1.101.
                    float radius = shootDataRow.blockRadius + statDataBlock * blockRangeGrowth + (charSetHeight + statDataJump - shooterCharSetHeight - shootDataRow.blockRes) * blockRangeGrowth; 
                    Vector3 _currentBlockPos = shooter.PredictPosition(shooter.state.time + shootDataRow.blockJudgeTiming);
                    DebugUI.CircularSector(MAIN_CILRCULAR_SECTOR_NAME, _currentBlockPos.YZero(), radius, shootDataRow.blockAngle, shooter.state.yaw);
                    DebugUI.CircularSector(SUB_CILRCULAR_SECTOR_NAME, _currentBlockPos.YZero(), shootDataRow.subBlockRadius, shootDataRow.subBlockAngle, shooter.state.yaw);
                }
            }
        }

        /// <summary>
        /// Returns the position at an absolute game time. Within the parabola window it evaluates
        /// free fall from Start_Pos; afterwards, or with no parabola, it asks the ball animation,
        /// offset by the state's position. Example: elapsed 0.5, vy 4 and g 10 give y = y0 + 2 -
        /// 1.25 = y0 + 0.75.
        /// </summary>
        public override Vector3 GetPosition(BallState _state, float time)
        {
            if (m_Hook_GetPosition != null)
            {
                // The hook's first result is cast to Vector3 and returned directly.
                return (Vector3)m_Hook_GetPosition.Call(new object[] { this, _state, time })[0];
            }
            if (m_Fix_GetPosition != null)
            {
                m_Fix_GetPosition.Call(new object[] { this, _state, time });
            }


            float elapsed = time - _state.time;
            if (bParabola && elapsed < fBall_time)
            {
                return new Vector3(Start_Pos.x + vx * elapsed, Start_Pos.y + vy * elapsed - 0.5f * g * elapsed * elapsed, Start_Pos.z + vz * elapsed);
            }

            // Looks up the animation from the passed state when none has been set yet.
            if (anim == null)
            {
                anim = BallAnimation.Find(_state.animation);
            }
            return anim.GetShootBallPosition(elapsed, _state.position);
        }

        /// <summary>
        /// Tears down what OnEnable started. The parabola flag and the trail are reset only while
        /// the GameObject stays active in the hierarchy.
        /// </summary>
        void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(new object[] { this });
            }


            if (DebugUI.isOn)
            {
                DebugUI.RemoveCircularSector(MAIN_CILRCULAR_SECTOR_NAME);
                DebugUI.RemoveCircularSector(SUB_CILRCULAR_SECTOR_NAME);
            }
            StopSkillName();

            // Covers a ball that leaves this behaviour before ManualUpdate's 2-second window ends.
            if (gameManager.isSlowMotionEnabled)
            {
                Time.timeScale = 1.0f;
                gameManager.isSlowMotionEnabled = false;
                Singleton<GameManager>.Instance.manual = false;
            }

            if (gameObject.activeInHierarchy)
            {
                bParabola = false;   //BUG163338_SHOOTING-VISUALIZATION THE BALL MAY HAVE BEEN DELAYED IN SPEED
                ball.ballEffectController.SetActiveSmoothTrailEmit(false);
            }
        }
        /// <summary>
        /// Last chipout or block user found in OnEnable; it decides whether the trail shows.
        /// </summary>
        Character skill_User;
        void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(new object[] { this });
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(new object[] { this });
            }


            // ManualUpdate times the ball from GameTime.local, not from this deltaTime.
            ManualUpdate(Time.deltaTime);
        }

        /// <summary>
        /// Ends slow motion after 2 real seconds. Then, with elapsed = GameTime.local - state.time,
        /// it flags ground contact, snaps once to the end pose, and otherwise poses the ball from
        /// GetPosition.
        /// </summary>
        public override void ManualUpdate(float deltaTime)
        {
            if (m_Hook_ManualUpdate != null)
            {
                m_Hook_ManualUpdate.Call(new object[] { this, deltaTime });
                return;
            }
            if (m_Fix_ManualUpdate != null)
            {
                m_Fix_ManualUpdate.Call(new object[] { this, deltaTime });
            }


            if (gameManager.isSlowMotionEnabled && Time.realtimeSinceStartup >= slowMotionStartTime + 2.0f) //等待時間校正 
            {
                Time.timeScale = 1.0f;
                Singleton<GameManager>.Instance.manual = false;
                Singleton<GameManager>.Instance.isSlowMotionEnabled = false;
            }


            // Nothing moves until an animation has been found.
            if (anim == null)
            {
                return;
            }

            float t = GameTime.local;
            // Ground contact is flagged once elapsed passes the GroundCollision event time.
            if (groundCollisionTime < t - state.time && !ball.isCollidedWithTheGround)
            {
                ball.isCollidedWithTheGround = true;
            }

            // The first frame past duration places the ball at the animation's final pose and
            // returns; later frames fall through to GetPosition again.
            if (duration < t - state.time && !durartionEnd)
            {
                transform.position = anim.GetShootBallPosition(duration, state.position);
                transform.rotation = anim.GetShootBallRotation(duration, state.position, Singleton<Stage>.Instance.rim.position);
                durartionEnd = true;
                return;
            }

            transform.position = GetPosition(state, t);
            transform.rotation = anim.GetShootBallRotation(t - state.time, state.position, Singleton<Stage>.Instance.rim.position);

            // At most one event fires per frame, in list order, once its time has passed, so
            // several events due at once are spread over consecutive frames. Each event goes to
            // this GameObject and to the Stage as OnAnimEvent, with receivers optional.
            if (anim.events.Count > eventIndex && anim.events[eventIndex].time <= t - state.time)
            {
                SendMessage(onAnimEvent, anim.events[eventIndex].name, SendMessageOptions.DontRequireReceiver);
                if (Singleton<Stage>.Instance != null)
                {
                    Singleton<Stage>.Instance.SendMessage(onAnimEvent, anim.events[eventIndex].name, SendMessageOptions.DontRequireReceiver);
                }
                ++eventIndex;
            }
        }

        //檢查球飛行裡面是否包含該事件
        private BallAnimation anim;
        /// <summary>
        /// Index of the next animation event to dispatch.
        /// </summary>
        private int eventIndex = 0;
        private const string onAnimEvent = "OnAnimEvent";

        /// <summary>
        /// Animation length, compared against the time elapsed since state.time.
        /// </summary>
        private float duration;
        private bool durartionEnd = false;
        /// <summary>
        /// Real-time start of slow motion, checked in ManualUpdate.
        /// </summary>
        private float slowMotionStartTime;

        /// <summary>
        /// GroundCollision event time, compared against the time elapsed since state.time.
        /// </summary>
        private float groundCollisionTime;

        /// <summary>
        /// Gravity shared by Parabola and GetPosition. It must not change between the two, or the
        /// path no longer meets the target.
        /// </summary>
        public float g = 10.0f;

        /// <summary>
        /// Handle of the pending skill-name display; null when none is scheduled.
        /// </summary>
        private Coroutine skillNameCoroutine;

        /// <summary>
        /// For a ball that goes in, schedules the skill name for the GoalIn moment and replaces any
        /// pending one. Example: a shot at state.time 10 with GoalIn at 1.2 and the clock at 10.5
        /// waits 0.7 s; a time already past is clamped to 0.
        /// </summary>
        void StartSkillName()
        {
            if (m_Hook_StartSkillName != null)
            {
                m_Hook_StartSkillName.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartSkillName != null)
            {
                m_Fix_StartSkillName.Call(new object[] { this });
            }


            if (state.goalIn)
            {
                if (skillNameCoroutine != null)
                {
                    StopSkillName();
                }
                BallAnimation anim = BallAnimation.Find(state.animation);
                float time = 0.0f;
                if (anim != null)
                {
                    BallAnimation.Event ev = anim.FindEvent("GoalIn");
                    time = (state.time + ev.time) - GameTime.local;
                    time = Mathf.Max(0.0f, time);
                    skillNameCoroutine = StartCoroutine(SkillNameCoroutine(time));
                }
            }
        }

        /// <summary>
        /// Stops the coroutine if there is one and always clears the handle, so a repeated call
        /// does nothing more.
        /// </summary>
        void StopSkillName()
        {
            if (m_Hook_StopSkillName != null)
            {
                m_Hook_StopSkillName.Call(new object[] { this });
                return;
            }
            if (m_Fix_StopSkillName != null)
            {
                m_Fix_StopSkillName.Call(new object[] { this });
            }


            if (skillNameCoroutine != null)
            {
                StopCoroutine(skillNameCoroutine);
            }
            skillNameCoroutine = null;
        }

        /// <summary>
        /// Waits, then shows the skill name if the shot's behaviour has the GoalInSuccess
        /// condition.
        /// </summary>
        private IEnumerator SkillNameCoroutine(float time)
        {
            if (m_Hook_SkillNameCoroutine != null)
            {
                m_Hook_SkillNameCoroutine.Call(new object[] { this, time });
                // With a hook set, the coroutine ends right after calling it.
                yield break;
            }
            if (m_Fix_SkillNameCoroutine != null)
            {
                m_Fix_SkillNameCoroutine.Call(new object[] { this, time });
            }


            Character character = Character.GetByID(state.charID);
            CharacterState characterState = new CharacterState();
            // The state is copied before the wait, so the name shows the shooter's behaviour at
            // the shot, not after the delay.
            characterState = character.state.DeepClone();
            yield return new WaitForSeconds(time);
            if (SkillCommonTable.IsConditionType(state.charBehaviour, SkillCommonTable.ConditionType.GoalInSuccess))
            {
                Singleton<GameManager>.Instance.ui.plays.skillName.Show(characterState.behaviour, characterState, character);
            }
            // Clears skillNameCoroutine once the display is done.
            StopSkillName();
        }
    }
}
