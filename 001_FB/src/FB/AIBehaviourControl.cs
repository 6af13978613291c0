/*
 * Translates AI commands into the button and stick state a Character reads, so AI players act
 * through the same input fields a controller would set. Each method, coroutine and Unity callback
 * first checks a static Lua function pair: a non-null Hook_ function replaces the C# body,
 * otherwise a non-null Fix_ function runs first and the C# body follows. Movement is split between
 * MoveTarget or MoveDir, which store a goal or direction, and FixedUpdate, which every physics
 * step steers toward the goal through GetMoveDirection and IsCollision and writes input.move. Most
 * action commands call StopAllCoroutines first, so a pending timed button press or release from an
 * earlier command cannot fire into the new action. Awake must run before the others because most
 * bodies dereference character without a null check.
 */
namespace FB
{
    using LuaInterface;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class AIBehaviourControl : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake; CancelInput is the only body that checks it for null.
        /// </summary>
        private Character character;
        /// <summary>
        /// Goal on the ground plane, with y forced to 0 by MoveTarget; FixedUpdate clears
        /// isMoveTarget once the character is CloseEnough to it.
        /// </summary>
        private Vector3 moveTarget = Vector3.zero;
        /// <summary>
        /// Minimum seconds between accepted MoveTarget calls, counted from startMoveTime.
        /// </summary>
        private float moveDuration = 0.3f;
        /// <summary>
        /// GameTime.local at the moment isMoveTarget was last set to true.
        /// </summary>
        private float startMoveTime;
        private bool _isMoveTarget;
        /// <summary>
        /// True while steering toward the detour point in moveTempTarget instead of moveTarget.
        /// </summary>
        private bool isMoveTempTarget;
        /// <summary>
        /// Raw, unnormalised vector copied into input.move on every FixedUpdate.
        /// </summary>
        private Vector3 moveDir = Vector3.zero;
        /// <summary>
        /// Detour point 2 units from the character, chosen by GetMoveDirection when the straight
        /// heading is blocked.
        /// </summary>
        private Vector3 moveTempTarget = Vector3.zero;
        /// <summary>
        /// Static, so shared by every instance: each member has a Fix_ and a Hook_ slot, names with
        /// a leading underscore pair with the private coroutines, and Pass_1 pairs with the
        /// Pass(Character) overload.
        /// </summary>
        private static LuaFunction m_Fix_Awake;
        private static LuaFunction m_Hook_Awake;
        private static LuaFunction m_Fix_IsCollision;
        private static LuaFunction m_Hook_IsCollision;
        private static LuaFunction m_Fix_GetMoveDirection;
        private static LuaFunction m_Hook_GetMoveDirection;
        private static LuaFunction m_Fix_FixedUpdate;
        private static LuaFunction m_Hook_FixedUpdate;
        private static LuaFunction m_Fix_GetCharacterBehaviour;
        private static LuaFunction m_Hook_GetCharacterBehaviour;
        private static LuaFunction m_Fix_CancelInput;
        private static LuaFunction m_Hook_CancelInput;
        private static LuaFunction m_Fix_Stop;
        private static LuaFunction m_Hook_Stop;
        private static LuaFunction m_Fix_MoveTarget_1;
        private static LuaFunction m_Hook_MoveTarget_1;
        private static LuaFunction m_Fix_MoveDir;
        private static LuaFunction m_Hook_MoveDir;
        private static LuaFunction m_Fix_Shoot;
        private static LuaFunction m_Hook_Shoot;
        private static LuaFunction m_Fix_ShootFake;
        private static LuaFunction m_Hook_ShootFake;
        private static LuaFunction m_Fix__ShootFake;
        private static LuaFunction m_Hook__ShootFake;
        private static LuaFunction m_Fix_Steal;
        private static LuaFunction m_Hook_Steal;
        private static LuaFunction m_Fix_Block;
        private static LuaFunction m_Hook_Block;
        private static LuaFunction m_Fix_PostUp;
        private static LuaFunction m_Hook_PostUp;
        private static LuaFunction m_Fix_Faceup;
        private static LuaFunction m_Hook_Faceup;
        private static LuaFunction m_Fix_Drivein;
        private static LuaFunction m_Hook_Drivein;
        private static LuaFunction m_Fix_PostSpin;
        private static LuaFunction m_Hook_PostSpin;
        private static LuaFunction m_Fix_CrossOver;
        private static LuaFunction m_Hook_CrossOver;
        private static LuaFunction m_Fix_OffenceScreen;
        private static LuaFunction m_Hook_OffenceScreen;
        private static LuaFunction m_Fix_PassRequest;
        private static LuaFunction m_Hook_PassRequest;
        private static LuaFunction m_Fix__PassRequest;
        private static LuaFunction m_Hook__PassRequest;
        private static LuaFunction m_Fix_Boxout;
        private static LuaFunction m_Hook_Boxout;
        private static LuaFunction m_Fix_CancelBoxout;
        private static LuaFunction m_Hook_CancelBoxout;
        private static LuaFunction m_Fix_CancelPostup;
        private static LuaFunction m_Hook_CancelPostup;
        private static LuaFunction m_Fix_Pass;
        private static LuaFunction m_Hook_Pass;
        private static LuaFunction m_Fix_Pass_1;
        private static LuaFunction m_Hook_Pass_1;
        private static LuaFunction m_Fix_ForcePass;
        private static LuaFunction m_Hook_ForcePass;
        private static LuaFunction m_Fix_Dunk;
        private static LuaFunction m_Hook_Dunk;
        private static LuaFunction m_Fix_Layup;
        private static LuaFunction m_Hook_Layup;
        private static LuaFunction m_Fix_DefStance;
        private static LuaFunction m_Hook_DefStance;
        private static LuaFunction m_Fix_Rebound;
        private static LuaFunction m_Hook_Rebound;
        private static LuaFunction m_Fix_Divingcatch;
        private static LuaFunction m_Hook_Divingcatch;
        private static LuaFunction m_Fix__Divingcatch;
        private static LuaFunction m_Hook__Divingcatch;
        private static LuaFunction m_Fix_Spinmove;
        private static LuaFunction m_Hook_Spinmove;
        private static LuaFunction m_Fix_ProcessSkill;
        private static LuaFunction m_Hook_ProcessSkill;
        private static LuaFunction m_Fix_ProcessFBSkill;
        private static LuaFunction m_Hook_ProcessFBSkill;
        private static LuaFunction m_Fix_ProcessFBSkillCoroutine;
        private static LuaFunction m_Hook_ProcessFBSkillCoroutine;

        /// <summary>
        /// Setting true stamps startMoveTime so the MoveTarget throttle counts from the last
        /// accepted target; setting false leaves the stamp unchanged.
        /// </summary>
        private bool isMoveTarget
        {
            get => 
                this._isMoveTarget;
            set
            {
                if (value)
                {
                    this.startMoveTime = GameTime.local;
                }
                this._isMoveTarget = value;
            }
        }

        /// <summary>
        /// The hook path returns without the GetComponent lookup, so character is not assigned here
        /// when a hook is set.
        /// </summary>
        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Awake != null)
                {
                    m_Fix_Awake.Call(new object[] { this });
                }
                this.character = base.GetComponent<Character>();
            }
        }

        /// <summary>
        /// Stops any timed inputs, then tells the Boxout behaviour that triangle was released.
        /// </summary>
        public void CancelBoxout()
        {
            if (m_Hook_CancelBoxout != null)
            {
                m_Hook_CancelBoxout.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_CancelBoxout != null)
                {
                    m_Fix_CancelBoxout.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.fsm.GetComponent<FB.Boxout>().OnTriangleInputChanged(false);
            }
        }

        /// <summary>
        /// Clears all four buttons and the stick, and collapses both targets onto the current
        /// position with y zeroed, so FixedUpdate has nothing left to chase and writes a zero move.
        /// Does nothing when character is still null.
        /// </summary>
        public void CancelInput()
        {
            if (m_Hook_CancelInput != null)
            {
                m_Hook_CancelInput.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_CancelInput != null)
                {
                    m_Fix_CancelInput.Call(new object[] { this });
                }
                if (this.character != null)
                {
                    this.character.input.triangle = false;
                    this.character.input.rectangle = false;
                    this.character.input.cross = false;
                    this.character.input.circle = false;
                    this.character.input.move = Vector3.zero;
                    this.moveTarget = this.character.position.YZero();
                    this.moveTempTarget = this.character.position.YZero();
                    this.moveDir = Vector3.zero;
                    this.isMoveTarget = false;
                    this.isMoveTempTarget = false;
                }
            }
        }

        /// <summary>
        /// Same body as Stop: stop coroutines, then reset all input.
        /// </summary>
        public void CancelPostup()
        {
            if (m_Hook_CancelPostup != null)
            {
                m_Hook_CancelPostup.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_CancelPostup != null)
                {
                    m_Fix_CancelPostup.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.CancelInput();
            }
        }

        /// <summary>
        /// Has no C# behaviour beyond the Lua calls.
        /// </summary>
        public void CrossOver()
        {
            if (m_Hook_CrossOver != null)
            {
                m_Hook_CrossOver.Call(new object[] { this });
            }
            else if (m_Fix_CrossOver != null)
            {
                m_Fix_CrossOver.Call(new object[] { this });
            }
        }

        /// <summary>
        /// Aims the stick at the rim on the ground plane as a unit vector, then requests the Dunk
        /// transition and returns its result; on the hook path the first Lua return value is
        /// converted to bool.
        /// </summary>
        public bool Dunk()
        {
            if (m_Hook_Dunk != null)
            {
                return Convert.ToBoolean(m_Hook_Dunk.Call(new object[] { this })[0]);
            }
            if (m_Fix_Dunk != null)
            {
                m_Fix_Dunk.Call(new object[] { this });
            }
            base.StopAllCoroutines();
            this.character.input.move = (Singleton<Stage>.Instance.rim.position.YZero() - this.character.position.YZero()).normalized;
            return this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, false);
        }

        /// <summary>
        /// Holds cross for one second, but only if the ball is loose when the coroutine starts. If
        /// another command stops coroutines during the wait, the release line never runs and cross
        /// stays set until CancelInput or another input write clears it.
        /// </summary>
        private IEnumerator _Divingcatch()
        {
            if (m_Hook__Divingcatch != null)
            {
                m_Hook__Divingcatch.Call(new object[] { this });
                yield break;
            }
            if (m_Fix__Divingcatch != null)
            {
                m_Fix__Divingcatch.Call(new object[] { this });
            }
            if (Singleton<Ball>.Instance.IsLooseBall())
            {
                this.character.input.cross = true;
                yield return new WaitForSeconds(1f);
                this.character.input.cross = false;
            }
        }

        /// <summary>
        /// Holds cross for one second and then releases it.
        /// </summary>
        private IEnumerator _PassRequest()
        {
            if (m_Hook__PassRequest != null)
            {
                m_Hook__PassRequest.Call(new object[] { this });
                yield break;
            }
            if (m_Fix__PassRequest != null)
            {
                m_Fix__PassRequest.Call(new object[] { this });
            }
            this.character.input.cross = true;
            yield return new WaitForSeconds(1f);
            this.character.input.cross = false;
        }

        /// <summary>
        /// Presses shoot; only if Shoot reports it was accepted, the shot input is cancelled 0.08 s
        /// later.
        /// </summary>
        private IEnumerator _ShootFake()
        {
            if (m_Hook__ShootFake != null)
            {
                m_Hook__ShootFake.Call(new object[] { this });
                yield break;
            }
            if (m_Fix__ShootFake != null)
            {
                m_Fix__ShootFake.Call(new object[] { this });
            }
            if (this.character.input.Shoot())
            {
                yield return new WaitForSeconds(0.08f);
                this.character.input.OnShootCancelInput();
            }
        }

        /// <summary>
        /// Stops coroutines and requests the Boxout transition, ignoring its result.
        /// </summary>
        public void Boxout()
        {
            if (m_Hook_Boxout != null)
            {
                m_Hook_Boxout.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Boxout != null)
                {
                    m_Fix_Boxout.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Boxout, false);
            }
        }

        /// <summary>
        /// Returns false without stopping coroutines when the ShotBlock behaviour is missing or
        /// cannot act, or when the ball holder cannot be found or has no charanim; only the success
        /// path stops coroutines and runs the block.
        /// </summary>
        public bool Block()
        {
            if (m_Hook_Block != null)
            {
                return Convert.ToBoolean(m_Hook_Block.Call(new object[] { this })[0]);
            }
            if (m_Fix_Block != null)
            {
                m_Fix_Block.Call(new object[] { this });
            }
            ShotBlock component = this.character.fsm.GetComponent<ShotBlock>();
            if (!component || !component.CanBehaviour())
            {
                return false;
            }
            // The ball state records the holder by id, so it is resolved to a Character here.
            Character iD = Character.GetByID(Singleton<Ball>.Instance.state.charID);
            if ((iD == null) || (iD.state.charanim == null))
            {
                return false;
            }
            base.StopAllCoroutines();
            component.ProcessMultiBehaviour();
            return true;
        }

        /// <summary>
        /// charId is only forwarded to the Lua functions; the C# body ignores it.
        /// </summary>
        public void DefStance(uint charId)
        {
            if (m_Hook_DefStance != null)
            {
                m_Hook_DefStance.Call(new object[] { this, charId });
            }
            else
            {
                if (m_Fix_DefStance != null)
                {
                    m_Fix_DefStance.Call(new object[] { this, charId });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance, false);
            }
        }

        /// <summary>
        /// The parameter shadows the field, so the position check uses the passed character while
        /// the coroutine acts on this.character.
        /// </summary>
        public void Divingcatch(Character character)
        {
            if (m_Hook_Divingcatch != null)
            {
                m_Hook_Divingcatch.Call(new object[] { this, character });
            }
            else
            {
                if (m_Fix_Divingcatch != null)
                {
                    m_Fix_Divingcatch.Call(new object[] { this, character });
                }
                // Only PG and SG positions start the dive; for any other position nothing happens.
                if ((character.gamePosition == Character.GamePosition.PG) || (character.gamePosition == Character.GamePosition.SG))
                {
                    base.StopAllCoroutines();
                    base.StartCoroutine(this._Divingcatch());
                }
            }
        }

        /// <summary>
        /// Sets a world-axis unit stick: left true gives Vector3.left (-1,0,0), false gives
        /// Vector3.right.
        /// </summary>
        public void Drivein(bool left)
        {
            if (m_Hook_Drivein != null)
            {
                m_Hook_Drivein.Call(new object[] { this, left });
            }
            else
            {
                if (m_Fix_Drivein != null)
                {
                    m_Fix_Drivein.Call(new object[] { this, left });
                }
                base.StopAllCoroutines();
                this.character.input.move = (!left) ? Vector3.right : Vector3.left;
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Drivein, false);
            }
        }

        /// <summary>
        /// Rectangle is pressed before the transition and is not released here.
        /// </summary>
        public void Faceup()
        {
            if (m_Hook_Faceup != null)
            {
                m_Hook_Faceup.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Faceup != null)
                {
                    m_Fix_Faceup.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.input.rectangle = true;
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Faceup, false);
            }
        }

        /// <summary>
        /// Stops coroutines and hands the pass to the input layer with the receiver given.
        /// </summary>
        public void ForcePass(Character receiver)
        {
            if (m_Hook_ForcePass != null)
            {
                m_Hook_ForcePass.Call(new object[] { this, receiver });
            }
            else
            {
                if (m_Fix_ForcePass != null)
                {
                    m_Fix_ForcePass.Call(new object[] { this, receiver });
                }
                base.StopAllCoroutines();
                this.character.input.ForcePass(receiver);
            }
        }

        /// <summary>
        /// The hook result is cast straight to the enum without conversion.
        /// </summary>
        public CharacterBehaviour.ID GetCharacterBehaviour()
        {
            if (m_Hook_GetCharacterBehaviour != null)
            {
                return (CharacterBehaviour.ID) m_Hook_GetCharacterBehaviour.Call(new object[] { this })[0];
            }
            if (m_Fix_GetCharacterBehaviour != null)
            {
                m_Fix_GetCharacterBehaviour.Call(new object[] { this });
            }
            return this.character.state.behaviour;
        }

        /// <summary>
        /// Tries up to four headings and keeps the first that IsCollision does not block: straight
        /// at moveTarget, its perpendicular (offset × up), the opposite perpendicular, then
        /// straight away from the target. Example: at the origin with target (4,0,0) the
        /// perpendicular is (0,0,4), then (0,0,-4), then (-4,0,0). Returns false, leaving
        /// moveDirect as it was, during a jump ball or when all four are blocked. The hook path
        /// reads a bool at index 0 and a Vector3 at index 1.
        /// </summary>
        private bool GetMoveDirection(ref Vector3 moveDirect)
        {
            if (m_Hook_GetMoveDirection != null)
            {
                object[] objArray = m_Hook_GetMoveDirection.Call(new object[] { this });
                moveDirect = (Vector3) objArray[1];
                return Convert.ToBoolean(objArray[0]);
            }
            if (m_Fix_GetMoveDirection != null)
            {
                m_Fix_GetMoveDirection.Call(new object[] { this });
            }
            Ball instance = Singleton<Ball>.Instance;
            // Each link is null-checked; while the ball's animation name contains "jumpball" no
            // steering is done.
            if ((instance != null) && ((instance.state != null) && ((instance.state.animation != null) && instance.state.animation.Contains("jumpball"))))
            {
                return false;
            }
            Vector3 moveTarget = this.moveTarget;
            Vector3 offset = this.moveTarget - this.character.position;
            // A blocked straight path switches to a detour; an open one returns the raw offset to
            // the target.
            if (this.IsCollision(moveTarget))
            {
                offset = Vector3.Cross(offset, Vector3.up);
                moveTarget = this.character.position + offset;
                if (this.IsCollision(moveTarget))
                {
                    offset = -offset;
                    moveTarget = this.character.position + offset;
                    if (this.IsCollision(moveTarget))
                    {
                        // Last resort: the direction opposite to the target.
                        offset = this.character.position - this.moveTarget;
                        moveTarget = this.character.position + offset;
                        if (this.IsCollision(moveTarget))
                        {
                            return false;
                        }
                    }
                }
                // The detour point is fixed 2 units along the chosen heading, e.g. heading (0,0,4)
                // from the origin gives (0,0,2), and FixedUpdate steers to it until CloseEnough.
                this.isMoveTempTarget = true;
                Vector3 normalized = offset;
                normalized.Normalize();
                this.moveTempTarget = this.character.position + (normalized * 2f);
                // The returned direction points at the detour point, so its length is 2 plus any
                // height difference.
                offset = this.moveTempTarget - this.character.position;
            }
            moveDirect = offset;
            return true;
        }

        /// <summary>
        /// Per physics step: a detour point is chased until reached, after which the same step
        /// falls through to the main target; reaching the main target clears isMoveTarget. When no
        /// target is active, the else branch writes whatever moveDir holds, which is how a MoveDir
        /// direction reaches the input every step.
        /// </summary>
        private void FixedUpdate()
        {
            if (m_Hook_FixedUpdate != null)
            {
                m_Hook_FixedUpdate.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_FixedUpdate != null)
                {
                    m_Fix_FixedUpdate.Call(new object[] { this });
                }
                if (this.isMoveTarget)
                {
                    if (this.isMoveTempTarget)
                    {
                        if (AIControlUtil.CloseEnough(this.character.position.YZero(), this.moveTempTarget.YZero()))
                        {
                            this.isMoveTempTarget = false;
                        }
                        else
                        {
                            this.moveDir = this.moveTempTarget - this.character.position;
                        }
                    }
                    if (!this.isMoveTempTarget)
                    {
                        if (AIControlUtil.CloseEnough(this.character.position.YZero(), this.moveTarget.YZero()))
                        {
                            this.isMoveTarget = false;
                        }
                        else
                        {
                            this.moveDir = this.moveTarget - this.character.position;
                            // The return value is ignored; on false moveDir keeps the straight
                            // vector just assigned, on true it holds the straight or detour
                            // direction.
                            this.GetMoveDirection(ref this.moveDir);
                        }
                    }
                    // moveDir is passed unnormalised; any scaling is left to the input consumer.
                    this.character.input.move = this.moveDir;
                }
                else
                {
                    this.character.input.move = this.moveDir;
                }
            }
        }

        /// <summary>
        /// Blocked when a character from Character.GetAll lies within 1.2 units on the ground plane
        /// and within 30° of the heading. Example: a character 1 unit away and 20° off the heading
        /// blocks it; at 1.5 units it does not. Distance ignores y, but the angle uses the full 3D
        /// vectors.
        /// </summary>
        private bool IsCollision(Vector3 dest)
        {
            if (m_Hook_IsCollision != null)
            {
                return Convert.ToBoolean(m_Hook_IsCollision.Call(new object[] { this, dest })[0]);
            }
            if (m_Fix_IsCollision != null)
            {
                m_Fix_IsCollision.Call(new object[] { this, dest });
            }
            Vector3 vector = dest - this.character.position;
            List<Character> all = Character.GetAll();
            for (int i = 0; i < all.Count; i++)
            {
                Character character = all[i];
                Vector3 to = character.position - this.character.position;
                if ((Vector3.Distance(character.position.YZero(), this.character.position.YZero()) < 1.2f) && (Vector3.Angle(vector, to) < 30f))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stops coroutines and requests the Layup transition, ignoring its result.
        /// </summary>
        public void Layup()
        {
            if (m_Hook_Layup != null)
            {
                m_Hook_Layup.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Layup != null)
                {
                    m_Fix_Layup.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, false);
            }
        }

        /// <summary>
        /// Switches to direct steering: clearing both target flags makes FixedUpdate copy dir into
        /// the input every step until another move command arrives.
        /// </summary>
        public void MoveDir(Vector3 dir)
        {
            if (m_Hook_MoveDir != null)
            {
                m_Hook_MoveDir.Call(new object[] { this, dir });
            }
            else
            {
                if (m_Fix_MoveDir != null)
                {
                    m_Fix_MoveDir.Call(new object[] { this, dir });
                }
                this.moveDir = dir;
                this.moveTarget.y = 0f;
                this.isMoveTarget = false;
                this.isMoveTempTarget = false;
            }
        }

        /// <summary>
        /// Throttled: a call is ignored unless more than moveDuration has passed since the last
        /// accepted target. Example: accepted at t=10.0, a call at 10.2 is dropped and one at 10.35
        /// is accepted. An accepted target is flattened to y = 0 and written to input.move at once,
        /// so the stick moves before the next FixedUpdate.
        /// </summary>
        public void MoveTarget(Vector3 target)
        {
            if (m_Hook_MoveTarget_1 != null)
            {
                m_Hook_MoveTarget_1.Call(new object[] { this, target });
            }
            else
            {
                if (m_Fix_MoveTarget_1 != null)
                {
                    m_Fix_MoveTarget_1.Call(new object[] { this, target });
                }
                if ((GameTime.local - this.startMoveTime) > this.moveDuration)
                {
                    base.StopAllCoroutines();
                    this.moveTarget = target;
                    this.moveTarget.y = 0f;
                    this.isMoveTarget = true;
                    this.isMoveTempTarget = false;
                    this.moveDir = this.moveTarget - this.character.position;
                    this.character.input.move = this.moveDir;
                }
            }
        }

        /// <summary>
        /// Stops coroutines and requests the OffenceScreen transition, ignoring its result.
        /// </summary>
        public void OffenceScreen()
        {
            if (m_Hook_OffenceScreen != null)
            {
                m_Hook_OffenceScreen.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_OffenceScreen != null)
                {
                    m_Fix_OffenceScreen.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.OffenceScreen, false);
            }
        }

        /// <summary>
        /// Stops coroutines and lets the input layer choose the pass.
        /// </summary>
        public void Pass()
        {
            if (m_Hook_Pass != null)
            {
                m_Hook_Pass.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Pass != null)
                {
                    m_Fix_Pass.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.input.Pass();
            }
        }

        /// <summary>
        /// Stops coroutines and passes to the given receiver through the input layer.
        /// </summary>
        public void Pass(Character receiver)
        {
            if (m_Hook_Pass_1 != null)
            {
                m_Hook_Pass_1.Call(new object[] { this, receiver });
            }
            else
            {
                if (m_Fix_Pass_1 != null)
                {
                    m_Fix_Pass_1.Call(new object[] { this, receiver });
                }
                base.StopAllCoroutines();
                this.character.input.Pass(receiver);
            }
        }

        /// <summary>
        /// Does not stop coroutines. Resets the elapsed time on CharacterMove and raises the
        /// giveMeTheBall flag; with no CharacterMove component nothing happens.
        /// </summary>
        public void PassRequest()
        {
            if (m_Hook_PassRequest != null)
            {
                m_Hook_PassRequest.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_PassRequest != null)
                {
                    m_Fix_PassRequest.Call(new object[] { this });
                }
                CharacterMove component = this.character.fsm.GetComponent<CharacterMove>();
                if (component)
                {
                    component.giveMeTheBallElapsed = 0f;
                    this.character.state.giveMeTheBall = true;
                }
            }
        }

        /// <summary>
        /// Stops coroutines and requests the Postspin transition, ignoring its result.
        /// </summary>
        public void PostSpin()
        {
            if (m_Hook_PostSpin != null)
            {
                m_Hook_PostSpin.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_PostSpin != null)
                {
                    m_Fix_PostSpin.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Postspin, false);
            }
        }

        /// <summary>
        /// Holds triangle and aims at the rim before the transition; MoveTarget may drop the rim
        /// target when called inside its throttle window, but the transition is still requested.
        /// </summary>
        public void PostUp()
        {
            if (m_Hook_PostUp != null)
            {
                m_Hook_PostUp.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_PostUp != null)
                {
                    m_Fix_PostUp.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.input.triangle = true;
                this.MoveTarget(Singleton<Stage>.Instance.rim.position);
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Postup, false);
            }
        }

        /// <summary>
        /// Does not stop running coroutines; the outcome arrives later through callback, not a
        /// return value. The Lua functions receive only this.
        /// </summary>
        public void ProcessFBSkill(CharacterBehaviour.ID id, Vector3 dir, bool circle, bool cross, bool triangle, bool rectangle, SkillCallback callback)
        {
            if (m_Hook_ProcessFBSkill != null)
            {
                m_Hook_ProcessFBSkill.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_ProcessFBSkill != null)
                {
                    m_Fix_ProcessFBSkill.Call(new object[] { this });
                }
                base.StartCoroutine(this.ProcessFBSkillCoroutine(id, dir, circle, cross, triangle, rectangle, callback));
            }
        }

        /// <summary>
        /// Waits one frame, then rejects the request in replay mode. The inputs are written before
        /// the remaining checks, so they stay set even when callback reports a missing behaviour, a
        /// frozen character or a behaviour that cannot run. On success the transition result is
        /// ignored and callback gets true with an empty message.
        /// </summary>
        private IEnumerator ProcessFBSkillCoroutine(CharacterBehaviour.ID id, Vector3 dir, bool circle, bool cross, bool triangle, bool rectangle, SkillCallback callback)
        {
            if (m_Hook_ProcessFBSkillCoroutine != null)
            {
                m_Hook_ProcessFBSkillCoroutine.Call(new object[] { this });
                yield break;
            }
            if (m_Fix_ProcessFBSkillCoroutine != null)
            {
                m_Fix_ProcessFBSkillCoroutine.Call(new object[] { this });
            }
            yield return null;
            if (ReplayManager.isReplayingMode)
            {
                callback(false, "isReplaying");
                yield break;
            }
            this.character.input.move = dir;
            this.character.input.circle = circle;
            this.character.input.cross = cross;
            this.character.input.triangle = triangle;
            this.character.input.rectangle = rectangle;
            CharacterBehaviour behaviour = this.character.skill.GetFBBehaviour(id);
            if (behaviour == null)
            {
                callback(false, "doesn't exist '" + id.ToString() + "'");
                yield break;
            }
            if (this.character.m_bIsFreeze)
            {
                callback(false, "characgter is freezing");
                yield break;
            }
            if (!this.character.skill.CanFBBehaviour(id))
            {
                callback(false, "characgter can't behaviour '" + id.ToString() + "'");
                yield break;
            }
            this.character.skill.ProcessFBTransition(id, false);
            callback(true, string.Empty);
        }

        /// <summary>
        /// Forwards to ProcessFBSkill, so that method's own Fix_ or Hook_ check runs as well.
        /// </summary>
        public void ProcessSkill(CharacterBehaviour.ID id, Vector3 dir, bool circle, bool cross, bool triangle, bool rectangle, SkillCallback callback)
        {
            if (m_Hook_ProcessSkill != null)
            {
                m_Hook_ProcessSkill.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_ProcessSkill != null)
                {
                    m_Fix_ProcessSkill.Call(new object[] { this });
                }
                this.ProcessFBSkill(id, dir, circle, cross, triangle, rectangle, callback);
            }
        }

        /// <summary>
        /// Stops coroutines and requests the Rebound transition, ignoring its result.
        /// </summary>
        public void Rebound()
        {
            if (m_Hook_Rebound != null)
            {
                m_Hook_Rebound.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Rebound != null)
                {
                    m_Fix_Rebound.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound, false);
            }
        }

        /// <summary>
        /// Stops coroutines and presses shoot once, with no timed release.
        /// </summary>
        public void Shoot()
        {
            if (m_Hook_Shoot != null)
            {
                m_Hook_Shoot.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Shoot != null)
                {
                    m_Fix_Shoot.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.input.Shoot();
            }
        }

        /// <summary>
        /// The fake is timed inside _ShootFake, so earlier coroutines are stopped first to avoid
        /// overlapping presses.
        /// </summary>
        public void ShootFake()
        {
            if (m_Hook_ShootFake != null)
            {
                m_Hook_ShootFake.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_ShootFake != null)
                {
                    m_Fix_ShootFake.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                base.StartCoroutine(this._ShootFake());
            }
        }

        /// <summary>
        /// The spin direction goes only to the C# body; the Lua functions receive only this.
        /// </summary>
        public void Spinmove(UserControl.SpinDirection dir)
        {
            if (m_Hook_Spinmove != null)
            {
                m_Hook_Spinmove.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Spinmove != null)
                {
                    m_Fix_Spinmove.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.character.fsm.GetComponent<FB.Spinmove>().StartSpinmove(dir);
            }
        }

        /// <summary>
        /// Only from the CharacterMove or Defstance behaviour; otherwise returns false without
        /// stopping coroutines.
        /// </summary>
        public bool Steal()
        {
            if (m_Hook_Steal != null)
            {
                return Convert.ToBoolean(m_Hook_Steal.Call(new object[] { this })[0]);
            }
            if (m_Fix_Steal != null)
            {
                m_Fix_Steal.Call(new object[] { this });
            }
            if ((this.character.state.behaviour != CharacterBehaviour.ID.CharacterMove) && (this.character.state.behaviour != CharacterBehaviour.ID.Defstance))
            {
                return false;
            }
            base.StopAllCoroutines();
            this.character.fsm.GetComponent<FB.Steal>().StartSteal();
            return true;
        }

        /// <summary>
        /// Stops timed inputs first so none can fire after the reset done by CancelInput.
        /// </summary>
        public void Stop()
        {
            if (m_Hook_Stop != null)
            {
                m_Hook_Stop.Call(new object[] { this });
            }
            else
            {
                if (m_Fix_Stop != null)
                {
                    m_Fix_Stop.Call(new object[] { this });
                }
                base.StopAllCoroutines();
                this.CancelInput();
            }
        }

        /// <summary>
        /// result is true with an empty err on success; otherwise false with a reason text.
        /// </summary>
        public delegate void SkillCallback(bool result, string err);
    }
}
