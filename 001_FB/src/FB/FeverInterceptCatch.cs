/*
 * Lets a defender use fever to catch a ball in flight. On the server, StartIntercept either spends
 * a fever press by sending a pending-behaviour packet or, without that input, performs the catch:
 * it faces the ball, predicts where the ball will be, sets a root-motion target, broadcasts the
 * state and plays effects. When the pending packet comes back without a failure, the character
 * gets a six-second pending window, fever is consumed, and a trail effect plays until PendingEnd
 * sees the window close or the team start attacking. GetBallInPosition supplies the catch point,
 * preferring the predicted position once computed.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;

namespace FB
{    
    public class FeverInterceptCatch : CharacterBehaviour
    {
        /// <summary>
        /// Predicted catch point; GetBallInPosition returns it only while isBallInPosCalculated is
        /// true, which OnDisable resets.
        /// </summary>
        private Vector3 interceptBallPos = Vector3.zero;

        /// <summary>
        /// Cached ball_in event of the catch clip, looked up lazily by StartIntercept or
        /// GetBallInPosition.
        /// </summary>
        private CharacterAnimation.Event animEvent;
        private bool isBallInPosCalculated;
        /// <summary>
        /// Effects played when the pending window opens and stopped by Clear.
        /// </summary>
        private string[] pendingEffects = { "fx_fever_trail" };
        /// <summary>
        /// Local time the pending window opened; zero means not running and keeps elapsedTime at
        /// zero.
        /// </summary>
        private float feverStartTime = 0f;

        /// <summary>
        /// A set Hook replaces the method; a set Fix runs first and the C# body then continues.
        /// </summary>
        private static LuaFunction m_Hook_StartAction = null;
        private static LuaFunction m_Fix_StartAction;
        private static LuaFunction m_Hook_Clear;
        private static LuaFunction m_Fix_Clear;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_PlayStartFx;
        private static LuaFunction m_Fix_PlayStartFx;
        private static LuaFunction m_Hook_OnReceivedPendingBehaviourPacket;
        private static LuaFunction m_Fix_OnReceivedPendingBehaviourPacket;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_PendingEnd;
        private static LuaFunction m_Fix_PendingEnd;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_DelayedOwnedBallReq;
        private static LuaFunction m_Fix_DelayedOwnedBallReq;
        private static LuaFunction m_Hook_StartIntercept;
        private static LuaFunction m_Fix_StartIntercept;
        private static LuaFunction m_Hook_GetBallInPosition;
        private static LuaFunction m_Fix_GetBallInPosition;

        #region implemented abstract members of CharacterBehaviour

        override public CharacterBehaviour.ID charBehavID { get { return ID.FeverInterceptCatch; } }

        public override void StartAction()
        {
            if (m_Hook_StartAction != null)
            {
                m_Hook_StartAction.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartAction != null)
                m_Fix_StartAction.Call(new object[] { this });

            // Any trail effect left from the pending phase is stopped as the action begins.
            Clear();
        }

        private void Clear()
        {
            if (m_Hook_Clear != null)
            {
                m_Hook_Clear.Call(new object[] { this });
                return;
            }
            if (m_Fix_Clear != null)
                m_Fix_Clear.Call(new object[] { this });

            foreach (string effectName in pendingEffects)
            {
                character.effect.Stop(effectName);
            }
        }

        /// <summary>
        /// Unity calls this when the component is disabled; resetting the flag makes the next
        /// GetBallInPosition fall back to the animation event.
        /// </summary>
        private void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnDisable != null)
                m_Fix_OnDisable.Call(new object[] { this });

            isBallInPosCalculated = false;
            feverStartTime = 0f;
            Clear();
        }

        public override void PlayStartFx(bool bFever)
        {
            if (m_Hook_PlayStartFx != null)
            {
                m_Hook_PlayStartFx.Call(new object[] { this, bFever });
                return;
            }
            if (m_Fix_PlayStartFx != null)
                m_Fix_PlayStartFx.Call(new object[] { this, bFever });

            // Effects play only while this behaviour is active, which is why StartIntercept calls
            // this after setting state.behaviour.
            if (state.behaviour != charBehavID)
                return;

            base.PlayStartFx(bFever);
        }

        public static float interceptRadius { get { return 1f; } }

        public override void OnReceivedPendingBehaviourPacket(PendingActionPacket packet)
        {
            if (m_Hook_OnReceivedPendingBehaviourPacket != null)
            {
                m_Hook_OnReceivedPendingBehaviourPacket.Call(new object[] { this, packet });
                return;
            }
            if (m_Fix_OnReceivedPendingBehaviourPacket != null)
                m_Fix_OnReceivedPendingBehaviourPacket.Call(new object[] { this, packet });

            // Any fail type above None drops the packet, leaving fever unspent and no effects
            // playing.
            if (packet.actionfailtype > ActionFailType.None)
                return;

            // Opens a FeverDuringTime window on the character for the pending behaviour, spends
            // fever, starts the trail and then the timer coroutine.
            character.pendingBehaviourInTime.behaviour = packet.behaviour;
            character.pendingBehaviourInTime.startTime = GameTime.local;
            character.pendingBehaviourInTime.duringTime = FeverDuringTime;

            character.skill.ConsumeFever(this);

            foreach (string effectName in pendingEffects)
            {
                character.effect.Play(effectName);
            }
            feverStartTime = GameTime.local;
            StartCoroutine(PendingEnd());
        }

        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(new object[] { this });

            // Not while already intercepting, only on the server side, and only for a character
            // whose team is not attacking.
            if (state.behaviour == charBehavID)
                return false;

            if (!character.server)
                return false;

            return !character.IsAttackTeam();
        }

        public virtual string anim { get { return "fever_intercept_catch"; } }

        protected float FeverDuringTime { get { return 6f; } }
        private float elapsedTime
        {
            get
            {
                // Example: started at 12.0, at local time 15.5 this is 3.5, so the pending wait
                // lasts until 18.0.
                return (feverStartTime > 0) ? GameTime.local - feverStartTime : 0f;
            }
        }

        private IEnumerator PendingEnd()
        {
            if (m_Hook_PendingEnd != null)
            {
                m_Hook_PendingEnd.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_PendingEnd != null)
                m_Fix_PendingEnd.Call(new object[] { this });

            // Waits while the team still defends and under six seconds have passed; either the
            // team turning to attack or the time running out ends the wait and stops the effects.
            yield return new WaitWhile(() =>
            {
                return !character.IsAttackTeam() && elapsedTime < FeverDuringTime;
            });

            Clear();
        }

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(new object[] { this, animEnd });
                return;
            }
            if (m_Fix_OnAnimEnd != null)
                m_Fix_OnAnimEnd.Call(new object[] { this, animEnd });

            // Effects stop on every end; clients run only the default end handling, and the server
            // moves a ball owner to Dribble and anyone else to CharacterMove.
            Clear();
            if (!server)
            {
                DefaultAnimEnd(animEnd);
                return;
            }

            if (ball.IsOwner(charID)) skill.ProcessFBTransition(ID.Dribble);
            else skill.ProcessFBTransition(ID.CharacterMove);
        }

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });

            StartIntercept();
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });

            StartIntercept();
        }

        //Server-> Client 의 OwnBallReq패킷이 도착하는 (약 RTT/2) 시간 만큼 대기함.
        public IEnumerator DelayedOwnedBallReq()
        {
            if (m_Hook_DelayedOwnedBallReq != null)
            {
                m_Hook_DelayedOwnedBallReq.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_DelayedOwnedBallReq != null)
                m_Fix_DelayedOwnedBallReq.Call(new object[] { this });

            yield return new WaitForSeconds(0.1f);
            ball.SendOwnBallRequest(charID, GameTime.local, charBehavID);
        }

        private void StartIntercept()
        {
            if (m_Hook_StartIntercept != null)
            {
                m_Hook_StartIntercept.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartIntercept != null)
                m_Fix_StartIntercept.Call(new object[] { this });

            if (!character.server)
                return;


            // With fever input the press only requests the pending window and blocks further fever
            // input for six seconds; the catch branch runs only when feverInput is false.
            if (feverInput)
            {
                DisableFeverInputForSeconds(FeverDuringTime);

                character.skill.SendPendingBehaviourPacket(charBehavID);
            }
            else
            {
                Clear();

                if (animEvent == null) animEvent = AnimEvent(anim, "ball_in");
                // Predicts the ball at the end of its current ball state, local time plus
                // ball.state.duration, and faces the ball's present position.
                interceptBallPos = ball.PredictPosition(GameTime.local + ball.state.duration);
                float targetYaw = VectorEx.Yaw(ball.position - this.position);

                // Set here so GetBallInPosition returns this prediction instead of the animation
                // event position.
                isBallInPosCalculated = true;
                state.behaviour = charBehavID;
                state.turn = Singleton<GameManager>.Instance.state.turn;
                state.time = GameTime.local;
                state.position = position.YZero();
                state.yaw = targetYaw;
                state.velocity = Vector3.zero;
                state.targetVelocity = Vector3.zero;
                state.mecanim = anim;
                state.charanim = anim;
                state.rootAnimScale = null;
                state.lookTarget = 0;

                Vector3 scale = Vector3.one;
                // Target position comes from the clip's root motion at its full length, scaled by
                // one (so unchanged) and rotated by targetYaw around the character's current
                // position.
                CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape,
                    character.state.mecanim);
                Vector3 serverPos = charAnim.GetRootPosition(charAnim.clip.length);
                serverPos.Scale(scale);
                serverPos = character.transform.position.LocalToWorldPoint(targetYaw, serverPos);
                state.targetPosition = serverPos; // Server에서 결정된 타겟 위치

                NotifyStateChanged(false);

                // Input stays off for the clip length, and PlayStartFx passes its behaviour check
                // because state.behaviour was set above.
                DisableInputForSeconds(GetAnimLength(state.mecanim));

                PlayStartFx(true);

                // 싱글플레이일때만 
                if(GameModeHelper.singlePlay)
                    StartCoroutine(DelayedOwnedBallReq());
            }

        }

        #endregion

        public Vector3 GetBallInPosition()
        {
            if (m_Hook_GetBallInPosition != null)
                return (Vector3)m_Hook_GetBallInPosition.Call(new object[] { this })[0];
            if (m_Fix_GetBallInPosition != null)
                m_Fix_GetBallInPosition.Call(new object[] { this });

            // Without a prediction, the ball_in event's ball position is placed relative to the
            // state position and yaw.
            if (isBallInPosCalculated) return interceptBallPos;

            if (animEvent == null) animEvent = AnimEvent(anim, "ball_in");

            return ((Vector3)state.position).LocalToWorldPoint(state.yaw, animEvent.ballPosition);
        }
    }
}
