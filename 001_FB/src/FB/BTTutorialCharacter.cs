/*
 * A behaviac agent steers a tutorial character by turning tree actions into AIBehaviourControl
 * commands. Awake caches the sibling Character and AIBehaviourControl, configures the Workspace
 * and loads FB_BT_Character_Tutorial, and Update then ticks that tree. Drive-in, move and shot run
 * over several ticks, each guarded by its own flag. The first call issues the command and returns
 * BT_RUNNING, and later calls poll the character. When an action ends, control is stopped and
 * m_curTutorialState goes back to EStay. Outside code feeds the actions through SetTutorialState
 * and SetMoveTarget.
 */
using UnityEngine;
using behaviac;

namespace FB
{
    public class BTTutorialCharacter : Agent
    {
		public Character m_character;
		public ETutorialCharState m_curTutorialState;
		public AIBehaviourControl m_Behaviorcontrol;

		/// <summary>
		/// Each flag is set when its action issues a command and cleared when that action finishes,
		/// which separates a first tick from the ticks that follow.
		/// </summary>
		private bool isCharactMoving = false;
		private bool isShooting = false;
		private bool isDriveining = false;

		private Vector3 moveTarget = Vector3.zero;
		private Vector3 movePrePos = Vector3.zero;
		/// <summary>
		/// This is the tutorial state captured when a move begins. OnMove compares it on every tick
		/// so that a state change, such as one made through SetTutorialState, cancels the move.
		/// </summary>
		private ETutorialCharState m_startMoveState;

		static string FilePath
		{
			get
			{
				string path = "/FBShare/Res/behaviac/exported";

				if (Application.platform == RuntimePlatform.WindowsPlayer)
				{
					return Application.dataPath + path;
				}
				else if (Application.platform == RuntimePlatform.WindowsEditor)
				{
					return Application.dataPath + path;
				}
				else
				{
					return "Assets" + path;
				}
			}
		}

		private bool InitBehavic()
		{
			Workspace.Instance.FilePath = FilePath;
			Workspace.Instance.FileFormat = Workspace.EFileFormat.EFF_xml;

			return true;
		}			

		private bool InitPlayer()
		{
			bool bRet = false;

			string v_treeName = string.Empty;

			v_treeName = "FB_BT_Character_Tutorial";
			if (v_treeName != string.Empty && v_treeName != null)
			{
				// Awake ignores this result, so a failed load leaves the agent without a current
				// tree and nothing is reported.
				bRet = btload(v_treeName);
				if (bRet)
				{
					btsetcurrent(v_treeName);
				}
			}

            return bRet;
		}
					
		void Awake()
		{
			// These lookups must run before any tree tick, because every action dereferences both
			// fields.
			m_character = GetComponent<Character> ();
			m_Behaviorcontrol = GetComponent<AIBehaviourControl> ();

			InitBehavic();
			InitPlayer();
		}

		void Update () {	
			btexec ();
		}

		public BTTutorialCharacter ()
		{				
					
		}

		public void SetTutorialState(ETutorialCharState state)
		{
			m_curTutorialState = state;
		}
						
		#region BT Node
		
		public EBTStatus GetCurTutorialState ()
		{
			// This always reports success, whatever m_curTutorialState holds.
			return (EBTStatus.BT_SUCCESS);
		}
			
		//是否归AI控制
		public  bool CanAction()
		{
			if (!m_character.isAI)
			{
				return false;
			}

			return true;
		}	
		
		public EBTStatus OnDrivein ()
		{
				
			if (!isDriveining) 
			{

				m_Behaviorcontrol.Drivein (true);
				m_character.input.OnRectangleInputChanged (true);
				isDriveining = true;
		
				return (EBTStatus.BT_RUNNING);
			}

			// While the behaviour stays Drivein, Stuck or Crossover, the rectangle input is held
			// down each tick. Any other behaviour ends the drive-in.
			if (m_character.state.behaviour == CharacterBehaviour.ID.Drivein
				|| m_character.state.behaviour == CharacterBehaviour.ID.Stuck
				|| m_character.state.behaviour == CharacterBehaviour.ID.Crossover) 
			{
				m_character.input.rectangle = true;
				return (EBTStatus.BT_RUNNING);
			}

			m_Behaviorcontrol.Stop ();
			isDriveining = false;
			m_curTutorialState = ETutorialCharState.EStay;
			return (EBTStatus.BT_SUCCESS);
		}

		public void SetMoveTarget(Vector3 pos)
		{
			moveTarget = pos;
		}
							
		public EBTStatus OnIdle ()
		{
			m_Behaviorcontrol.Stop ();
			return (EBTStatus.BT_SUCCESS);
		}

		public EBTStatus OnMove ()
		{
			if (!isCharactMoving) 
			{
				// The proximity check below runs only before a move has started. For example, a
				// target 1.0 away (3D distance) finishes at once with EStay.
				m_startMoveState = m_curTutorialState;
				//距离过近时无需跑动取下个指令
				if (Vector3.Distance (m_character.position, moveTarget) <= 1.2f) 
				{
					m_curTutorialState = ETutorialCharState.EStay;
					return (EBTStatus.BT_SUCCESS);
				}
			}

			// The state changed since the move began, so the move is abandoned.
			if (m_startMoveState != m_curTutorialState)
			{
				isCharactMoving = false;
				m_Behaviorcontrol.Stop ();
				m_curTutorialState = ETutorialCharState.EStay;
				return (EBTStatus.BT_SUCCESS);
			}

			// CharacterMove reports its result through isCharactMoving, which the branch below
			// reads.
			CharacterMove ();
			if (isCharactMoving) 
			{				
				return (EBTStatus.BT_RUNNING);
			} 
			else 
			{
				m_Behaviorcontrol.Stop ();
				m_curTutorialState = ETutorialCharState.EStay;
				return (EBTStatus.BT_SUCCESS);
			}

		}

		public EBTStatus OnPass ()
		{
			// This clears the state without issuing any command and returns BT_INVALID.
			m_curTutorialState = ETutorialCharState.EStay;
			return (EBTStatus.BT_INVALID);
		}

		public EBTStatus OnPickup ()
		{
			m_curTutorialState = ETutorialCharState.EStay;
			return (EBTStatus.BT_INVALID);
		}

		public EBTStatus OnShot ()
		{
			if (!isShooting) 
			{
				m_Behaviorcontrol.Shoot ();
				isShooting = true;
		
				return (EBTStatus.BT_RUNNING);
			}
		
			// Any of these shot-related behaviours, or Stuck, means the shot is still in progress.
			if (m_character.state.behaviour == CharacterBehaviour.ID.MikanDrill
				|| m_character.state.behaviour == CharacterBehaviour.ID.Shoot
				|| m_character.state.behaviour == CharacterBehaviour.ID.JumpShotSide
				|| m_character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot
				|| m_character.state.behaviour == CharacterBehaviour.ID.JumpShotQuick
				|| m_character.state.behaviour == CharacterBehaviour.ID.Floater
				|| m_character.state.behaviour == CharacterBehaviour.ID.Fadeaway
				|| m_character.state.behaviour == CharacterBehaviour.ID.Stuck) 
			{
				return EBTStatus.BT_RUNNING;
			}

			m_Behaviorcontrol.Stop ();
			isShooting = false;
			m_curTutorialState = ETutorialCharState.EStay;
			return (EBTStatus.BT_SUCCESS);
		}

		public EBTStatus StartBehaviorTree()
		{
			return (EBTStatus.BT_SUCCESS);
		}							
		#endregion


		bool CharacterMove()
		{
			// During GoalIn, any move is halted at once.
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn)
			{
				isCharactMoving = false;
				m_Behaviorcontrol.Stop ();
				return false;
			}

			//已经到达目的地停止移动
			if (Vector3.Distance (moveTarget.YZero (), m_character.position.YZero ()) <= 0.4f)
			{                
				isCharactMoving = false;
			}
			else if (!isCharactMoving)
			{
				//继续向目的地移动
				moveTarget = Singleton<Stage>.Instance.ZBoundStage (m_character, moveTarget, false, false);
				
                if (Vector3.Distance(moveTarget.YZero(), m_character.position.YZero()) > 0.4f)
                {
				    m_Behaviorcontrol.MoveTarget(moveTarget.YZero());
				    movePrePos = m_character.position;
				    isCharactMoving = true;
                }        
			}
			else if(isCharactMoving)
			{
				Vector3 dirMove = moveTarget.YZero() - m_character.position.YZero();
				// A negative dot product means the velocity points away from the target, so the
				// move is issued again. For example, a direction of (1,0,0) and a velocity of
				// (-2,0,0) give -2.
				if(Vector3.Dot(dirMove, (Vector3)m_character.state.velocity) < 0f)
				{	
					m_Behaviorcontrol.MoveTarget(moveTarget.YZero());
					movePrePos = m_character.position;
				}
			}
			
			if (!isCharactMoving)
			{
				// Every outcome that leaves the character not moving also stops control.
				m_Behaviorcontrol.Stop ();
			}
					
			return isCharactMoving;
		}
    }
}
