/*
 * Runs a character's AI as a Unity component. Start picks one of three routes. Training characters
 * load core data and a single training goal that UpdateTrainingMode runs on a timer. Characters in
 * NORMAL story mode and in the qualifying single or 3on3 AI modes get a DeepLearningAIController
 * instead. All others get a BTCharacter agent. In training mode, OnPass, OnMove, OnShot, OnDrivein
 * and OnPickup only queue a goal in nextGoal, and the next timer tick switches to it. Each method
 * first checks its own pair of static Lua functions: the Hook one replaces the C# body, and the
 * Fix one runs just before it.
 */
using FB;
using behaviac;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
public class AIControl : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every AIControl instance. When non-null it takes over Start completely
    /// and the method returns; when only m_Fix_Start is set, it runs and then the C# body
    /// continues.
    /// </summary>
    static LuaFunction m_Hook_Start = null;
    static LuaFunction m_Fix_Start = null;
    public void Start()
    {
        if (m_Hook_Start != null)
        {
            m_Hook_Start.Call(this);
            return;
        }
		if (m_Fix_Start != null)
		{
			m_Fix_Start.Call(this);
		}

        // Cached because Update, SetAICoreData, CanAction and the goals all use it. The next line
        // dereferences it, so a GameObject without a Character throws here.
        character = GetComponent<Character>();

        if (character.charType == CharacterType.AI_TRAINING) {
            // Must run before the setup below, because UpdateTrainingMode compares elapsed time
            // against aiCoreData.brainSpeed.
            SetAICoreData();

            if (character.charType == CharacterType.AI_TRAINING) {
                SetupAITrainingState();
            } else {
                SetupAIState();
            }
        }
        else {
            // The deep-learning route needs NORMAL story mode plus one of three game modes. In
            // MULTI_3ON3_AI0 it also needs a hardness above zero, so MULTI_3ON3_AI0 with hardness
            // 0 falls through to the BTCharacter route.
            if (CommonData.storyGameMode == FBLobby2Game.StoryGameMode.NORMAL &&
                (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_NORMAL || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3 ||
                (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0 && DeepLearningAIController.GetMultiplePlayerAIHardness(character) > 0)))
            {
                LoadDeepLearningAI();
            }
            else {
                // Kept in a field so StartTutorialCompete can deactivate this agent later.
                btCharacter = gameObject.AddComponent<BTCharacter>();
            }
        }
    }

    static LuaFunction m_Hook_OnEnable = null;
    static LuaFunction m_Fix_OnEnable = null;
    void OnEnable()
    {
        if (m_Hook_OnEnable != null)
        {
            m_Hook_OnEnable.Call(this);
            return;
        }
		if (m_Fix_OnEnable != null)
		{
			m_Fix_OnEnable.Call(this);
		}
    }

    static LuaFunction m_Hook_Update = null;
    static LuaFunction m_Fix_Update = null;
    void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(this);
            return;
        }
		if (m_Fix_Update != null)
		{
			m_Fix_Update.Call(this);
		}

        // Only training characters get per-frame logic here. For any other type, Update does
        // nothing beyond the Lua checks, and the components added in Start drive the character.
        if (character.charType == CharacterType.AI_TRAINING) {
            // Skips the frame when the character is not AI-controlled or cannot take input right
            // now.
            if (!CanAction()) {
                return;
            }

            if (character.charType == CharacterType.AI_TRAINING) {
                CharacterBehaviour.ID curBehav = GetComponent<AIBehaviourControl>().GetCharacterBehaviour();
                // On GoalIn, OnIdle resets to the training goal once and sets isIdle, so the reset
                // is not repeated every frame. Only OnMove clears isIdle again.
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn && !isIdle) {
                    OnIdle();
                } else {
                    UpdateTrainingMode();
                }
            }
            else {
                if (currentBeHavior == GameBehaviour.ID.Invalid) {
                    GameState state = Singleton<GameManager>.Instance.state;
                    if (state.behaviour == GameBehaviour.ID.Invalid || state.behaviour == GameBehaviour.ID.MatchWaiting || state.behaviour == GameBehaviour.ID.Opening) {
                        return;
                    } else {
                        currentBeHavior = state.behaviour;
                    }
                }

                AIGoal goal = GetNextGoal(currentBeHavior);
                ChangeGoal(goal);

                elapsedTime += Time.deltaTime;

                if (elapsedTime > aiCoreData.brainSpeed) {
                    AIGoal.AIGOALSTATE state = AIGoal.AIGOALSTATE.FAIL;

                    if (current != null) {
                        state = current.Process();

                        if (current.goalName != "AIStateIdle") {
                            if (state == AIGoal.AIGOALSTATE.FAIL || state == AIGoal.AIGOALSTATE.COMPLETE) {
                                current.OnEnter(character);
                            }
                        }
                    }

                    elapsedTime = 0f;
                }
            }
        }
    }


    static LuaFunction m_Hook_FixedUpdate = null;
    static LuaFunction m_Fix_FixedUpdate = null;
    void FixedUpdate()
    {
        if (m_Hook_FixedUpdate != null)
        {
            m_Hook_FixedUpdate.Call(this);
            return;
        }
		if (m_Fix_FixedUpdate != null)
		{
			m_Fix_FixedUpdate.Call(this);
		}

        // FixedUpdate only draws debug text showing the current and queued goal names.
        if (DebugUI.isOn) {
            DebugUI.Text(this.transform, "AIControl - current : ", current == null ? "null" : current.goalName);
            DebugUI.Text(this.transform, "AIControl - nextGoal : ", nextGoal == null ? "null" : nextGoal.goalName);
        }
    }

	static LuaFunction m_Hook_OnDisable = null;
	static LuaFunction m_Fix_OnDisable = null;
    void OnDisable()
    {
        if (m_Hook_OnDisable != null)
        {
            m_Hook_OnDisable.Call(this);
            return;
        }
		if (m_Fix_OnDisable != null)
		{
			m_Fix_OnDisable.Call(this);
		}
    }

    static LuaFunction m_Hook_SetAICoreData = null;
    static LuaFunction m_Fix_SetAICoreData = null;
    void SetAICoreData()
    {
        if (m_Hook_SetAICoreData != null)
        {
            m_Hook_SetAICoreData.Call(this);
            return;
        }
		if (m_Fix_SetAICoreData != null)
		{
			m_Fix_SetAICoreData.Call(this);
		}

        // Looks up core data by the character's modelIndex. Its brainSpeed sets the tick interval
        // used in UpdateTrainingMode.
        aiCoreData = Singleton<AIManager>.Instance.GetAICoreData(character.modelIndex, 50);
    }

    static LuaFunction m_Hook_UpdateTrainingMode = null;
    static LuaFunction m_Fix_UpdateTrainingMode = null;
    void UpdateTrainingMode()
    {
        if (m_Hook_UpdateTrainingMode != null)
        {
            m_Hook_UpdateTrainingMode.Call(this);
            return;
        }
		if (m_Fix_UpdateTrainingMode != null)
		{
			m_Fix_UpdateTrainingMode.Call(this);
		}

        // Ticks once elapsed time passes brainSpeed. Example: with brainSpeed 0.2 and 0.016 s
        // frames, 12 frames give 0.192 and the 13th gives 0.208, so it ticks every 13th frame. The
        // reset at the end discards the 0.008 overshoot.
        elapsedTime += Time.deltaTime;
        if (elapsedTime > aiCoreData.brainSpeed) {
            AIGoal.AIGOALSTATE state = AIGoal.AIGOALSTATE.FAIL;
            if (current != null) {
                // A queued goal differs by reference from current. The old goal is left and its
                // pending input cancelled before the new goal is entered, so old input does not
                // drive the new goal.
                if (nextGoal != current) {
                    AIBehaviourControl behaviour = GetComponent<AIBehaviourControl>();
                    current.OnLeave();
                    behaviour.CancelInput();

                    current = nextGoal;
                    current.OnEnter(character);

                }

                state = current.Process();

                // Any goal other than the training goal returns to the training goal once Process
                // reports FAIL or COMPLETE. The training goal itself keeps running whatever state
                // it returns.
                if (current.goalName != "AIStateTraining") {
                    if (state == AIGoal.AIGOALSTATE.FAIL || state == AIGoal.AIGOALSTATE.COMPLETE) {
                        // Indexing throws KeyNotFoundException if SetupAITrainingState never added
                        // the Training entry.
                        current = goalMaps[AIInternalState.Training];
                        current.OnEnter(character);
                        // Without this, the next tick would see nextGoal still pointing at the
                        // finished goal and switch back to it.
                        nextGoal = current;
                    }
                }
            }

            elapsedTime = 0f;
        }
    }

    static LuaFunction m_Hook_SetupAIState = null;
    static LuaFunction m_Fix_SetupAIState = null;
    /// <summary>
    /// Creates one goal object per internal state and calls Init on each with the character, so
    /// GetNextGoal can look them up. A second call on the same component would throw
    /// ArgumentException from Dictionary.Add on the existing keys.
    /// </summary>
    void SetupAIState()
    {
        if (m_Hook_SetupAIState != null)
        {
            m_Hook_SetupAIState.Call(this);
            return;
        }
		if (m_Fix_SetupAIState != null)
		{
			m_Fix_SetupAIState.Call(this);
		}

        character = GetComponent<Character>();

        AIGoal goal = new AIStateBall();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Ball, goal);

        goal = new AIStateOffenceBallClear();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Offence_BallClear, goal);

        goal = new AIStateOffence();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Offence, goal);

        goal = new AIStateBallBallClear();
        goal.Init(character);
        goalMaps.Add(AIInternalState.BallClear, goal);

        goal = new AIStateDefence();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Defence, goal);

        goal = new AIStateLoseBall();
        goal.Init(character);
        goalMaps.Add(AIInternalState.LoseBall, goal);

        goal = new AIStateLoseBallAir();
        goal.Init(character);
        goalMaps.Add(AIInternalState.LoseBall_Air, goal);

        goal = new AIStateRebound();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Rebound, goal);

        goal = new AIStateDefenceBallClear();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Defence_BallClear, goal);

        goal = new AIStateAttackReady();
        goal.Init(character);
        goalMaps.Add(AIInternalState.AttackReady, goal);

        goal = new AIStateDefenceReady();
        goal.Init(character);
        goalMaps.Add(AIInternalState.DefenceReady, goal);

        goal = new AIStateJumpBall();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Jumpball, goal);

        goal = new AIStateMatchResult();
        goal.Init(character);
        goalMaps.Add(AIInternalState.MatchResult, goal);

        goal = new AIStateIdle();
        goal.Init(character);
        goalMaps.Add(AIInternalState.Idle, goal);
    }

    /// <summary>
    /// Goal objects are created once and reused. Re-entering a state calls OnEnter on the same
    /// instance rather than building a new one.
    /// </summary>
    Dictionary<AIInternalState, AIGoal> goalMaps = new Dictionary<AIInternalState, AIGoal>(new FastEnumIntEqualityComparer<AIInternalState>());

    static LuaFunction m_Hook_SetupAITrainingState = null;
    static LuaFunction m_Fix_SetupAITrainingState = null;
    void SetupAITrainingState()
    {
        if (m_Hook_SetupAITrainingState != null)
        {
            m_Hook_SetupAITrainingState.Call(this);
            return;
        }
		if (m_Fix_SetupAITrainingState != null)
		{
			m_Fix_SetupAITrainingState.Call(this);
		}

        character = GetComponent<Character>();

        // Registers only the Training entry. current and nextGoal point at the same object, so the
        // first tick sees no pending switch.
        AIGoal goal = new AIStateTraining();
        goalMaps.Add(AIInternalState.Training, goal);

        current = goal;
        nextGoal = goal;

        current.OnEnter(character);
    }

    static LuaFunction m_Hook_CanAction = null;
    static LuaFunction m_Fix_CanAction = null;
    bool CanAction()
    {
        if (m_Hook_CanAction != null)
        {
            // The hook's first return value is converted with Convert.ToBoolean and becomes the
            // result.
            return System.Convert.ToBoolean(m_Hook_CanAction.Call(this)[0]);
        }
		if (m_Fix_CanAction != null)
		{
			m_Fix_CanAction.Call(this);
		}

        // Returns false when the character is not AI-controlled or AIControlUtil reports input
        // impossible; otherwise returns true.
        if (!character.isAI) {
            return false;
        }

        if (!AIControlUtil.IsInputPossible(character)) {
            return false;
        }

        return true;
    }

    static LuaFunction m_Hook_GetNextGoal = null;
    static LuaFunction m_Fix_GetNextGoal = null;
    AIGoal GetNextGoal(GameBehaviour.ID behaviour)
    {
        if (m_Hook_GetNextGoal != null)
        {
            // The hook's first return value is cast with as, so anything that is not an AIGoal
            // becomes null.
            return m_Hook_GetNextGoal.Call(this)[0] as AIGoal;
        }
		if (m_Fix_GetNextGoal != null)
		{
			m_Fix_GetNextGoal.Call(this);
		}

        Ball ball = Singleton<Ball>.Instance;
        // In AttackReady, the ball owner idles, teammates of the owner go to AttackReady, and
        // everyone else goes to DefenceReady.
        if (behaviour == GameBehaviour.ID.AttackReady) {
            if (AIControlUtil.IsBallOwner(ball, character.charID)) {
                return goalMaps[AIInternalState.Idle];
            } else if (AIControlUtil.IsMyTeamBall(ball, character)) {
                return goalMaps[AIInternalState.AttackReady];
            } else {
                return goalMaps[AIInternalState.DefenceReady];
            }
        } else if (behaviour == GameBehaviour.ID.BallClear) {
            // For BallClear, MatchWaiting and Playing the key comes from AIControlUtil. Each
            // returned state must have an entry in goalMaps, or the lookup throws.
            AIInternalState state = AIControlUtil.GetBallClearState(ball, character);
            return goalMaps[state];
        } else if (behaviour == GameBehaviour.ID.Jumpball) {
            return goalMaps[AIInternalState.Jumpball];
        } else if (behaviour == GameBehaviour.ID.MatchResult) {
            return goalMaps[AIInternalState.MatchResult];
        } else if (behaviour == GameBehaviour.ID.MatchWaiting) {
            AIInternalState state = AIControlUtil.GetPlayingState(ball, character);
            return goalMaps[state];
        } else if (behaviour == GameBehaviour.ID.Playing) {
            AIInternalState state = AIControlUtil.GetPlayingState(ball, character);
            return goalMaps[state];
        } else if (behaviour == GameBehaviour.ID.ShotclockViolation) {
            return goalMaps[AIInternalState.Idle];
        } else {
            return goalMaps[AIInternalState.Idle];
        }
    }

    static LuaFunction m_Hook_OnGameBehaviourChanged = null;
    static LuaFunction m_Fix_OnGameBehaviourChanged = null;
    public void OnGameBehaviourChanged(GameBehaviour.ID behavior)
    {
        if (m_Hook_OnGameBehaviourChanged != null)
        {
            m_Hook_OnGameBehaviourChanged.Call(this);
            return;
        }
		if (m_Fix_OnGameBehaviourChanged != null)
		{
			m_Fix_OnGameBehaviourChanged.Call(this);
		}

        // Stores the behaviour that Update reads into currentBeHavior.
        currentBeHavior = behavior;
    }


    static LuaFunction m_Hook_ChangeGoal = null;
    static LuaFunction m_Fix_ChangeGoal = null;
    void ChangeGoal(AIGoal nextGoal)
    {
        if (m_Hook_ChangeGoal != null)
        {
            m_Hook_ChangeGoal.Call(this, nextGoal);
            return;
        }
		if (m_Fix_ChangeGoal != null)
		{
			m_Fix_ChangeGoal.Call(this, nextGoal);
		}

        AIGoal curGoal = current;
        // Acts only when the reference changes. It cancels input, leaves the old goal if there is
        // one, clears the debug text, then enters the new goal. A null nextGoal throws at OnEnter.
        if (curGoal != nextGoal) {
            AIBehaviourControl behaviour = GetComponent<AIBehaviourControl>();
            behaviour.CancelInput();

            if (curGoal != null) {
                curGoal.OnLeave();
            }

            current = nextGoal;

            DebugAI.ClearText(transform);
            current.OnEnter(character);
        }
    }

    static LuaFunction m_Hook_OnPass = null;
    static LuaFunction m_Fix_OnPass = null;
    public void OnPass(Character player)
    {
        if (m_Hook_OnPass != null)
        {
            m_Hook_OnPass.Call(this, player);
            return;
        }
		if (m_Fix_OnPass != null)
		{
			m_Fix_OnPass.Call(this, player);
		}

        // Each On* command builds a fresh goal and only queues it. A second command before the
        // next tick replaces the queued one. Because every call makes a new instance, repeating
        // the same command while that goal runs still counts as a change and restarts it.
        nextGoal = new AIGoalPass(player);
    }

    static LuaFunction m_Hook_OnMove = null;
    static LuaFunction m_Fix_OnMove = null;
    public void OnMove(Vector3 pos)
    {
        if (m_Hook_OnMove != null)
        {
            m_Hook_OnMove.Call(this, pos);
            return;
        }
		if (m_Fix_OnMove != null)
		{
			m_Fix_OnMove.Call(this, pos);
		}

        // Clearing isIdle re-arms the one-time GoalIn reset in Update.
        isIdle = false;
        nextGoal = new AIGoalMove(pos);
    }

    static LuaFunction m_Hook_OnShot = null;
    static LuaFunction m_Fix_OnShot = null;
    public void OnShot()
    {
        if (m_Hook_OnShot != null)
        {
            m_Hook_OnShot.Call(this);
            return;
        }
		if (m_Fix_OnShot != null)
		{
			m_Fix_OnShot.Call(this);
		}

        nextGoal = new AIGoalJumpShoot();
    }

    static LuaFunction m_Hook_OnDrivein = null;
    static LuaFunction m_Fix_OnDrivein = null;
    public void OnDrivein(bool left)
    {
        if (m_Hook_OnDrivein != null)
        {
            m_Hook_OnDrivein.Call(this, left);
            return;
        }
		if (m_Fix_OnDrivein != null)
		{
			m_Fix_OnDrivein.Call(this, left);
		}

        nextGoal = new AIGoalBreakThrough(left);
    }

    static LuaFunction m_Hook_OnPickup = null;
    static LuaFunction m_Fix_OnPickup = null;
    public void OnPickup()
    {
        if (m_Hook_OnPickup != null)
        {
            m_Hook_OnPickup.Call(this);
            return;
        }
		if (m_Fix_OnPickup != null)
		{
			m_Fix_OnPickup.Call(this);
		}

        nextGoal = new AIGoalPickUp();
    }

    static LuaFunction m_Hook_OnIdle = null;
    static LuaFunction m_Fix_OnIdle = null;
    public void OnIdle()
    {
        if (m_Hook_OnIdle != null)
        {
            m_Hook_OnIdle.Call(this);
            return;
        }
		if (m_Fix_OnIdle != null)
		{
			m_Fix_OnIdle.Call(this);
		}

        // Sets current and nextGoal to the training goal and enters it directly. Unlike the switch
        // in UpdateTrainingMode, this path calls neither OnLeave on the previous goal nor
        // CancelInput.
        isIdle = true;
        character = GetComponent<Character>();

        AIGoal goal = goalMaps[AIInternalState.Training];
        current = goal;
        nextGoal = goal;
        isIdle = true;

        current.OnEnter(character);
    }



    Character character;
    /// <summary>
    /// Starts at Invalid until OnGameBehaviourChanged supplies a value.
    /// </summary>
    GameBehaviour.ID currentBeHavior = GameBehaviour.ID.Invalid;

    /// <summary>
    /// current is the goal being processed and nextGoal is the queued one. They are equal whenever
    /// nothing is pending.
    /// </summary>
    public AIGoal current;
    public AIGoal nextGoal;

    public AICoreData aiCoreData;
    behaviac.Agent btCharacter;

    /// <summary>
    /// Seconds gathered since the last tick, compared against aiCoreData.brainSpeed.
    /// </summary>
    float elapsedTime;
    bool isIdle = false;

    static LuaFunction m_Hook_StartTutorialCompete = null;
    static LuaFunction m_Fix_StartTutorialCompete = null;
    public void StartTutorialCompete()
    {
        if (m_Hook_StartTutorialCompete != null)
        {
            m_Hook_StartTutorialCompete.Call(this);
            return;
        }
		if (m_Fix_StartTutorialCompete != null)
		{
			m_Fix_StartTutorialCompete.Call(this);
		}

        // The old agent is only deactivated through SetActive(false), not removed. AddComponent
        // then adds a second BTCharacter, which becomes the one held in btCharacter.
        if (btCharacter != null) {
            btCharacter.SetActive(false);
        }

        btCharacter = gameObject.AddComponent<BTCharacter>();
    }

    static LuaFunction m_Hook_LoadDeepLearningAI = null;
    static LuaFunction m_Fix_LoadDeepLearningAI = null;
    private void LoadDeepLearningAI()
    {
        if (m_Hook_LoadDeepLearningAI != null)
        {
            m_Hook_LoadDeepLearningAI.Call(this);
            return;
        }
		if (m_Fix_LoadDeepLearningAI != null)
		{
			m_Fix_LoadDeepLearningAI.Call(this);
		}

        // The GameObject must already carry an AIBehaviourControl, or the GetComponent result is
        // null and the next line throws. Disabling it leaves the added controller in charge.
        gameObject.AddComponent<DeepLearningAIController>();
        gameObject.GetComponent<AIBehaviourControl>().enabled = false;
    }
}
}
