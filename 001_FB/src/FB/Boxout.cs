using UnityEngine;
using LuaInterface;

namespace FB
{
#if UNITY_EDITOR
    [Updatable(typeof(Boxout), "Update", noargs = true)]
    [Updatable(typeof(Boxout), "OnTriangleInputChanged")]
    [Updatable(typeof(Boxout), "OnMoveInputChanged")]
    [Updatable(typeof(Boxout), "CanBehaviour", noargs = true)]
    [Updatable(typeof(Boxout), "ProcessMultiBehaviour", noargs = true)]
    [Updatable(typeof(Boxout), "ProcessSingleBehaviour", noargs = true)]
    [Updatable(typeof(Boxout), "OnCharacterPushed")]
    [Updatable(typeof(Boxout), "StartBoxout", noargs = true)]
    [Updatable(typeof(Boxout), "StartMultiBoxout", noargs = true)]
    [Updatable(typeof(Boxout), "TestNonPublicAccess", noargs = true)]
    [Updatable(typeof(Boxout), "TestStaticNonPublicAccess", isstatic = true, count = 0)]
#endif
    public class Boxout : CharacterBehaviour
    {
        const float LIMIT_LATENCY = 0.15f;
        public override ID charBehavID { get { return ID.Boxout; } }

        string mecanim = "boxout";
        private void Update()
        {
            if (server)
            {
                if (CharacterMove.CircleInputTransition(character, gameManager, ball))
                    return;

                if(!triangleInput)
                {
                    skill.ProcessFBTransition(ID.CharacterMove, false);
                    return;
                }
                else if(skill.ProcessFBTransition(ID.Pickup,false))
                {
                    return;
                }
            }

            if (Vector3.Distance(rim.position.YZero(), position.YZero()) > 0.5f)
            {
                state.yaw = (rim.position.YZero() - position.YZero()).Yaw();
            }
        }
        public override void OnBallStateChanged(BallState ballState)
        {
            if (!character.server)
            {
                return;
            }

            if (ballState.behaviour == BallBehaviour.ID.OWNED)
            {
                ExitBoxout(ballState);
            }
        }

        public override void OnGameStateChanged(GameState gameState)
        {
            if (!character.server)
            {
                return;
            }

            if (gameState.behaviour == GameBehaviour.ID.GoalIn)
            {
                ExitBoxout(ball.state);
            }
        }

        private void ExitBoxout(BallState ballState)
        {
            if (character.state.behaviour != charBehavID)
                return;

            if (!character.server) return;

            if (ballState.behaviour == BallBehaviour.ID.OWNED
                && character.charID == ballState.charID)
            {
                character.skill.ProcessFBTransition(ID.Dribble, false);
            }
            else if (character.skill.ProcessFBTransition(ID.CharacterMove, false))
            {
                return;
            }
        }

        public override void OnTriangleInputChanged(bool Input)
        {
            if (skill.ProcessFBTransition(ID.CharacterMove, false))
            {
                return;
            }
        }

        public override void OnMoveInputChanged(Vector3 _moveInput)
        {
            if(GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
            {
                StartBoxout();
            }
            else if(CanBoxout())
            {
                StartMultiBoxout();
            }
        }

        public override bool CanBehaviour()
        {
            if (!CanBoxout())
            {
                ExitBoxout(ball.state);
                return false;
            }

            return true;
        }

        bool CanBoxout()
        {
            if (gameManager.state.behaviour != GameBehaviour.ID.Playing)
                return false;
            if (character.state.behaviour == ID.Stepback)
            {
                var anim = CharacterAnimation.Find(table.bodyShape, state.mecanim);
                if (anim != null)
                {
                    float playTime = GameTime.local - character.m_fStartAniTime;
                    if (playTime < anim.clip.length)
                        return false;
                }

                float offsetz = Vector3.Distance(character.transform.position, character.m_vDest);
                if (offsetz > 0.01f)
                    return false;
            }

            if (character.currentBehaviour.charBehavID == ID.Rebound || character.currentBehaviour.charBehavID == ID.ShotBlock)
                return false;

            Vector3 rimPosition = rim.position;
            rimPosition.y = 0;
            Vector3 characterPosition = character.transform.position;
            characterPosition.y = 0;

            var dist = Vector3.Distance(rimPosition, characterPosition);
            if (dist > 4f)
                return false;

            if (ball.state.behaviour != BallBehaviour.ID.SHOOT)
                return false;

            return true;
        }

        public override void ProcessMultiBehaviour()
        {
            StartMultiBoxout();
        }

        public override void ProcessSingleBehaviour()
        {
            StartBoxout();
        }

        public override bool OnCharacterPushed(Character other, Vector3 offset)
        {
            if (animator.IsName("boxout") && CharacterBehaviourEx.GetActionType(other.state.behaviour) == CharacterState.ActionType.Defence)
            {
                float selfsqDist = (rim.position.YZero() - position.YZero()).sqrMagnitude;
                float otherSquDist = (rim.position.YZero() - other.position.YZero()).sqrMagnitude;
                if (selfsqDist > otherSquDist)
                {
                    var otherAniNormalizedTime = other.GetComponent<CharacterAnimator>().normalizedTime;
                    var normalizedTimeDif = Mathf.Abs(animator.normalizedTime - otherAniNormalizedTime);
                    if (normalizedTimeDif > 0.1f && !animator.IsInTransition())
                    {
                        animator.SetNormalizedTime(otherAniNormalizedTime);
                    }
                }
            }

            return true;
        }

        public virtual void StartBoxout()
        {
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.yaw = (rim.position.YZero() - position.YZero()).Yaw(); ;
            state.targetVelocity = moveInput * stat.GetMovementSpeed();
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.feverStyle = 0;
            state.mecanim = mecanim;

            NotifyStateChanged();
        }

        public virtual void StartMultiBoxout()
        {
            character.m_bZMoveCollide = false;
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = transform.position;
            state.yaw = (rim.position - transform.position).Yaw();
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.feverStyle = 0;

            state.mecanim = mecanim;
            state.charanim = null;
            state.velocity = moveInput * stat.GetMovementSpeed();
            state.targetVelocity = state.velocity;
            state.targetPosition = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, 1f);

            state.packetindex = character.packetindex;
            character.m_vDirection = (state.targetPosition - transform.position).normalized;
            state.ClientDirectionVector = character.m_vDirection;
            state.ServerStartPos = transform.position;

            if (character.m_vDirection.x == 0 && character.m_vDirection.y == 0 && character.m_vDirection.z == 0)
            {
                state.targetPosition = transform.position;
                character.CharacterStop(transform.position);
                character.state.position = transform.position;
            }
            else
            {
                character.state.position = transform.position;
                character.m_vStart = transform.position;
                character.m_vCurPos = transform.position;
                character.m_vDest = state.targetPosition;
                character.m_bInter = true;
            }

            if (character.m_fBoundMoveSpeed <= -1000f)
            {
                character.m_fBoundMoveSpeed = 0;
            }

            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);

            NotifyStateChanged();
        }

		private int TestNonPublicAccess(){
			return 123;
		}

		private static int TestStaticNonPublicAccess(){
			return 456;
		}

        public override bool CheckColliderState(Character _collider)
        {
            if (_collider.state.behaviour == CharacterBehaviour.ID.CharacterMove ||
                _collider.state.behaviour == CharacterBehaviour.ID.Boxout ||
                _collider.state.behaviour == CharacterBehaviour.ID.StuckBoxOut ||
                _collider.state.behaviour == CharacterBehaviour.ID.Defstance ||
                _collider.state.behaviour == CharacterBehaviour.ID.AutoDefstance )
            {
                return true;
            }
            return false;
        }
    }
}
