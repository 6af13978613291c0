/*
 * Runs a power boxout: a character near the rim pushes away opponents found by
 * stat.GetMarkingCharacters using the configured boxout angle and range. In single play,
 * ProcessSingleBehaviour stuns qualifying opponents directly. Otherwise ProcessMultiBehaviour on
 * the server calls StartBoxout, which collects targets, marks a ball drop if one of them holds the
 * ball, and sends the state; StartAction on non-server instances then stuns the local user or the
 * observed character. The behaviour ends on the clip end, or on the server through Update's
 * timeout measured from m_fStartTime. Each method except the ID getter and OnAnimEnd checks an
 * optional static Lua Hook (which replaces the body) and a Fix (which runs before it).
 */
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class PowerBoxout : CharacterBehaviour
    {
        /// <summary>
        /// Replaced, not appended, each time StartBoxout or StartAction runs GetCharactersAffected.
        /// </summary>
        private List<Character> affectedCharacterList = new List<Character>();
        /// <summary>
        /// True when any affected opponent owned the ball; StartBoxout then writes the ball-drop
        /// fields into the state.
        /// </summary>
        private bool dropBall;
        /// <summary>
        /// GameTime.local recorded when the boxout starts. Update measures its timeout from here
        /// and acts only while the value is above zero.
        /// </summary>
        public float m_fStartTime;

        /// <summary>
        /// Lua overrides, one Hook and one Fix for each method; a Hook's first result replaces the
        /// return value, and a Fix is called before the C# body.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_GetCharactersAffected;
        private static LuaInterface.LuaFunction m_Fix_GetCharactersAffected;
        private static LuaInterface.LuaFunction m_Hook_StartAction;
        private static LuaInterface.LuaFunction m_Fix_StartAction;
        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
        private static LuaInterface.LuaFunction m_Hook_StartBoxout;
        private static LuaInterface.LuaFunction m_Fix_StartBoxout;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.PowerBoxout; }
        }

        /// <summary>
        /// Allowed only during a game or outside the main mode, and only when the relevant
        /// character is in CharacterMove. In observer mode that character is the observed one;
        /// otherwise it is this character. The distance to the rim must not exceed 4 units.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null) 
            { 
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[]{this})[0]); 
            }
            if (m_Fix_CanBehaviour != null) { m_Fix_CanBehaviour.Call (new object[]{ this}); }

            if ((gameManager.isDuringGame || GameModeHelper.isNotMainMode) == true)
            {
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    var obsCharacterInThirdPlayer = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (obsCharacterInThirdPlayer != null && obsCharacterInThirdPlayer.state.behaviour == CharacterBehaviour.ID.CharacterMove)
                    {
                        // Both branches measure from this behaviour's own state.position,
                        // unflattened, so height counts. A distance of 3.9 passes and 4.1 fails.
                        Vector3 dist = state.position - rim.position;
                        if (dist.magnitude > 4f)
                        {
                            return false;
                        }

                        return true;
                    }
                }
                else
                {
                    if (character.state.behaviour == CharacterBehaviour.ID.CharacterMove)
                    {
                        Vector3 dist = state.position - rim.position;
                        if (dist.magnitude > 4f)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The hook returns the list as its first value and dropBall as its second. Without a hook,
        /// opponents in one of the listed behaviours become targets.
        /// </summary>
        public List<Character> GetCharactersAffected(out bool dropBall)
        {
            if (m_Hook_GetCharactersAffected != null) 
            { 
                object[] objs = m_Hook_GetCharactersAffected.Call (new object[]{ this}); 
                dropBall = System.Convert.ToBoolean (objs [1]);
                return objs [0] as List<Character>; 
            }
            if (m_Fix_GetCharactersAffected != null) { m_Fix_GetCharactersAffected.Call (new object[]{ this}); }

            dropBall = false;
            var result = new List<Character>();

            // Passes twice the configured powerBoxoutAngle, along with the configured range.
            var characters = stat.GetMarkingCharacters(position, Vector3.zero, stat.@global.powerBoxoutAngle * 2f, stat.@global.powerBoxoutRange);

            for (int i = 0; i < characters.Count; i++)
            {
                var target = characters[i];
                if (target.state.behaviour == CharacterBehaviour.ID.Defstance
                 || target.state.behaviour == CharacterBehaviour.ID.OffenceScreen
                 || target.state.behaviour == CharacterBehaviour.ID.AutoDefstance
                 || target.state.behaviour == CharacterBehaviour.ID.Stuck
                 || target.state.behaviour == CharacterBehaviour.ID.StuckBoxOut
                 || target.state.behaviour == CharacterBehaviour.ID.StuckDefence
                 || target.state.behaviour == CharacterBehaviour.ID.StuckPostUp
                 || target.state.behaviour ==CharacterBehaviour.ID.CharacterMove
                 || target.state.behaviour ==CharacterBehaviour.ID.Keep
                 || target.state.behaviour ==CharacterBehaviour.ID.Dribble
                 || target.state.behaviour ==CharacterBehaviour.ID.Drivein
                    || target.state.behaviour == CharacterBehaviour.ID.Boxout)
                {
                    // Teammates are never added, whatever their behaviour.
                    if (character.team != target.team)
                    {
                        // Once one target owns the ball, the flag stays true for the rest of the
                        // loop.
                        if (!dropBall)
                        {
                            dropBall = ball.IsOwner(target.charID);
                        }
                        result.Add(target);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only on non-server instances, which rebuild the target list themselves. A target is
        /// stunned only if it is the observed character (in observer mode) or the local user, is in
        /// a listed behaviour, and the game is single play or outside the main mode.
        /// </summary>
        public override void StartAction()
        {
            if (m_Hook_StartAction != null) 
            { 
                m_Hook_StartAction.Call (new object[]{ this});
                return;
            }
            if (m_Fix_StartAction != null) { m_Fix_StartAction.Call (new object[]{ this}); }

            if (!server)
            {
                affectedCharacterList = GetCharactersAffected(out dropBall);
                if (affectedCharacterList.Count > 0)
                {
                    for (int i = 0; i < affectedCharacterList.Count; i++)
                    {
                        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                        {
                            var obsCharacterInThirdPlayer = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                            if (obsCharacterInThirdPlayer != null && affectedCharacterList[i] == obsCharacterInThirdPlayer)
                            {
                                if (affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckDefence
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Defstance
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.OffenceScreen
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.AutoDefstance
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckPostUp
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Stuck
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckBoxOut
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.CharacterMove
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Keep
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Dribble
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Drivein
                                    || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Boxout)
                                {
                                    if (GameModeHelper.singlePlay == true || GameModeHelper.isNotMainMode == true)
                                    {
                                        affectedCharacterList[i].skill.GetFBBehaviour<Stun>().StartStun(character, true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (affectedCharacterList[i] == Character.user)
                            {
                                if (affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckDefence
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Defstance
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.OffenceScreen
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.AutoDefstance
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckPostUp
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Stuck
                                 || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.StuckBoxOut
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.CharacterMove
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Keep
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Dribble
                                 || affectedCharacterList[i].state.behaviour ==CharacterBehaviour.ID.Drivein
                                    || affectedCharacterList[i].state.behaviour == CharacterBehaviour.ID.Boxout)
                                {
                                    if (GameModeHelper.singlePlay == true || GameModeHelper.isNotMainMode == true)
                                    {
                                        affectedCharacterList[i].skill.GetFBBehaviour<Stun>().StartStun(character, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A server-side fallback end in case OnAnimEnd does not arrive. Example: a 1.2 s clip
        /// started at 10.0 moves the character to CharacterMove once local time passes 11.35.
        /// Nothing happens when the clip is not found.
        /// </summary>
        void Update()
        {
            if (m_Hook_Update != null) 
            { 
                m_Hook_Update.Call (new object[]{ this});
                return;
            }
            if (m_Fix_Update != null) { m_Fix_Update.Call (new object[]{ this}); }

            if (server && m_fStartTime > 0f)
            {
                var anim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                if (anim != null)
                {
                    float elapsed = GameTime.local - m_fStartTime;
                    if (elapsed > anim.clip.length + 0.15f)
                    {
                        skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                    }
                }
            }
        }

        /// <summary>
        /// Has no Lua hook and always returns the character to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animState)
        {
            skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
        }

        /// <summary>
        /// Server only. Like the dunk, it broadcasts a clip-less intermediate state first, then
        /// sets the clip, stop position and start time and sends the state immediately. Outside
        /// single play, a ball drop marks the state unsuccessful and puts the ball at the owner's
        /// flattened position plus Stun's offset and velocity.
        /// </summary>
        public void StartBoxout()
        {
            if (m_Hook_StartBoxout != null) 
            { 
                m_Hook_StartBoxout.Call (new object[]{ this});
                return;
            }
            if (m_Fix_StartBoxout != null) { m_Fix_StartBoxout.Call (new object[]{ this}); }

            if (server)
            {
                affectedCharacterList = this.GetCharactersAffected(out dropBall);

                state.behaviour = charBehavID;
                state.turn = Singleton<GameManager>.Instance.state.turn;
                state.time = GameTime.local;
                state.yaw = character.yaw;
                state.targetVelocity = Vector3.zero;
                state.velocity = Vector3.zero;
                state.lookTarget = 0;
                state.position = position.YZero();
                // A null scale leaves the boxout clip's root motion unscaled.
                state.rootAnimScale = null;
                state.forceAnimPlay = false;
                state.lookTarget = 0;
                state.collision = true;
                state.mecanim = null;
                state.charanim = null;
                if (GameModeHelper.singlePlay == false)
                {
                    if (dropBall)
                    {
                        state.success = false;
                        state.ballPos =  ball.owner.position.YZero() + Stun.BALL_POSITION;
                        state.ballVelocity = Stun.BALL_VELOCITY;
                    }
                }
                NotifyStateChanged();

                state.mecanim = "power_boxout";
                state.charanim = "power_boxout";
                // The target position is the stop point from GetMoveStopPosition and is sent only
                // with the immediate state.
                state.targetPosition = this.GetMoveStopPosition();
                m_fStartTime = GameTime.local;
                character.SendCharacterStateImmediately(state);
            }
        }

        /// <summary>
        /// The single-play path stuns opponents directly in DribbleStuck mode. Its behaviour list
        /// omits Boxout, unlike GetCharactersAffected. It then sets the clip and start time and
        /// notifies without the immediate send.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null) 
            { 
                m_Hook_ProcessSingleBehaviour.Call (new object[]{ this});
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null) { m_Fix_ProcessSingleBehaviour.Call (new object[]{ this}); }

            var characters = stat.GetMarkingCharacters(position, Vector3.zero, stat.@global.powerBoxoutAngle * 2f, stat.@global.powerBoxoutRange);
            for (int i = 0; i < characters.Count; i++)
            {
                var target = characters[i];
                float overall = stat.data.power - target.stat.data.power;
                if (target.state.behaviour == CharacterBehaviour.ID.Defstance
                 || target.state.behaviour == CharacterBehaviour.ID.OffenceScreen
                 || target.state.behaviour == CharacterBehaviour.ID.AutoDefstance
                 || target.state.behaviour == CharacterBehaviour.ID.Stuck
                 || target.state.behaviour == CharacterBehaviour.ID.StuckBoxOut
                 || target.state.behaviour == CharacterBehaviour.ID.StuckDefence
                 || target.state.behaviour == CharacterBehaviour.ID.StuckPostUp
                 || target.state.behaviour ==CharacterBehaviour.ID.CharacterMove
                 || target.state.behaviour ==CharacterBehaviour.ID.Keep
                 || target.state.behaviour ==CharacterBehaviour.ID.Dribble
                    || target.state.behaviour == CharacterBehaviour.ID.Drivein)
                {
                    if (character.team != target.team)
                    {
                        target.skill.GetFBBehaviour<Stun>().StartStun(character, true, Stun.Mode.DribbleStuck);
                    }
                }
            }

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.yaw = character.yaw;
            state.targetVelocity = Vector3.zero;
            state.velocity = Vector3.zero;
            state.lookTarget = 0;
            state.position = position.YZero();
            state.charanim = "power_boxout";
            state.mecanim = "power_boxout";
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;
            // Starts the clock that Update's timeout reads on the server.
            m_fStartTime = GameTime.local;

            NotifyStateChanged(false);
        }

        /// <summary>
        /// Server only. StartBoxout must run first, because it sets state.mecanim to
        /// "power_boxout", whose length then decides how long input stays disabled.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null) 
            { 
                m_Hook_ProcessMultiBehaviour.Call (new object[]{ this});
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null) { m_Fix_ProcessMultiBehaviour.Call (new object[]{ this}); }

            if (server)
            {
                StartBoxout();
                DisableInputForSeconds(GetAnimLength(state.mecanim));
            }
        }
    }
}
