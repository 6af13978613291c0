/*
 * Runs a character's defensive stance. Each hookable method first checks a static Lua pair: the
 * hook, when set, replaces the C# body and returns, while the fix is called first and the body
 * still runs. Input changes and ProcessSingleBehaviour/ProcessMultiBehaviour use FindTarget to
 * pick the nearest opponent in range, and StartDefstance writes that choice into the shared state.
 * StartDefstance also sets the character's movement endpoints, sends a defence packet and notifies
 * listeners. On the server, Update leaves the stance through skill transitions when fever input,
 * circle input or a failed CanBehaviour call for it.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using LuaInterface;

namespace FB {
    //
    // 마크 행동
    //
    public class Defstance : CharacterBehaviour {
        /// <summary>
        /// The Lua functions are static, so a hook or fix set here applies to every Defstance
        /// instance at once. Each Hook_/Fix_ pair belongs to the method with the same name.
        /// </summary>
        static LuaFunction m_Hook_Update_1 = null;
        static LuaFunction m_Fix_Update_1 = null;
        static LuaFunction m_Hook_OnCharacterCollision = null;
        static LuaFunction m_Fix_OnCharacterCollision = null;
        static LuaFunction m_Hook_OnMoveInputChanged = null;
        static LuaFunction m_Fix_OnMoveInputChanged = null;
        static LuaFunction m_Hook_OnTriangleInputChanged = null;
        static LuaFunction m_Fix_OnTriangleInputChanged = null;
        static LuaFunction m_Hook_StartDefstance = null;
        static LuaFunction m_Fix_StartDefstance = null;
        static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaFunction m_Fix_ProcessSingleBehaviour = null;
        static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaFunction m_Fix_ProcessMultiBehaviour = null;
        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour = null;
        /// <summary>
        /// This is a horizontal distance in world units. FindTarget ignores opponents farther away
        /// than this.
        /// </summary>
        const float TARGET_DETECT_RANGE = 3.0f;
        static LuaFunction m_Hook_FindTarget = null;
        static LuaFunction m_Fix_FindTarget = null;


        public override CharacterBehaviour.ID charBehavID { get { return ID.Defstance; } }

        /// <summary>
        /// The hook path returns before any transition logic runs. The fix path lets the rest of
        /// Update run after it.
        /// </summary>
        void Update() {
            // hookable method
            if (m_Hook_Update_1 != null) {
                m_Hook_Update_1.Call(this);
                return;
            }
            if (null != m_Fix_Update_1) {
                m_Fix_Update_1.Call(this);
            }


            // Only the server decides transitions here. A ProcessFBTransition result of true means
            // the behaviour has changed, so Update stops for this frame.
            if(server) {
                // With fever input, BlockAndCatch is tried before FeverVolleyballBlocking. Each is
                // tried only when the character has that behaviour component.
                if(feverInput) {
                    if(character.skill.GetFBBehaviour<BlockAndCatch>() &&
                        skill.ProcessFBTransition(CharacterBehaviour.ID.BlockAndCatch, false))
                        return;

                    if(character.skill.GetFBBehaviour<FeverVolleyballBlocking>() &&
                        skill.ProcessFBTransition(CharacterBehaviour.ID.FeverVolleyballBlocking, false))
                        return;
                } 

                if(CharacterMove.CircleInputTransition(character, gameManager, ball)) {
                    return;
                }

                // When the stance is no longer allowed, it falls back to CharacterMove. If that
                // transition is refused, the character stays in Defstance until a later frame.
                if(!CanBehaviour() &&
                    skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false)) {
                    return;
                }
            }
        }

        public override void OnCharacterCollision(Character other) {
            if (m_Hook_OnCharacterCollision != null) {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }
            if (null != m_Fix_OnCharacterCollision) {
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            // Only server-side collisions with the opposing team are handled. Every behaviour
            // other than MikanDrill is ignored.
            if(server && other.team != character.team) {
                CharacterBehaviour.ID behaviour = other.state.behaviour;

                switch(behaviour) {
                    case CharacterBehaviour.ID.MikanDrill: {
                            // For example, if the other character has power 80 and this one has
                            // 70, the difference is 10, which is at least 0, so a Fallback starts
                            // away from the other's position. Equal power also triggers it.
                            float powerDif = other.stat.data.power - stat.data.power;
                            if(powerDif >= 0.0f) {
                                skill.GetFBBehaviour<Fallback>().StartFallback(other.position, true);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        public override void OnMoveInputChanged(Vector3 _moveInput) {
            if (m_Hook_OnMoveInputChanged != null) {
                m_Hook_OnMoveInputChanged.Call(this, _moveInput);
                return;
            }
            if (null != m_Fix_OnMoveInputChanged) {
                m_Fix_OnMoveInputChanged.Call(this, _moveInput);
            }
            // An all-zero move vector with triangle released drops the stance. Any movement, or
            // triangle still held, runs ProcessBehaviour instead.
            if(!character.input.triangle && _moveInput.x == 0.0f && _moveInput.y == 0.0f && _moveInput.z == 0.0f) {
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            } else {
                ProcessBehaviour();
            }
        }

        public override void OnTriangleInputChanged(bool _DeFenceInput) {
            if (m_Hook_OnTriangleInputChanged != null) {
                m_Hook_OnTriangleInputChanged.Call(this, _DeFenceInput);
                return;
            }
            if (null != m_Fix_OnTriangleInputChanged) {
                m_Fix_OnTriangleInputChanged.Call(this, _DeFenceInput);
            }
            // Only human players and self deep learning AI leave the stance on a triangle change.
            // Other AI characters ignore it here.
            if(!character.isAI || character.IsSelfDeepLearningAI) {
                bool transition = skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                if(transition) {
                    return;
                }
            }
        }

        #region CharacterBehaviour overrides

        void StartDefstance(uint targetCharID) {
            // hookable method
            if (m_Hook_StartDefstance != null) {
                m_Hook_StartDefstance.Call(this, targetCharID);
                return;
            }
            if (null != m_Fix_StartDefstance) {
                m_Fix_StartDefstance.Call(this, targetCharID);
            }

            // During Stepback, the stance waits until the stepback clip has finished and the
            // character is within 0.01 of m_vDest. For example, with a 0.5 s clip started at 10.0,
            // at time 10.3 the difference is 0.3, so the method returns. If no animation is found
            // for state.mecanim, only the distance check applies.
            if(character.state.behaviour == CharacterBehaviour.ID.Stepback) {
                CharacterAnimation anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if(anim != null) {
                    float diff = GameTime.local - character.m_fStartAniTime;
                    if(diff < anim.clip.length) {
                        return;
                    }
                }
                
                if(character.state.behaviour == CharacterBehaviour.ID.Stepback) {
                    float distance = Vector3.Distance(character.transform.position, character.m_vDest);
                    if(distance > 0.01f) {
                        return;
                    }
                }
            }


            uint prevTargetCharID = character.m_uDefenceTargetID;
            // A previous ID of 0 means there was no earlier target. When the target changes, the
            // old target is removed from the mark list and the render marks. In multiplayer, its
            // sector is hidden as well.
            if(targetCharID != prevTargetCharID && prevTargetCharID > 0) {
                Character prevTargetChar = Character.GetByID(prevTargetCharID);
                if(prevTargetChar != null) {
                    character.mark.MarkTargetList.Remove(prevTargetChar);
                    character.stat.RemoveRenderMarkTarget(prevTargetChar);
                    if(!GameModeHelper.singlePlay)
                        prevTargetChar.mark.SetActiveCircularSector(false);
                }
            }

            Character targetChar = Character.GetByID(targetCharID);
            // In single play, the sector highlight moves from markCharacter_single to the new
            // target. If the target is the same and its sector is inactive, the sector is shown
            // again. The new target is then recorded.
            if(GameModeHelper.singlePlay && character.markCharacter_single != null && targetChar != null) {
                if(targetChar.charID != character.markCharacter_single.charID) {
                    targetChar.mark.SetActiveCircularSector(true);
                    character.markCharacter_single.mark.SetActiveCircularSector(false);
                } else if(!character.markCharacter_single.mark.new_mark_sector120.activeSelf) {
                    character.markCharacter_single.mark.SetActiveCircularSector(true);
                }
                character.markCharacter_single = targetChar;
            }

            character.m_bZMoveCollide = false;

            Vector3 position = transform.position;
            Vector3 direction = rim.position - transform.position;
            direction.y = 0.0f;
            direction.Normalize();
            float ratio = Vector3.Dot(moveInput.YZero(), direction);
            string mecanimName = "defenseex_normal";

            // The shared state is filled in before anything is sent. Position is stored with Y set
            // to zero.
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = transform.position.YZero();

            // The character faces its target when there is one. Otherwise the yaw comes from its
            // own position vector.
            if(targetChar) {
                float yaw = (targetChar.transform.position - transform.position).Yaw();
                state.yaw = yaw;
            } else {
                state.yaw = transform.position.Yaw();
            }
            // Velocity is the move input scaled by movement speed. Target velocity starts equal to
            // it, so the predicted position assumes constant speed over 1.0.
            state.velocity = moveInput * stat.GetMovementSpeed();
            state.targetVelocity = state.velocity;
            state.mecanim = mecanimName;
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            // All three target fields get the same ID. FindTarget later falls back to
            // state.markTarget when it finds no one in range.
            state.lookTarget = targetCharID;
            state.markTarget = targetCharID;
            character.m_uDefenceTargetID = targetCharID;
            state.collision = true;
            state.feverStyle = 0; // FEVER_VOLLEYBALL일때 피버팩에 따른 수비 스타일 변경


            // position & others.
            //
            state.targetPosition = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, 1.0f); // 현재 구조에선 TARGET포지션을 변경하기 어렵다..
            float diffTargetPosition = Vector3.Distance(state.targetPosition, character.m_vLastSendTarget);
            state.packetindex = character.packetindex;

            // If the predicted position equals the current one, Vector3.Normalize yields a zero
            // vector and the branch below stops the character in place.
            character.m_vDirection = Vector3.Normalize(state.targetPosition - transform.position);
            state.ClientDirectionVector = character.m_vDirection;
            state.ServerStartPos = transform.position;
            if(character.m_vDirection.x == 0.0f && character.m_vDirection.y == 0.0f && character.m_vDirection.z == 0.0f) {
                state.targetPosition = transform.position;
                character.CharacterStop(transform.position);
                character.state.position = transform.position;
            } else {
                // For a real move, the start, current and destination points are set and
                // interpolation is turned on.
                character.state.position = transform.position;
            // end position & others.

                character.m_vStart = transform.position;
                character.m_vCurPos = transform.position;
                character.m_vDest = state.targetPosition;
                character.m_bInter = true;
            }


            // The packet is sent only after the state and movement fields are complete, and
            // listeners are notified last.
            character.SendDefencePacket();
            
            NotifyStateChanged(false);
        }

        public override void ProcessSingleBehaviour() {
            // hookable method
            if (m_Hook_ProcessSingleBehaviour != null) {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (null != m_Fix_ProcessSingleBehaviour) {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }


            // Single and multi processing do the same work: choose a target, then start the stance
            // toward it.
            uint findTarget = FindTarget(character);
            StartDefstance(findTarget);
        }
        public override void ProcessMultiBehaviour() {
            // hookable method
            if (m_Hook_ProcessMultiBehaviour != null) {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (null != m_Fix_ProcessMultiBehaviour) {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }

            uint findTarget = FindTarget(character);
            StartDefstance(findTarget);
        }

        public override bool CanBehaviour() {
            // hookable method
            if (m_Hook_CanBehaviour != null) {
                // Only the hook's first return value is used, converted to bool. The fix's return
                // value is discarded.
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (null != m_Fix_CanBehaviour) {
                m_Fix_CanBehaviour.Call(this);
            }

            // These are the same stepback wait conditions as in StartDefstance, so Update does not
            // drop the stance while a stepback is still playing or moving.
            if(character.state.behaviour == CharacterBehaviour.ID.Stepback) {
                CharacterAnimation anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if(anim != null) {
                    float diff = GameTime.local - character.m_fStartAniTime;
                    if(diff < anim.clip.length) {
                        return false;
                    }
                }
                
                if(character.state.behaviour == CharacterBehaviour.ID.Stepback) {
                    float distance = Vector3.Distance(character.transform.position, character.m_vDest);
                    if(distance > 0.01f) {
                        return false;
                    }
                }
            }

            if(character.state.behaviour == CharacterBehaviour.ID.Receive) {
                // ClientReceive전에 FindTarget의 행동을 막음.
                return false;
            }

            // A character that is not on the attacking team may defend anywhere, once the checks
            // above pass.
            if(!character.IsAttackTeam())
                return true;

            // This is a full 3D distance to the rim. For example, an attacker 4.5 units away gets
            // false, which makes Update fall back to CharacterMove.
            if( (transform.position - rim.position).magnitude > 4.0f ) {
                return false;
            }
             

            return true;
        }

        //
        // 반경내 상대 팀 캐릭터 중에 LookTarget을 가져옴
        //
        public static uint FindTarget(Character currentCharacter) {
            // hookable method
            if (m_Hook_FindTarget != null) {
                // The hook's first return value is converted to a character ID and returned as is.
                return Convert.ToUInt32(m_Hook_FindTarget.Call(currentCharacter)[0]);
            }
            if (null != m_Fix_FindTarget) {
                m_Fix_FindTarget.Call(currentCharacter);
            }

            Character result = null;
            // The starting value of 100 is larger than the detect range, so the first opponent in
            // range always replaces it. With a tie in distance, the earlier character in the list
            // is kept.
            float minMagn = 100.0f;
            List<Character> targets = Character.GetAllByTeam(currentCharacter.opponentTeam);
            for(int i=0; i<targets.Count; i++) {
                Character c = targets[i];

                // Heights are dropped, so only horizontal distance counts. For example, with
                // opponents at 2.0, 2.5 and 3.5, the one at 3.5 is skipped and the one at 2.0 is
                // chosen.
                float magn = Vector3.Distance(currentCharacter.position.YZero(), c.position.YZero());
                if(magn > TARGET_DETECT_RANGE) {
                    continue;
                }

                if(magn < minMagn) {
                    result = c;
                    minMagn = magn;
                }
            }

            // Plain AI characters keep their existing mark target whatever the search found.
            if(currentCharacter.isAI && !currentCharacter.IsSelfDeepLearningAI) {
                return currentCharacter.state.markTarget;
            }

            // When no opponent is in range, the previous mark target is kept, so the stance does
            // not lose its target.
            return result ? result.charID : currentCharacter.state.markTarget;
        }
        #endregion //CharacterBehaviour overrides
    }
}
