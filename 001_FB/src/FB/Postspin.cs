/*
 * Runs a character's post spin: on selection it picks a right- or left-hand spin from the angle
 * between the move input and the rim direction, then writes a stopped state facing the rim and
 * announces it. During the spin, a triangle or rectangle press can queue a follow-up move
 * (PostSpinFake or PostUpStepBack), and the "cancel" animation event starts the queued move. When
 * the animation ends, control passes to Dribble or CharacterMove depending on ball ownership. On
 * the server, real and predicted contacts with a defending opponent may trigger Falldown or Keep,
 * with a two-second cooldown held in enableCollision. Each method first checks a static Lua hook
 * that replaces its body, then a Lua fix that runs before the C# body.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;
using Config;

namespace FB	{
    public class Postspin : CharacterBehaviour	{
        public const float MAX_DELAY = 0.1f;

        const float FAST_DRIBBLE_ANGLE = 90f;
        /// <summary>
        /// Angle in degrees between the move input and the horizontal direction to the opponent. A
        /// real collision reacts only below it, and a predicted collision reacts only above it and
        /// below 85.
        /// </summary>
        const float KEEP_ANGLE = 45f;
        /// <summary>
        /// Follow-up move queued during the spin. None means nothing is queued, and OnDisable
        /// resets it to None.
        /// </summary>
        enum Type
        {
            None		= 0,
            PostSpinFake,
            PostUpStepBack
        };
        Type		type		= Type.None;

        /// <summary>
        /// Each method has a Hook and a Fix field. When a Hook is set it is called in place of the
        /// C# body, and its first result is used where a value is returned. When a Fix is set it is
        /// called first and the C# body then runs as well. All these fields are static, so one
        /// setting applies to every Postspin instance.
        /// </summary>
        static LuaFunction m_Hook_OnTriangleInputChanged = null;
        static LuaFunction m_Fix_OnTriangleInputChanged;
        static LuaFunction m_Hook_OnRectangleInputChanged;
        static LuaFunction m_Fix_OnRectangleInputChanged;
        static LuaFunction m_Hook_OnAnimEvent;
        static LuaFunction m_Fix_OnAnimEvent;
        static LuaFunction m_Hook_OnAnimEnd;
        static LuaFunction m_Fix_OnAnimEnd;
        static LuaFunction m_Hook_ProbCheckReEnable;
        static LuaFunction m_Fix_ProbCheckReEnable;
        static LuaFunction m_Hook_OnCharacterCollision;
        static LuaFunction m_Fix_OnCharacterCollision;
        static LuaFunction m_Hook_OnPredictCharacterCollision;
        static LuaFunction m_Fix_OnPredictCharacterCollision;
        static LuaFunction m_Hook_StartPostspin;
        static LuaFunction m_Fix_StartPostspin;
        static LuaFunction m_Hook_CanBehaviour;
        static LuaFunction m_Fix_CanBehaviour;
        static LuaFunction m_Hook_ProcessSingleBehaviour;
        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour;
        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_OnDisable;
        static LuaFunction m_Fix_OnDisable;

        /// <summary>
        /// Which hand's spin animation was chosen. ProcessSingleBehaviour, ProcessMultiBehaviour
        /// and StartPostspin set it.
        /// </summary>
        bool rhand				= true;
        /// <summary>
        /// ProbCheckReEnable clears this flag for its duration. While it is false, both collision
        /// handlers ignore contacts.
        /// </summary>
        bool enableCollision    = true;

        public					Postspin()	{
        }

        public override CharacterBehaviour.ID	charBehavID	{
            get	{return CharacterBehaviour.ID.Postspin;}
        }

        /// <summary>
        /// Only a press (true) queues PostSpinFake, and only while nothing is queued, so the first
        /// accepted follow-up wins and a release does nothing. The move itself does not start here;
        /// OnAnimEvent("cancel") starts it.
        /// </summary>
        public override void OnTriangleInputChanged	(bool _postupInput)	{
            if(m_Hook_OnTriangleInputChanged != null)	{
                m_Hook_OnTriangleInputChanged.Call(this, _postupInput);
                return;
            }
            if(m_Fix_OnTriangleInputChanged != null)	{
                m_Fix_OnTriangleInputChanged.Call(this, _postupInput);
            }
            if(_postupInput && type == Type.None)	{
            PostSpinFake behaviour	= skill.GetFBBehaviour<PostSpinFake>();
            // If PostSpinFake is absent or refuses, type stays None, so a later press of either
            // button can still queue a move.
            if(behaviour != null && behaviour.CanBehaviour())	{
            type				= Type.PostSpinFake;
            return;
            }
            }
            
        }
        
        /// <summary>
        /// Same pattern as the triangle handler, for PostUpStepBack. Both handlers require type to
        /// be None, so whichever input is accepted first blocks the other.
        /// </summary>
        public override void OnRectangleInputChanged(bool _dribbleInput)
        {
            if (m_Hook_OnRectangleInputChanged != null)
            {
                m_Hook_OnRectangleInputChanged.Call(this, _dribbleInput);
                return;
            }
            if (m_Fix_OnRectangleInputChanged != null)
            {
                m_Fix_OnRectangleInputChanged.Call(this, _dribbleInput);
            }
            if (_dribbleInput && type == Type.None)
            {
                PostUpStepBack behaviour = skill.GetFBBehaviour<PostUpStepBack>();
                if (behaviour != null && behaviour.CanBehaviour())
                {
                    type = Type.PostUpStepBack;
                    return;
                }

            }
        }

        /// <summary>
        /// Only the "cancel" event is handled and other event names are ignored. With type None the
        /// inner switch does nothing and the spin simply plays out.
        /// </summary>
        public override void OnAnimEvent(string evt)	{
            if(m_Hook_OnAnimEvent != null)	{
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }
            if(m_Fix_OnAnimEvent != null)	{
                m_Fix_OnAnimEvent.Call(this, evt);
            }
            switch(evt)	{
            case "cancel":
                switch(type)	{
                case Type.PostSpinFake:	{
                        PostSpinFake behaviour	= skill.GetFBBehaviour<PostSpinFake>();
                        if(behaviour != null)	{
                            // type is not cleared after starting the follow-up; only OnDisable
                            // resets it.
                            behaviour.StartPostSpinFake();
                        }	
                    }	break;
                case Type.PostUpStepBack:	{
                        PostUpStepBack behaviour	= skill.GetFBBehaviour<PostUpStepBack>();
                        if(behaviour != null)	{
                            behaviour.StartPostUpStepBack();
                        }
                    }	break;
                }	break;
            }
        }

        /// <summary>
        /// Copies the positioner's current yaw into the state so the next behaviour starts facing
        /// where the spin left the character. It then picks Dribble if this character still owns
        /// the ball, otherwise CharacterMove. The animState argument is not inspected.
        /// </summary>
        public override void OnAnimEnd(string animState)	{
            if(m_Hook_OnAnimEnd != null)	{
                m_Hook_OnAnimEnd.Call(this, animState);
                return;
            }
            if(m_Fix_OnAnimEnd != null)	{
                m_Fix_OnAnimEnd.Call(this, animState);
            }
            state.yaw			= positioner.fCuryaw;

            if(ball.owner == character)	{
                skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
            }	else	{
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
            }
        }

        /// <summary>
        /// Cooldown coroutine: clears enableCollision at once and sets it back once GameTime.local
        /// reaches now plus duration. With duration 2 started at game time 10, contacts are ignored
        /// until time 12. When the hook is set it yields break immediately and enableCollision is
        /// left as it was.
        /// </summary>
        IEnumerator	ProbCheckReEnable	(float duration)	{
            if(m_Hook_ProbCheckReEnable != null)	{
                m_Hook_ProbCheckReEnable.Call(this, duration);
                yield break;
            }
            if(m_Fix_ProbCheckReEnable != null)	{
                m_Fix_ProbCheckReEnable.Call(this, duration);
            }
            enableCollision				= false;
            float probCheckAvailableTime= GameTime.local + duration;
            yield return WaitForGameTime(probCheckAvailableTime);
            enableCollision				= true;
        }

        /// <summary>
        /// Acts only in single play and on the server. It also requires this character to be moving
        /// into an opposing character in Defstance that neither side's CharacterPosition lists in
        /// beforeClosedChars.
        /// </summary>
        public override void OnCharacterCollision(Character other)	{
            if(m_Hook_OnCharacterCollision != null)	{
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }
            if(m_Fix_OnCharacterCollision != null)	{
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            if(!GameModeHelper.singlePlay) {
                return;
            }

            if(server && character.input.isMoving && other.team	!= character.team && other.state.behaviour == CharacterBehaviour.ID.Defstance && !character.GetComponent<CharacterPosition>().beforeClosedChars.Contains(other) && !other.GetComponent<CharacterPosition>().beforeClosedChars.Contains(character))	{
                // The cooldown check sits inside the qualifying condition, so contacts that don't
                // qualify neither react nor start a cooldown.
                if( !enableCollision)	{
                    return;
                }
                // The cooldown starts before the angle test, so even a glancing contact that ends
                // in no reaction blocks further checks for two seconds.
                StartCoroutine(ProbCheckReEnable(2f));
                Vector3 vecBetweenUsers	= other.position - position;
                vecBetweenUsers.y		= 0f;
                float angle				= Vector3.Angle(moveInput, vecBetweenUsers);
                if(angle < KEEP_ANGLE)	{
                    float probability	= Random.Range(0f, 100f);
                    // Power difference, opponent minus self. It selects the Falldown chance for
                    // this character's own skill: 20% when the difference is at least 10, 50% from
                    // -5 up to under 10, and 80% below -5. For example, 60 against 55 gives 5, so
                    // a roll under 50 starts Falldown.
                    float otherPower	= other.table.legacyStat.power - table.legacyStat.power;

                    // A roll that misses, or a Falldown that CanFBBehaviour refuses, falls through
                    // to the Keep transition below.
                    if(otherPower >= 10f)	{
                        if(probability < 20f)	{
                            if(skill.CanFBBehaviour(ID.Falldown))	{
                                skill.GetFBBehaviour<Falldown>().StartFalldown(vecBetweenUsers);
                                return;
                            }
                        }	
                    }	else if(otherPower < 10f && otherPower >= -5f)	{
                        if(probability < 50f)	{
                            if(skill.CanFBBehaviour(ID.Falldown))	{
                                skill.GetFBBehaviour<Falldown>().StartFalldown(vecBetweenUsers);
                                return;
                            }
                        }	
                    }	else	{
                        if(probability < 80f)	{
                            if(skill.CanFBBehaviour(ID.Falldown))	{
                                skill.GetFBBehaviour<Falldown>().StartFalldown(vecBetweenUsers);
                                return;
                            }
                        }
                    }

                    // Keep
                    skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
                }
            }
        }

        /// <summary>
        /// Predicted contact: runs on the server for a moving character nearing an opposing
        /// Defstance player. It skips the single-play and beforeClosedChars checks of
        /// OnCharacterCollision but shares its enableCollision cooldown.
        /// </summary>
        public override void OnPredictCharacterCollision(Character other)	{
            if(m_Hook_OnPredictCharacterCollision != null)	{
                m_Hook_OnPredictCharacterCollision.Call(this, other);
                return;
            }
            if(m_Fix_OnPredictCharacterCollision != null)	{
                m_Fix_OnPredictCharacterCollision.Call(this, other);
            }
            if(server && character.input.isMoving && other.team	!= character.team && other.state.behaviour == CharacterBehaviour.ID.Defstance)	{
                float horDist	= Vector3.Distance(other.position.YZero(), position.YZero());
                // Compared with the squared horizontal distance: four times the other radius
                // squared, plus own radius squared, plus 0.2. With both radii 0.5 this gives 1 +
                // 0.25 + 0.2 = 1.45, so the check passes inside about 1.2 units.
                float safeDist	= other.radius * other.radius * 4 + character.radius * character.radius + 0.2f;
                if(horDist * horDist < safeDist)	{
                    if( !enableCollision)	{
                        return;
                    }
                    StartCoroutine(ProbCheckReEnable(2f));
                    Vector3 vecBetweenUsers	= other.position - position;
                    vecBetweenUsers.y		= 0;
                    float angle				= Vector3.Angle(moveInput, vecBetweenUsers);
                    // Reacts only to side approaches between 45 and 85 degrees off the direct
                    // line, and only when the move input points against the opponent's facing
                    // (negative dot). It then picks Keep on a 50% roll and never starts Falldown.
                    if(angle > KEEP_ANGLE && angle < 85f && Vector3.Dot(moveInput, other.transform.forward) < 0)	{
                        float probability	= Random.Range(0f, 100f);
                        if(probability < 50)	{
                            skill.ProcessFBTransition(CharacterBehaviour.ID.Keep);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes an already chosen hand and writes a standing state facing the rim, with zero
        /// velocity and a target from GetMoveStopPosition. Unlike ProcessSingleBehaviour it also
        /// copies the game's current turn. The local position variable hides the inherited one and
        /// reads the transform directly.
        /// </summary>
        void		StartPostspin	(bool _rhand)	{
            if(m_Hook_StartPostspin != null)	{
                m_Hook_StartPostspin.Call(this, _rhand);
                return;
            }
            if(m_Fix_StartPostspin != null)	{
                m_Fix_StartPostspin.Call(this, _rhand);
            }
            Vector3 position				= transform.position;

            rhand							= _rhand;
            string anim						= rhand ? "postspin_rhand" : "postspin_lhand";

            state.behaviour					= charBehavID;
            state.turn						= Singleton<GameManager>.Instance.state.turn;
            state.time						= GameTime.local;
            state.position					= position.YZero();
            state.yaw						= (rim.position - position).Yaw();
            state.velocity					= Vector3.zero;
            state.targetVelocity			= Vector3.zero;
            state.rootAnimScale				= null;
            state.forceAnimPlay				= false;
            state.lookTarget				= 0;
            state.collision					= true;
            state.feverStyle				= 0;

            // mecanim and charanim get the same clip name.
            state.mecanim					= anim;
            state.charanim					= anim;
            state.targetPosition			= GetMoveStopPosition();
            NotifyStateChanged();
        }

        /// <summary>
        /// Refuses only in SINGLE or MULTI_1ON1 mode while the game behaviour is BallClear; every
        /// other case allows Postspin. When the hook is set, its first return value converted to
        /// bool is the answer.
        /// </summary>
        public override bool	CanBehaviour	()	{
            if(m_Hook_CanBehaviour != null)	{
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if(m_Fix_CanBehaviour != null)	{
                m_Fix_CanBehaviour.Call(this);
            }
            if(FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1)	{
                if	(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)	{
                    return false;
                }
            }
            
            return true;
        }

        public override void	ProcessSingleBehaviour	()	{
            if(m_Hook_ProcessSingleBehaviour != null)	{
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if(m_Fix_ProcessSingleBehaviour != null)	{
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            Vector3 vecBetweenUsers		= rim.position - position;
            float angleToRim			= VectorEx.SignedAngle(VectorEx.YZero(vecBetweenUsers), moveInput, Vector3.up);
            // The signed angle runs from the horizontal rim direction to the move input around the
            // up axis. Strictly between -135 and -45 selects the right hand. For example, -90
            // gives rhand true, while 90 or 0 gives the left hand.
            rhand						= angleToRim > -135 && angleToRim < -45;
            string anim					= rhand ? "postspin_rhand" : "postspin_lhand";

            state.behaviour				= charBehavID;
            state.time					= GameTime.local;
            state.position				= position.YZero();
            state.yaw					= (rim.position - position).Yaw();
            state.velocity				= Vector3.zero;
            state.targetVelocity		= Vector3.zero;

            state.mecanim				= anim;
            state.charanim				= anim;
            state.rootAnimScale			= null;
            state.forceAnimPlay			= false;
            state.lookTarget			= 0;
            state.collision				= true;
            state.feverStyle			= 0;

            state.targetPosition		= GetMoveStopPosition();
            NotifyStateChanged();
        }

        /// <summary>
        /// Uses the same hand selection as ProcessSingleBehaviour, then delegates to StartPostspin,
        /// which also records the game turn.
        /// </summary>
        public override void			ProcessMultiBehaviour	()	{
            if(m_Hook_ProcessMultiBehaviour != null)	{
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if(m_Fix_ProcessMultiBehaviour != null)	{
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            Vector3 vecBetweenUsers		= rim.position - position;
            float angleToRim			= VectorEx.SignedAngle(VectorEx.YZero(vecBetweenUsers), moveInput, Vector3.up);
            rhand						= angleToRim > -135 && angleToRim < -45;
            StartPostspin(rhand);
        }

        void OnDisable()	{
            if(m_Hook_OnDisable != null)	{
                m_Hook_OnDisable.Call(this);
                return;
            }
            if(m_Fix_OnDisable != null)	{
                m_Fix_OnDisable.Call(this);
            }
            // Unity calls OnDisable when the component is disabled. Clearing type here means the
            // next spin starts with no follow-up queued.
            type						= Type.None;
        }
    }
}
