/*
 * Runs a character's reaction to a dribble collision. StartDribbleCollision stores the opponent's
 * id and whether this side won or got stuck, then fills the shared CharacterState with the
 * "dribblecollision" clip, zero velocity and the current position, and publishes it. When that
 * clip ends, OnAnimEnd runs on the server only and reads those stored flags to pick the next
 * behaviour. That can be Dribble or CharacterMove by ball ownership, a pivot handed to Keep, or a
 * Stun aimed at the opponent. Most methods first consult a pair of static Lua functions: a set
 * Hook replaces the method body, while a set Fix runs first and the C# body then continues.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace FB
{
    public class DribbleCollision : CharacterBehaviour
    {
        Collision collision = new Collision();

        /// <summary>
        /// 충돌한 상대 정보
        /// </summary>
        public uint m_uColliderUID;

        /// <summary>
        /// 충동 승리 여부
        /// </summary>
        public bool m_bMyWin;

        /// <summary>
        /// 충돌 스턱 여부
        /// </summary>
        public bool m_bStuck;

        // lua custom begin
        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour = null;
        static LuaFunction m_Hook_OnEnable = null;
        static LuaFunction m_Fix_OnEnable = null;
        static LuaFunction m_Hook_Update = null;
        static LuaFunction m_Fix_Update = null;
        static LuaFunction m_Hook_StartStuck = null;
        static LuaFunction m_Fix_StartStuck = null;
        static LuaFunction m_Hook_StartPivot = null;
        static LuaFunction m_Fix_StartPivot = null;
        static LuaFunction m_Hook_OnMoveInputChanged = null;
        static LuaFunction m_Fix_OnMoveInputChanged = null;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaFunction m_Fix_ProcessMultiBehaviour = null;
        static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaFunction m_Fix_ProcessSingleBehaviour = null;
        // lua custom end
        public override ID charBehavID
        {
            get
            {
                return ID.DribbleCollision;
            }
        }

        public override bool CanBehaviour()
        {
            // lua custom begin
            if (m_Hook_CanBehaviour != null)
            {
                // A set hook decides alone: its first return value, converted with
                // Convert.ToBoolean, is the answer and the checks below are skipped.
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                // The fix runs only for its side effects; its result is dropped and the checks
                // below still decide.
                m_Fix_CanBehaviour.Call(this);
            }
            // lua custom end
            if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
                return false;
            // Refuses re-entry while this is already the character's current behaviour; the check
            // above refuses during the ball-clear phase of a MULTI_1ON1 game.
            if (character.state.behaviour == ID.DribbleCollision)
                return false;
            return true;
        }

        void OnEnable()
        {
            // lua custom begin
            if (m_Hook_OnEnable != null)
            {
                m_Hook_OnEnable.Call(this);
                return;
            }
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(this);
            }
            // lua custom end
        }

        void Update()
        {
            // lua custom begin
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }
            // lua custom end

            if (circleInput) return;
        }

        public void StartStuck()
        {
            // lua custom begin
            if (m_Hook_StartStuck != null)
            {
                m_Hook_StartStuck.Call(this);
                return;
            }
            if (m_Fix_StartStuck != null)
            {
                m_Fix_StartStuck.Call(this);
            }
            // lua custom end
            character.skill.GetFBBehaviour<Stuck>().StartStuck(m_uColliderUID);
            // Stuck is started against m_uColliderUID, which relies on StartDribbleCollision
            // having stored it; the flag is then raised and the character is stopped where it
            // stands.
            character.m_bZMoveCollide = true;
            character.CharacterStop(transform.position);
        }

        public void StartPivot()
        {
            // lua custom begin
            if (m_Hook_StartPivot != null)
            {
                m_Hook_StartPivot.Call(this);
                return;
            }
            if (m_Fix_StartPivot != null)
            {
                m_Fix_StartPivot.Call(this);
            }
            // lua custom end
            if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                // During the ball-clear phase of a 1-on-1 game, single or multi, no pivot is made:
                // the ball owner returns to Dribble and anyone else to CharacterMove.
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
                else
                {
                    skill.ProcessFBTransition(ID.CharacterMove);
                }
            }
            else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1 && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
                else
                {
                    skill.ProcessFBTransition(ID.CharacterMove);
                }
            }
            else
            {
                // In every other phase the character first transitions to Keep, and only then is
                // Keep's own StartPivot called.
                character.skill.ProcessFBTransition(ID.Keep);
                character.skill.GetFBBehaviour<Keep>().StartPivot();
            }
        }

        public override void OnMoveInputChanged(Vector3 _moveInput)
        {
            // lua custom begin
            if (m_Hook_OnMoveInputChanged != null)
            {
                m_Hook_OnMoveInputChanged.Call(this, _moveInput);
                return;
            }
            if (m_Fix_OnMoveInputChanged != null)
            {
                m_Fix_OnMoveInputChanged.Call(this, _moveInput);
            }
            // lua custom end
        }

        public override void OnAnimEnd(string animEnd)
        {
            // Only the server picks the follow-up behaviour; clients return at once and wait for
            // its state.
            if (server == false)
                return;
            if (m_bStuck)
            {
                // A stuck collision never rolls: the ball owner dribbles on and others walk.
                if (ball.IsOwner(charID))
                {
                    skill.ProcessFBTransition(ID.Dribble);
                }
                else
                {
                    skill.ProcessFBTransition(ID.CharacterMove);
                }

            }
            else if (m_bStuck == false)
            {
                if (m_bMyWin == false)
                {
                    // The random result picks the outcome. Results 0 and 1 both return to Dribble
                    // or CharacterMove by ball ownership, and 2 stamps the defence-collide time
                    // and pivots. Any other value starts this character's Stun with the opponent
                    // as target, skipped when GetByID finds no one.
                    switch (RandomEx.Range(90, 0, 9, 1))
                    {
                        case 0:
                            if (ball.IsOwner(charID))
                            {
                                skill.ProcessFBTransition(ID.Dribble);
                            }
                            else
                            {
                                skill.ProcessFBTransition(ID.CharacterMove);
                            }
                            break;
                        case 1:
                            if (ball.IsOwner(charID))
                            {
                                skill.ProcessFBTransition(ID.Dribble);
                            }
                            else
                            {
                                skill.ProcessFBTransition(ID.CharacterMove);
                            }
                            break;
                        case 2:
                            // Stamped before StartPivot, so it holds the local game time at which
                            // the pivot began.
                            character.m_fStartDefenceColideTime = GameTime.local;
                            this.StartPivot();
                            break;
                        default:
                            var target = Character.GetByID(m_uColliderUID);
                            if (target != null)
                                character.skill.GetFBBehaviour<Stun>().StartStun(target, true, Stun.Mode.Defalut, false);
                            break;
                    }
                }
                else if (m_bMyWin == true)
                {
                    // A winning character has no stun branch: 0 and 1 return to Dribble or
                    // CharacterMove, 2 pivots, and any other result leaves the current behaviour
                    // unchanged.
                    switch (RandomEx.Range(97, 0, 3))
                    {
                        case 0:
                            if (ball.IsOwner(charID))
                            {
                                skill.ProcessFBTransition(ID.Dribble);
                            }
                            else
                            {
                                skill.ProcessFBTransition(ID.CharacterMove);
                            }
                            break;
                        case 1:
                            if (ball.IsOwner(charID))
                            {
                                skill.ProcessFBTransition(ID.Dribble);
                            }
                            else
                            {
                                skill.ProcessFBTransition(ID.CharacterMove);
                            }
                            break;
                        case 2:
                            character.m_fStartDefenceColideTime = GameTime.local;
                            this.StartPivot();
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Both process methods have no C# body of their own; only the Lua hook or fix acts.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            // lua custom begin
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            // lua custom end
        }

        public override void ProcessSingleBehaviour()
        {
            // lua custom begin
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            // lua custom end
        }

        public void StartDribbleCollision(uint targetCollisionID, bool bMyWin, bool bStuck)
        {
            // These are stored first because OnAnimEnd and StartStuck read them later, after the
            // clip has started.
            m_uColliderUID = targetCollisionID;
            m_bMyWin = bMyWin;
            m_bStuck = bStuck;
            // The same name is written to both mecanim and charanim below.
            string animName = "dribblecollision";
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.ServerStartPos = transform.position;
            state.mecanim = animName;
            state.charanim = animName;
            state.time = GameTime.local;
            state.position = character.transform.position;
            // Velocity and target velocity are zeroed and the target is the current position, so
            // the character holds its place for the clip.
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.targetPosition = character.transform.position;
            Sound.Play("collision", character);
            float colliderCooltime = GameTime.local - character.m_fLastDefenceEventTime;
            character.m_fLastDefenceEventTime = GameTime.local;
            // The state is sent on this character's client channel before
            // NotifyStateChanged(false) runs, and the last-collide time is stamped after both.
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged(false);
            character.m_fLastCollideTime = GameTime.local;
        }
    }
}
