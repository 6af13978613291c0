/*
 * Automatically guards an opponent. CanBehaviour decides whether guarding can start.
 * ProcessSingleBehaviour and ProcessMultiBehaviour pick a target with FindTarget and pass it to
 * StartAutoDefstance, which fills the shared CharacterState and broadcasts it. Each frame, Update
 * checks exit transitions, keeps the marker objects at height zero, and then runs either
 * UpdateState (single play) or ChaseMarkTarget, which rewrite state.targetVelocity. OnEnable and
 * OnDisable show and hide the guide line and markers for the locally controlled or observed
 * character. Each method first checks its static Lua functions: a non-null m_Hook_ replaces the
 * whole C# body, while a non-null m_Fix_ is called first and the C# body still runs afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FB
{
    public class AutoDefstance : CharacterBehaviour
    {
        /// <summary>
        /// Guide line toward the guarded character; SetUIActive points it at targetCharacter and
        /// toggles its GameObject.
        /// </summary>
        public LineMachine lineMachine;

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.AutoDefstance;
            }
        }

        /// <summary>
        /// Shows the guide UI only for the character this client follows. In observer mode that is
        /// the observed character; otherwise it is Character.user. Both cases also require
        /// base.server. If no target has been chosen yet, it returns without showing anything, so
        /// SetUIActive(true) never runs against a null targetCharacter.
        /// </summary>
        private void OnEnable()
        {
            if (AutoDefstance.m_Hook_OnEnable != null)
            {
                AutoDefstance.m_Hook_OnEnable.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_OnEnable != null)
                {
                    AutoDefstance.m_Fix_OnEnable.Call(new object[] { this });
                }
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character byID = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (byID != null && base.server && this.character == byID)
                    {
                        if (this.targetCharacter == null)
                        {
                            return;
                        }
                        this.lineMachine.target = this.targetCharacter.gameObject;
                        this.SetUIActive(true);
                    }
                }
                else if (base.server && this.character == Character.user)
                {
                    if (this.targetCharacter == null)
                    {
                        return;
                    }
                    this.lineMachine.target = this.targetCharacter.gameObject;
                    this.SetUIActive(true);
                }
            }
        }

        /// <summary>
        /// The order of the checks matters. Each successful ProcessFBTransition returns at once, so
        /// later steps never run for a behaviour that has just been left.
        /// </summary>
        private void Update()
        {
            if (AutoDefstance.m_Hook_Update != null)
            {
                AutoDefstance.m_Hook_Update.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_Update != null)
                {
                    AutoDefstance.m_Fix_Update.Call(new object[] { this });
                }
                // Client-side settling: once the character is within 0.05 of m_vDest and is
                // neither colliding nor in a collision move, a m_fBoundMoveSpeed at or below -1000
                // is reset to 0.
                if (!base.server && !this.character.m_bOnColMove && !this.character.m_bOnCollide)
                {
                    if ((double)Vector3.Distance(this.character.transform.position, this.character.m_vDest) < 0.05 && this.character.m_fBoundMoveSpeed <= -1000.0)
                    {
                        this.character.m_fBoundMoveSpeed = 0.0f;
                    }
                }
                // With fever input held, BlockAndCatch is tried first and FeverVolleyballBlocking
                // second. Each is tried only when the character actually has that behaviour.
                if (base.server && this.feverInput)
                {
                    if (this.character.skill.GetFBBehaviour<BlockAndCatch>() && this.skill.ProcessFBTransition(CharacterBehaviour.ID.BlockAndCatch, false))
                    {
                        return;
                    }
                    if (this.character.skill.GetFBBehaviour<FeverVolleyballBlocking>() && this.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverVolleyballBlocking, false))
                    {
                        return;
                    }
                }
                // Forces the marker's height to zero every frame, whatever its parent does.
                if (this.autoDefstanceMark != null && this.autoDefstanceMark.activeInHierarchy)
                {
                    Vector3 position = this.autoDefstanceMark.transform.position;
                    this.autoDefstanceMark.transform.position = VectorEx.YZero(position);
                }
                // The target's own AutoDefstance marker is flattened here too, because SetUIActive
                // also switches that marker on.
                if (this.targetCharacter != null && this.targetCharacter.skill.GetFBBehaviour<AutoDefstance>() != null && this.targetCharacter.skill.GetFBBehaviour<AutoDefstance>().autoDefstanceMark.activeInHierarchy)
                {
                    Vector3 position = this.targetCharacter.skill.GetFBBehaviour<AutoDefstance>().autoDefstanceMark.transform.position;
                    this.targetCharacter.skill.GetFBBehaviour<AutoDefstance>().autoDefstanceMark.transform.position = VectorEx.YZero(position);
                }
                if (base.server)
                {
                    // Exit priorities: losing eligibility goes to CharacterMove, cross input goes
                    // to Steal, and circle input is handed to CharacterMove.CircleInputTransition.
                    // Only when none of these fires does guarding continue.
                    if (!this.CanBehaviour() && this.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false))
                    {
                        return;
                    }
                    if (this.crossInput && this.skill.ProcessFBTransition(CharacterBehaviour.ID.Steal, false))
                    {
                        return;
                    }
                    if (CharacterMove.CircleInputTransition(this.character, this.gameManager, this.ball))
                    {
                        return;
                    }
                    // Single play runs the animation-mode state machine, which also chases when
                    // autoMove is set. Multiplayer only updates the chase velocity.
                    if (GameModeHelper.singlePlay)
                    {
                        this.UpdateState();
                    }
                    else
                    {
                        this.ChaseMarkTarget();
                    }
                }
            }
        }

        /// <summary>
        /// The Keep transition is attempted only when the input becomes false, because the ||
        /// short-circuits. Only when that transition succeeds is the auto-defence target id
        /// cleared.
        /// </summary>
        public override void OnRectangleInputChanged(bool _dribbleInput)
        {
            if (AutoDefstance.m_Hook_OnRectangleInputChanged != null)
            {
                AutoDefstance.m_Hook_OnRectangleInputChanged.Call(new object[] { this, _dribbleInput });
            }
            else
            {
                if (AutoDefstance.m_Fix_OnRectangleInputChanged != null)
                {
                    AutoDefstance.m_Fix_OnRectangleInputChanged.Call(new object[] { this, _dribbleInput });
                }
                if (_dribbleInput || !this.skill.ProcessFBTransition(CharacterBehaviour.ID.Keep, false))
                {
                    return;
                }
                this.character.m_nAutoDefenceTargetID = 0U;
            }
        }

        /// <summary>
        /// Has no C# effect beyond the Lua functions. Fever input is instead polled through
        /// feverInput in Update.
        /// </summary>
        public override void OnFeverInputChanged(bool _feverInput)
        {
            if (AutoDefstance.m_Hook_OnFeverInputChanged != null)
            {
                AutoDefstance.m_Hook_OnFeverInputChanged.Call(new object[] { this, _feverInput });
            }
            else
            {
                if (AutoDefstance.m_Fix_OnFeverInputChanged != null)
                {
                    AutoDefstance.m_Fix_OnFeverInputChanged.Call(new object[] { this, _feverInput });
                }
            }
        }

        /// <summary>
        /// Drives the defence animation from the mark target's position. The current mode is read
        /// back from state.mecanim and the wanted mode is computed by GetNextMode. If the mark
        /// target no longer exists, nothing happens.
        /// </summary>
        private void UpdateState()
        {
            if (AutoDefstance.m_Hook_UpdateState != null)
            {
                AutoDefstance.m_Hook_UpdateState.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_UpdateState != null)
                {
                    AutoDefstance.m_Fix_UpdateState.Call(new object[] { this });
                }
                Character byID = Character.GetByID(this.state.markTarget);
                if (byID == null)
                {
                    return;
                }
                if (this.state.autoMove)
                {
                    this.ChaseMarkTarget();
                }
                AutoDefstance.Mode currentMode = this.GetCurrentMode();
                AutoDefstance.Mode nextMode = this.GetNextMode(byID);
                // A mode change swaps the animation unless the character is in Interfere and
                // interfereMaintain is still positive. GetAnimName recomputes the mode itself and
                // may reset the timer.
                if (currentMode != nextMode && (currentMode != AutoDefstance.Mode.Interfere || this.interfereMaintain <= 0.0))
                {
                    this.ChangeMecanimOnly(this.GetAnimName(this.state.markTarget));
                }
                // The hold timer counts down only while in Interfere with time left. Example:
                // GetAnimName sets 0.5, and at a 1/60 s frame step about 30 frames pass before a
                // change away from Interfere is allowed.
                if (currentMode != AutoDefstance.Mode.Interfere || this.interfereMaintain <= 0.0)
                {
                    return;
                }
                this.interfereMaintain -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Chooses the defender's mode from horizontal positions only, ignoring height through
        /// VectorEx.YZero. The checks run in order: Chase, then Pushed, then Interfere, with Chase
        /// as the fallback.
        /// </summary>
        private AutoDefstance.Mode GetNextMode(Character targetChar)
        {
            if (AutoDefstance.m_Hook_GetNextMode != null)
            {
                return (AutoDefstance.Mode)AutoDefstance.m_Hook_GetNextMode.Call(new object[] { this, targetChar })[0];
            }
            if (AutoDefstance.m_Fix_GetNextMode != null)
            {
                AutoDefstance.m_Fix_GetNextMode.Call(new object[] { this, targetChar });
            }
            // A horizontal separation above zero, the INTERFERE_RADIUS value, returns Chase
            // immediately.
            if ((double)Vector3.Distance(VectorEx.YZero(targetChar.position), VectorEx.YZero(this.character.position)) > 0.0)
            {
                return AutoDefstance.Mode.Chase;
            }
            // Pushed applies when the two bodies are within the sum of their radii plus 0.1 and
            // the target reports CanPush. Example: radii 0.4 and 0.5 give a limit of 1.0.
            if ((double)Vector3.Distance(VectorEx.YZero(targetChar.position), VectorEx.YZero(this.character.position)) <= (double)this.character.radius + targetChar.radius + 0.100000001490116 && targetChar.CanPush())
            {
                return AutoDefstance.Mode.Pushed;
            }
            Vector3 targetPos = VectorEx.YZero(targetChar.position);
            // The arc is centred on the target, has radius 0 and a 90 degree angle, and faces from
            // the target toward the rim. The test is whether this defender stands inside it.
            bool inArc = VectorEx.PointInArc(targetPos, 0.0f, 90f, VectorEx.Yaw(Singleton<Stage>.Instance.rim.position - targetPos), this.character.position);
            Vector3 velocity = (Vector3)this.state.velocity;
            // Interfere additionally needs this defender to be standing still (zero state
            // velocity) and the target to be the ball owner.
            if (inArc && (double)velocity.magnitude <= 0.0 && targetChar == this.ball.owner)
            {
                return AutoDefstance.Mode.Interfere;
            }
            return AutoDefstance.Mode.Chase;
        }

        /// <summary>
        /// Maps the mode for the given target to a mecanim name. A missing character falls back to
        /// "defense_chase". Choosing Interfere has a side effect: it starts the 0.5 s hold that
        /// UpdateState counts down.
        /// </summary>
        private string GetAnimName(uint targetCharID)
        {
            if (AutoDefstance.m_Hook_GetAnimName != null)
            {
                return Convert.ToString(AutoDefstance.m_Hook_GetAnimName.Call(new object[] { this, targetCharID })[0]);
            }

            if (AutoDefstance.m_Fix_GetAnimName != null)
            {
                AutoDefstance.m_Fix_GetAnimName.Call(new object[] { this, targetCharID });
            }

            Character byID = Character.GetByID(targetCharID);

            if (!(byID != null))
                return "defense_chase";

            switch (this.GetNextMode(byID))
            {
                case AutoDefstance.Mode.Chase:
                    return "defense_chase";
                case AutoDefstance.Mode.Interfere:
                    this.interfereMaintain = 0.5f;
                    return "defense_interfere";
                case AutoDefstance.Mode.Pushed:
                    return "defense_pushed";
                default:
                    return "defense_chase";
            }
        }

        /// <summary>
        /// Computes a velocity toward a spot on the line from the target to the rim. The spot lies
        /// d units in front of the target, where d is the distance to the rim minus 1, clamped to
        /// 0..4. Example: a target 3 units from the rim gives d = 2; a target 7 away gives d = 4.
        /// Within 0.1 of the spot, or with no such character, the result is zero.
        /// </summary>
        private Vector3 GetStartVelocity(uint targetCharID)
        {
            if (AutoDefstance.m_Hook_GetStartVelocity != null)
            {
                return (Vector3)AutoDefstance.m_Hook_GetStartVelocity.Call(new object[] { this, targetCharID })[0];
            }

            if (AutoDefstance.m_Fix_GetStartVelocity != null)
            {
                AutoDefstance.m_Fix_GetStartVelocity.Call(new object[] { this, targetCharID });
            }

            Character byID = Character.GetByID(targetCharID);

            if (byID != null)
            {
                Vector3 rhs = this.rim.position - byID.position;
                rhs.y = 0.0f;
                float d = Mathf.Max(0.0f, Mathf.Min(rhs.magnitude - 1f, 4f));
                if ((double)Vector3.Distance(VectorEx.YZero(byID.position) + rhs.normalized * d, VectorEx.YZero(this.position)) > 0.100000001490116)
                {
                    return VectorEx.YZero(VectorEx.YZero(byID.position) + rhs.normalized * d - this.position).normalized * this.stat.GetMovementSpeed();
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Commits to guarding targetCharID. It first retargets the mark bookkeeping and then, only
        /// when the target is within 4 units, rebuilds and broadcasts the full CharacterState.
        /// </summary>
        public void StartAutoDefstance(uint targetCharID)
        {
            if (AutoDefstance.m_Hook_StartAutoDefstance != null)
            {
                AutoDefstance.m_Hook_StartAutoDefstance.Call(new object[] { this, targetCharID });
            }
            else
            {
                if (AutoDefstance.m_Fix_StartAutoDefstance != null)
                {
                    AutoDefstance.m_Fix_StartAutoDefstance.Call(new object[] { this, targetCharID });
                }

                // During Stepback, the switch is deferred until the Stepback clip has played for
                // its full length and the character has come within 0.01 of m_vDest. Calling too
                // early is a silent no-op.
                if (this.character.state.behaviour == CharacterBehaviour.ID.Stepback)
                {
                    CharacterAnimation characterAnimation = CharacterAnimation.Find(this.table.bodyShape, this.state.mecanim);
                    if (characterAnimation != null)
                    {
                        if ((double)GameTime.local - this.character.m_fStartAniTime < (double)characterAnimation.clip.length)
                        {
                            return;
                        }
                    }
                    if (this.character.state.behaviour == CharacterBehaviour.ID.Stepback)
                    {
                        if ((double)Vector3.Distance(this.character.transform.position, this.character.m_vDest) > 0.00999999977648258)
                            return;
                    }
                }
                uint defenceTargetId = this.character.m_uDefenceTargetID;
                // When the defence target changes from a nonzero id, the old target is dropped
                // from the mark list and from the rendered marks. Its sector is hidden only
                // outside single play, because single play handles sectors through
                // markCharacter_single below.
                if ((int)targetCharID != (int)defenceTargetId && defenceTargetId > 0U)
                {
                    Character byId = Character.GetByID(defenceTargetId);
                    if (byId != null)
                    {
                        this.character.mark.MarkTargetList.Remove(byId);
                        this.character.stat.RemoveRenderMarkTarget(byId);
                        if (!GameModeHelper.singlePlay)
                        {
                            byId.mark.SetActiveCircularSector(false);
                        }
                    }
                }
                this.character.m_uDefenceTargetID = targetCharID;
                Character byID = Character.GetByID(targetCharID);
                // In single play the 120 sector follows the current target. A different target
                // takes the sector from the previous one; the same target has its sector re-shown
                // if it was hidden.
                if (GameModeHelper.singlePlay && byID != null && this.character.markCharacter_single != null)
                {
                    if ((int)byID.charID != (int)this.character.markCharacter_single.charID)
                    {
                        byID.mark.SetActiveCircularSector(true);
                        this.character.markCharacter_single.mark.SetActiveCircularSector(false);
                    }
                    else if (!this.character.markCharacter_single.mark.new_mark_sector120.activeSelf)
                    {
                        this.character.markCharacter_single.mark.SetActiveCircularSector(true);
                    }
                    this.character.markCharacter_single = byID;
                }
                if (byID == null)
                {
                    return;
                }
                // Beyond 4 units (AUTOMOVE_DISTANCE), only the bound move speed is reset.
                // Behaviour and state stay unchanged, although m_uDefenceTargetID has already been
                // updated.
                if ((double)Vector3.Distance(VectorEx.YZero(byID.transform.position), VectorEx.YZero(this.character.transform.position)) > 4.0)
                {
                    if (this.character.m_fBoundMoveSpeed <= -1000.0)
                    {
                        this.character.m_fBoundMoveSpeed = 0.0f;
                    }
                }
                else
                {
                    this.character.m_nAutoDefenceTargetID = byID.charID;
                    this.character.m_bZMoveCollide = false;
                    // Horizontal unit direction from the target toward the rim, used to place the
                    // defender between the two.
                    Vector3 toRim = this.rim.position - byID.transform.position;
                    toRim.y = 0.0f;
                    toRim.Normalize();

                    string autoname = "defense_chase";
                    this.state.behaviour = this.charBehavID;
                    this.state.turn = Singleton<GameManager>.Instance.state.turn;
                    this.state.time = GameTime.local;
                    this.state.position = (Vec3)VectorEx.YZero(this.transform.position);
                    this.state.yaw = VectorEx.Yaw(byID.transform.position - this.transform.position);
                    float movementSpeed = this.stat.GetMovementSpeed();
                    // The starting velocity comes from the current move input scaled by movement
                    // speed. The target velocity starts equal to it until ChaseMarkTarget rewrites
                    // it.
                    this.state.velocity = (Vec3)(this.moveInput * movementSpeed);
                    this.state.targetVelocity = this.state.velocity;
                    this.state.mecanim = autoname;
                    this.state.charanim = null;
                    this.state.rootAnimScale = null;
                    this.state.forceAnimPlay = false;
                    this.state.lookTarget = targetCharID;
                    this.state.markTarget = targetCharID;
                    this.state.autoMove = true;
                    this.state.collision = true;
                    this.state.feverStyle = 0U;
                    // Destination: 1.5 units from the target toward the rim, adjusted by
                    // ZMoveCollision against nearby characters.
                    this.state.targetPosition = (Vec3)this.character.positioner.ZMoveCollision(this.character.transform.position, VectorEx.YZero(byID.transform.position) + toRim * 1.5f, this.character.positioner.closedChars, true);
                    this.state.packetindex = this.character.packetindex;
                    // The direction, start, current and destination fields all describe the move
                    // from the current transform position to state.targetPosition. That m_vDest is
                    // what Update and the multiplayer branch of ChaseMarkTarget measure against.
                    this.character.m_vDirection = Vector3.Normalize((Vector3)this.state.targetPosition - this.transform.position);
                    this.state.ClientDirectionVector = (Vec3)this.character.m_vDirection;
                    this.state.ServerStartPos = (Vec3)this.transform.position;
                    this.character.state.position = (Vec3)this.transform.position;
                    this.character.m_vStart = this.transform.position;
                    this.character.m_vCurPos = this.transform.position;
                    this.character.m_vDest = (Vector3)this.state.targetPosition;
                    this.character.m_bInter = true;
                    if (this.character.m_fBoundMoveSpeed <= -1000.0)
                    {
                        this.character.m_fBoundMoveSpeed = 0.0f;
                    }
                    // Sends the state on this character's client channel before
                    // NotifyStateChanged.
                    Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(this.charID), this.state);
                    this.NotifyStateChanged(false);
                }
            }
        }

        /// <summary>
        /// Prefers a freshly found target. When FindTarget returns 0, the previously stored
        /// targetCharacter is used again.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
            if (AutoDefstance.m_Hook_ProcessSingleBehaviour != null)
            {
                AutoDefstance.m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_ProcessSingleBehaviour != null)
                {
                    AutoDefstance.m_Fix_ProcessSingleBehaviour.Call(new object[] { this });
                }
                uint targetId = AutoDefstance.FindTarget(this.character);
                if (targetId > 0U)
                {
                    this.targetCharacter = Character.GetByID(targetId);
                }
                this.StartAutoDefstance(this.targetCharacter.charID);
            }
        }
        /// <summary>
        /// Same target selection as single play. The per-frame difference lies only in how Update
        /// drives the behaviour afterwards.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (AutoDefstance.m_Hook_ProcessMultiBehaviour != null)
            {
                AutoDefstance.m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_ProcessMultiBehaviour != null)
                {
                    AutoDefstance.m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
                }
                uint targetId = AutoDefstance.FindTarget(this.character);
                if (targetId > 0U)
                {
                    this.targetCharacter = Character.GetByID(targetId);
                }
                this.StartAutoDefstance(this.targetCharacter.charID);
            }
        }
        /// <summary>
        /// Any change in move input re-runs behaviour processing, which re-selects the target.
        /// </summary>
        public override void OnMoveInputChanged(Vector3 _moveInput)
        {
            if (AutoDefstance.m_Hook_OnMoveInputChanged != null)
            {
                AutoDefstance.m_Hook_OnMoveInputChanged.Call(new object[] { this, _moveInput });
            }
            else
            {
                if (AutoDefstance.m_Fix_OnMoveInputChanged != null)
                {
                    AutoDefstance.m_Fix_OnMoveInputChanged.Call(new object[] { this, _moveInput });
                }
                this.ProcessBehaviour();
            }
        }
        /// <summary>
        /// Guarding is allowed only for the defending team, outside Stepback, while the ball is not
        /// in a SHOOT behaviour, and when some opponent is within range.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (AutoDefstance.m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(AutoDefstance.m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            }

            if (AutoDefstance.m_Fix_CanBehaviour != null)
            {
                AutoDefstance.m_Fix_CanBehaviour.Call(new object[] { this });
            }

            if (this.character.currentBehaviour.charBehavID == CharacterBehaviour.ID.Stepback)
                return false;

            if (this.character.IsAttackTeam())
                return false;

            if (this.ball.state.behaviour == BallBehaviour.ID.SHOOT)
                return false;

            return AutoDefstance.FindTarget(this.character) > 0U;
        }
        /// <summary>
        /// INTERFERE_RADIUS and INTERFERE_ANGLE hold the same values as the literals used in
        /// GetNextMode's arc test.
        /// </summary>
        private const float INTERFERE_RADIUS = 0.0f;
        private const float INTERFERE_ANGLE = 90f;
        /// <summary>
        /// Both detect ranges equal the 4.0 literal that FindTarget uses in either play mode.
        /// </summary>
        private const float TARGET_DETECT_RANGE = 4f;
        private const float SINGLE_TARGET_DETECT_RANGE = 4f;
        /// <summary>
        /// Seconds left before an Interfere animation may be replaced. It is set to 0.5 by
        /// GetAnimName and decremented in UpdateState.
        /// </summary>
        private float interfereMaintain;
        private const float AUTOMOVE_DISTANCE = 4f;
        /// <summary>
        /// Same value as the cap on the chase spot distance in the single-play branch of
        /// ChaseMarkTarget.
        /// </summary>
        private const float SINGLE_AUTOMOVE_DISTANCE = 1.6f;
        private const float LIMIT_LATENCY = 0.15f;
        /// <summary>
        /// Guarded character chosen by the Process*Behaviour methods. It is read by the UI code and
        /// cleared by OnDisable.
        /// </summary>
        private Character targetCharacter;
        /// <summary>
        /// Marker object toggled by SetUIActive and kept at height zero in Update.
        /// </summary>
        public GameObject autoDefstanceMark;

        /// <summary>
        /// One Hook/Fix pair per method. A Hook replaces the method body; a Fix is called and the
        /// body continues.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_OnEnable = null;
        private static LuaInterface.LuaFunction m_Fix_OnEnable;
        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
        private static LuaInterface.LuaFunction m_Hook_OnRectangleInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnRectangleInputChanged;
        private static LuaInterface.LuaFunction m_Hook_OnFeverInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnFeverInputChanged;
        private static LuaInterface.LuaFunction m_Hook_UpdateState;
        private static LuaInterface.LuaFunction m_Fix_UpdateState;
        private static LuaInterface.LuaFunction m_Hook_GetNextMode;
        private static LuaInterface.LuaFunction m_Fix_GetNextMode;
        private static LuaInterface.LuaFunction m_Hook_GetAnimName;
        private static LuaInterface.LuaFunction m_Fix_GetAnimName;
        private static LuaInterface.LuaFunction m_Hook_GetStartVelocity;
        private static LuaInterface.LuaFunction m_Fix_GetStartVelocity;
        private static LuaInterface.LuaFunction m_Hook_StartAutoDefstance;
        private static LuaInterface.LuaFunction m_Fix_StartAutoDefstance;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_OnMoveInputChanged;
        private static LuaInterface.LuaFunction m_Fix_OnMoveInputChanged;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_FindTarget;
        private static LuaInterface.LuaFunction m_Fix_FindTarget;
        private static LuaInterface.LuaFunction m_Hook_GetCurrentMode;
        private static LuaInterface.LuaFunction m_Fix_GetCurrentMode;
        private static LuaInterface.LuaFunction m_Hook_ChaseMarkTarget;
        private static LuaInterface.LuaFunction m_Fix_ChaseMarkTarget;
        private static LuaInterface.LuaFunction m_Hook_SetUIActive;
        private static LuaInterface.LuaFunction m_Fix_SetUIActive;
        private static LuaInterface.LuaFunction m_Hook_OnDisable;
        private static LuaInterface.LuaFunction m_Fix_OnDisable;

        /// <summary>
        /// Picks an opponent within 4 horizontal units. If the ball owner is in range it is
        /// returned as soon as it is reached, so it always wins regardless of list order. Otherwise
        /// the nearest in-range opponent is returned, or 0 when none is in range. Example:
        /// opponents at 2.5 and 3.0 where the second holds the ball returns the second.
        /// </summary>
        public static uint FindTarget(Character currentCharacter)
        {
            if (AutoDefstance.m_Hook_FindTarget != null)
            {
                return System.Convert.ToUInt32(AutoDefstance.m_Hook_FindTarget.Call(new object[] { currentCharacter })[0]);
            }

            if (AutoDefstance.m_Fix_FindTarget != null)
            {
                AutoDefstance.m_Fix_FindTarget.Call(new object[] { currentCharacter });
            }

            Character byID = null;
            // Starts above the 4 unit range, so the first in-range opponent always becomes the
            // candidate.
            float minDistance = 100f;
            using (List<Character>.Enumerator enumerator = Character.GetAllByTeam(currentCharacter.opponentTeam).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Character current = enumerator.Current;
                    float distance = Vector3.Distance(VectorEx.YZero(currentCharacter.position), VectorEx.YZero(current.position));
                    if (GameModeHelper.singlePlay)
                    {
                        if ((double)distance > 4.0)
                            continue;
                    }
                    else if ((double)distance > 4.0)
                    {
                        continue;
                    }
                    if (Singleton<Ball>.Instance.owner == current)
                    {
                        return current.charID;
                    }
                    else if ((double)distance < (double)minDistance)
                    {
                        byID = current;
                        minDistance = distance;
                    }
                }
            }
            return byID ? byID.charID : 0U;
        }

        /// <summary>
        /// Recovers the mode from the current mecanim name. Any other name, including null, reads
        /// as Chase.
        /// </summary>
        private AutoDefstance.Mode GetCurrentMode()
        {
            if (AutoDefstance.m_Hook_GetCurrentMode != null)
            {
                return (AutoDefstance.Mode)AutoDefstance.m_Hook_GetCurrentMode.Call(new object[] { this })[0];
            }

            if (AutoDefstance.m_Fix_GetCurrentMode != null)
                AutoDefstance.m_Fix_GetCurrentMode.Call(new object[] { this });

            switch (this.state.mecanim)
            {
                case "defense_chase":
                    return AutoDefstance.Mode.Chase;
                case "defense_interfere":
                    return AutoDefstance.Mode.Interfere;
                case "defense_pushed":
                    return AutoDefstance.Mode.Pushed;
                default:
                    return AutoDefstance.Mode.Chase;
            }
        }

        /// <summary>
        /// Sets state.targetVelocity only; it does not move the character directly. Both branches
        /// stop (zero velocity) within 0.1 of the goal and do nothing when the mark target is
        /// missing.
        /// </summary>
        private void ChaseMarkTarget()
        {
            if (AutoDefstance.m_Hook_ChaseMarkTarget != null)
            {
                AutoDefstance.m_Hook_ChaseMarkTarget.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_ChaseMarkTarget != null)
                    AutoDefstance.m_Fix_ChaseMarkTarget.Call(new object[] { this });

                if (!GameModeHelper.singlePlay)
                {
                    Character byID = Character.GetByID(this.state.markTarget);
                    if (byID == null)
                        return;
                    // Multiplayer heads for the m_vDest set by StartAutoDefstance. Beyond 4 units
                    // targetVelocity is left unchanged.
                    Vector3 checkPosition = this.character.m_vDest;

                    float distance = Vector3.Distance(checkPosition, VectorEx.YZero(this.character.position));

                    if ((double)distance > 4.0)
                        return;
                    if ((double)distance > 0.100000001490116)
                    {
                        this.state.targetVelocity = (Vec3)(VectorEx.YZero(checkPosition - this.character.transform.position).normalized * this.stat.GetMovementSpeed());
                    }
                    else
                    {
                        this.state.targetVelocity = (Vec3)Vector3.zero;
                    }
                }
                else
                {
                    Character byID = Character.GetByID(this.state.markTarget);
                    if (byID == null)
                        return;

                    Vector3 toRim = this.rim.position - byID.position;
                    toRim.y = 0.0f;
                    // Single play recomputes a spot on the target-to-rim line, d in front of the
                    // target, where d is the rim distance minus 1 clamped to 0..1.6. Example: a
                    // target 2 from the rim gives d = 1; 5 away gives 1.6; 0.5 away gives 0, so
                    // the spot is the target itself.
                    float d = Mathf.Max(0.0f, Mathf.Min(toRim.magnitude - 1f, 1.6f));
                    Vector3 spot = VectorEx.YZero(byID.position) + toRim.normalized * d;

                    if ((double)Vector3.Distance(spot, VectorEx.YZero(this.position)) > 0.100000001490116)
                    {
                        this.state.targetVelocity = (Vec3)(VectorEx.YZero(spot - this.position).normalized * this.stat.GetMovementSpeed());
                    }
                    else
                    {
                        this.state.targetVelocity = (Vec3)Vector3.zero;
                    }
                }
            }
        }

        /// <summary>
        /// Enabling points the line at targetCharacter without a null check, so callers must have a
        /// target. Disabling skips the target's marker when there is no target.
        /// </summary>
        private void SetUIActive(bool value)
        {
            if (AutoDefstance.m_Hook_SetUIActive != null)
            {
                AutoDefstance.m_Hook_SetUIActive.Call(new object[] { this, value });
            }
            else
            {
                if (AutoDefstance.m_Fix_SetUIActive != null)
                    AutoDefstance.m_Fix_SetUIActive.Call(new object[] { this, value });

                if (value)
                    this.lineMachine.target = this.targetCharacter.gameObject;

                this.lineMachine.gameObject.SetActive(value);
                this.autoDefstanceMark.SetActive(value);

                if (this.targetCharacter != null)
                    this.targetCharacter.skill.GetFBBehaviour<AutoDefstance>().autoDefstanceMark.SetActive(value);
            }
        }

        /// <summary>
        /// Hides the UI and forgets the target under the same conditions OnEnable uses to show it.
        /// In other cases targetCharacter is kept.
        /// </summary>
        private void OnDisable()
        {
            if (AutoDefstance.m_Hook_OnDisable != null)
            {
                AutoDefstance.m_Hook_OnDisable.Call(new object[] { this });
            }
            else
            {
                if (AutoDefstance.m_Fix_OnDisable != null)
                    AutoDefstance.m_Fix_OnDisable.Call(new object[] { this });

                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character byID = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                    if (byID != null && base.server && this.character == byID)
                    {
                        this.SetUIActive(false);
                        this.targetCharacter = null;
                    }
                }
                else if (base.server && this.character == Character.user)
                {
                    this.SetUIActive(false);
                    this.targetCharacter = null;
                }
            }
        }

        /// <summary>
        /// Defence animation modes, each paired with one mecanim name in GetAnimName and
        /// GetCurrentMode.
        /// </summary>
        private enum Mode
        {
            Chase,
            Interfere,
            Pushed,
        }
    }
}
