/*
 * Runs the host side of a basketball match, built on a GameState that holds two team scores, a
 * match clock and a 20-second attack clock, the team in possession and a behaviour phase, together
 * with a BallServer that owns the ball. Start is a coroutine that sets up the state and waits for
 * character infos and resource loading. It then drives the phase sequence: opening, jump ball,
 * attack ready, overtime and result. Update is called each frame with the host time; it advances
 * the clocks and detects goals, possession changes and shot-clock violations. Both share state and
 * the ball, and changes reach clients by sending the whole GameState on channel 10000, with Update
 * resending at least about once a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace FB
{
    [LuaInterface.LuaHotfix]
    public class Host
    {
        public GameState state = new GameState();
		
        public Host(bool isLocalGame)
        {
            this.isLocalGame = isLocalGame; 
        }

        /// <summary>
        /// Start waits until this has stored the infos; their character list becomes the state's
        /// participants.
        /// </summary>
        public void OnGameStartCmd(CharacterInfos infos)
        {
            characterInfos = infos;
            state.participants = infos.charInfos;
        }

        public void OnResoureLoaded()
        {
            resourceLoadComplete = true;
        }

        BallServer ball;
        float lastSyncTime;
        /// <summary>
        /// OnGameStartCmd and OnResoureLoaded must both be called before this coroutine leaves its
        /// wait loop. Update must keep running, because goals, clocks and possession changes are
        /// detected there.
        /// </summary>
        public IEnumerator Start(GameMode _mode)
        {
            // Overtime writes 60 into GameTime.matchDuration, so that value is put back to 180
            // before a new match.
            if (GameTime.matchDuration == 60f)
                GameTime.matchDuration = 180f;

            // prevGameMode keeps the mode of the previous Start on this Host, but is forced to
            // TUTORIAL when this run is a tutorial. A TUTORIAL value disables overtime and the
            // result phase below.
            GameMode prevGameMode = mode;
            if (_mode == GameMode.TUTORIAL) {
                prevGameMode = _mode;
            }
            mode = _mode;

            state.time = GameTime.local;
            state.behaviour = GameBehaviour.ID.MatchWaiting;
            state.scores.Add(0);//푸른
            state.scores.Add(0);//붉은
            state.matchRemainTime = mode == GameMode.TUTORIAL ? 30f : GameTime.matchDuration;
            state.attackTeam = -1;
            state.attackRemainTime = 20f;

			// Because of the nested if, only a SINGLE_2ON2 match in scene 101 gets the 120-second
			// clock.
			if(mode == GameMode.SINGLE_2ON2)
			if(CommonData.scenceID == 101)
				state.matchRemainTime = 120;

			// Channel 10100 carries the Chat, BallClearReq and debug option packets that are read
			// further down.
			Messenger.Subscribe(10100);
			ball = new BallServer(this);
            ball.Start();
            SyncGameState(state,ref lastSyncTime);

            while (characterInfos == null || !resourceLoadComplete)        // Check if players Info and resource loading is complete.
                yield return null;

            // A replay ends the flow here, and SyncGameState sends nothing in replay.
            if (FBLobby2Game.Instance.replay)
                yield break;

			// The same condition makes Update skip the clocks and possession checks, so play does
			// not start until it clears.
			while(GameModeHelper.isNotMainMode)
				yield return null;

            if (mode != GameMode.TUTORIAL)
            {
                TranslateToGameState(GameBehaviour.ID.Opening, state, lastSyncTime);
                yield return new WaitForSeconds(GameManager.Instance.cinematic.openingDuration);
            }
            else
            {
                yield return TranslateToJumpBallAndPlaying(state, ball, lastSyncTime);
            }

            // The outer loop only repeats when the post-buzzer check below starts an overtime,
            // which sets matchRemainTime back to 60.
            while (state.matchRemainTime > 0f)
            {
                bool isBuzzerBitter = false;
				// Short-circuiting means TranslateToExtraTimeAttack is evaluated only once the
				// clock is at zero. On a tie it starts overtime and returns true, which keeps the
				// loop alive. The overtime phase turns into Playing within the next passes, so a
				// tie at the end of an overtime starts another one.
				while ((state.matchRemainTime > 0f) || TranslateToExtraTimeAttack(state, lastSyncTime, isBuzzerBitter, prevGameMode))
                {
                    ChattingMessenger();
                    isBuzzerBitter = IsBuzzerBitter(state, ball.state);
                    yield return HandleTranslationsToPlaying(state, ball, lastSyncTime);
                }
                // A buzzer beater suppresses the tie check, and these 3 seconds let Update score
                // the shot before the tie is checked again.
                if (isBuzzerBitter)
                {
                    yield return new WaitForSeconds(3f);
                }
                // If the scores are still tied after the buzzer beater, this starts overtime and
                // the outer loop continues; otherwise the loop ends with matchRemainTime at zero.
                TranslateToExtraTimeAttack(state, lastSyncTime, false, prevGameMode);
            }

            // Tutorials end without a MatchResult phase.
            if (prevGameMode == GameMode.TUTORIAL)
                yield break;

            TranslateToGameState(GameBehaviour.ID.MatchResult, state, lastSyncTime);
        }

        /// <summary>
        /// Handles at most one Chat packet per call. Fever emotions toggle the alarm for charId,
        /// and any other emotion goes to the chat view.
        /// </summary>
        void ChattingMessenger()
        {
            Chat chatPack = Messenger.Receive<Chat>(10100);

            if (chatPack != null)
            {
                if (chatPack.emotion == Chat.Emotion.FEVER_ENABLE || chatPack.emotion == Chat.Emotion.FEVER_DISABLE)
                {
                    bool isActive = chatPack.emotion == Chat.Emotion.FEVER_ENABLE ? true : false;

                    CharacterManager.Instance.SetFeverAlarmActive(isActive, chatPack.charId);
                }
                else
                    GameManager.Instance.ui.plays.chatView.AddItem(chatPack);
            }
        }

        /// <summary>
        /// For the jump ball, the ball goes to the base position under MANUAL control, no team is
        /// in possession (-1) and the turn counter is bumped. After 3 seconds the ball is tossed
        /// and play begins.
        /// </summary>
        static IEnumerator TranslateToJumpBallAndPlaying(GameState current, BallServer ball, float lastSyncTime)
        {
            ball.Reset(GameManager.Instance.BaseBallPositon, current.time, BallBehaviour.ID.MANUAL);
            current.behaviour = GameBehaviour.ID.Jumpball;
            current.attackTeam = -1;
            current.turn++;
            SyncGameState(current, ref lastSyncTime);
            yield return new WaitForSeconds(3f);
            GameManager.Instance.npcController.mcu.PlaySound("Jumpball", MCU.Voice.Type.Null);
            ball.Jumpball(current.time);
            TranslateToGameState(GameBehaviour.ID.Playing, current, lastSyncTime);
        }

        /// <summary>
        /// Runs after a goal or a shot-clock violation: a 3-second pause, then the attack passes to
        /// the other team (0 becomes 1, and 1 or -1 becomes 0), the attack clock goes back to 20,
        /// AttackReady lasts 3 seconds, then Playing starts.
        /// </summary>
        static IEnumerator TranslateToAttackReadyAndPlaying(GameState current, BallServer ball, float lastSyncTime)
        {
            yield return new WaitForSeconds(3f);
            current.turn++;
            current.attackTeam = current.attackTeam == 0 ? 1 : 0;
            current.attackRemainTime = 20f;
            TranslateToGameState(GameBehaviour.ID.AttackReady, current, lastSyncTime);
            // goalIn is cleared so that the shot-clock check in Update and IsBuzzerBitter no
            // longer see the previous goal.
            ball.state.goalIn = false;
            yield return new WaitForSeconds(3f);
            TranslateToGameState(GameBehaviour.ID.Playing, current, lastSyncTime);
        }

        /// <summary>
        /// Advances the coroutine from the current phase; phases that are not listed, such as
        /// Playing, fall through. The final yield makes each pass of the match loop take at least
        /// one frame.
        /// </summary>
        static IEnumerator HandleTranslationsToPlaying(GameState current, BallServer ball, float lastSyncTime)
        {
            switch (current.behaviour)
            {
                // BallClear holds until a BallClearReq arrives; without one the phase stays
                // BallClear.
                case GameBehaviour.ID.BallClear:
					BallClearReq ballclearPacket = Messenger.Receive<BallClearReq>(10100);
					if (ballclearPacket != null) {
						TranslateToGameState(GameBehaviour.ID.Playing, current, lastSyncTime);																			// 게임 플레이 상태로 변경．
					}
					
                    break;
                case GameBehaviour.ID.GoalIn:
                case GameBehaviour.ID.ShotclockViolation:
                    yield return TranslateToAttackReadyAndPlaying(current, ball, lastSyncTime);
                    break;
                case GameBehaviour.ID.Opening:
                    yield return TranslateToJumpBallAndPlaying(current, ball, lastSyncTime);
                    break;
                case GameBehaviour.ID.ExtraTimeAttack:
                    yield return new WaitForSeconds(3f);
                    yield return TranslateToJumpBallAndPlaying(current, ball, lastSyncTime);
                    break;
            }
            yield return null;
        }

        /// <summary>
        /// Returns true only when it has just started overtime. That requires a non-tutorial match,
        /// no buzzer beater, tied scores and a phase that is not already ExtraTimeAttack. Overtime
        /// sets both GameTime.matchDuration and the match clock to 60 seconds.
        /// </summary>
        private bool TranslateToExtraTimeAttack(GameState current, float lastSyncTime, bool isBuzzerBitter, GameMode prevGameMode)
        {
            if (prevGameMode == GameMode.TUTORIAL)
                return false;

            if (isBuzzerBitter)
                return false;

            if (current.scores[0] != current.scores[1])
                return false;

            if (current.behaviour == GameBehaviour.ID.ExtraTimeAttack)
                return false;

            current.matchRemainTime = GameTime.matchDuration = 60f;
            current.attackRemainTime = 20f;
            TranslateToGameState(GameBehaviour.ID.ExtraTimeAttack, current, lastSyncTime);

            return true;
        }

        /// <summary>
        /// True when a goal lands in the last 5 seconds of regulation from a shot launched before
        /// the current time. For example, with 3 seconds left, a SHOOT ball state with goalIn set
        /// qualifies; at 6 seconds left, or during the ExtraTimeAttack phase, it does not.
        /// </summary>
        private static bool IsBuzzerBitter(GameState current, BallState ballState)
        {
            {
                if (current.matchRemainTime - 5.0f > 0f)  //게임시간 - 5초
                    return false;

                if (current.behaviour == GameBehaviour.ID.ExtraTimeAttack)        //연장전
                    return false;

                if (ballState.behaviour != BallBehaviour.ID.SHOOT)
                    return false;

                if (ballState.time >= current.time)
                    return false;

                if (ballState.goalIn == false)
                    return false;
            }
            return true;
        }

        public void OnLogout(uint peerID, uint reason) {
        }

        /// <summary>
        /// Returns the team in possession, taken from the ball holder once the ball state is in
        /// effect (its time is not after host time). This applies when the ball is OWNED, or in a
        /// shot whose animation contains neither the jump-ball toss nor a chip-out. Otherwise the
        /// recorded attackTeam stays.
        /// </summary>
        int GetCurrentAttackTeam()
        {
            if (ball.state.time <= state.time)
            {
                if (ball.state.behaviour == BallBehaviour.ID.OWNED
                    || (ball.state.behaviour == BallBehaviour.ID.SHOOT && !ball.state.animation.Contains(jumpball) && !ball.state.animation.Contains("chipout")))
                {
                    return GetTeam(ball.state.charID);
                }
            }

            return state.attackTeam;
        }

        /// <summary>
        /// Returns 0 before characters are known, and falls back to the Character registry when the
        /// id is not among the loaded infos.
        /// </summary>
        private int GetTeam(uint charID)
        {
            if (characterInfos == null)                                                                 // 캐릭터 로딩 전에는 무조건 0번 팀．하지만 코드 구조상 나타날 수 없는 문구．
                return 0;

            CharacterInfo charinfo = null;                                                              // 공을 들고 있는 캐릭터 정보．
            for (int i = 0; i < characterInfos.charInfos.Count; i++)
            {
                CharacterInfo charInfo = characterInfos.charInfos[i];
                if (charInfo.charID == charID)
                {
                    charinfo = charInfo;
                    break;
                }
            }

            if (charinfo == null)
                return Character.GetByID(ball.state.charID).team;

            return (int)charinfo.team;
        }
        const string jumpball = "jumpball";

        Character character;
        bool isOverTime;
        /// <summary>
        /// Called each frame with the host clock. The difference from the previous call drives both
        /// clocks, so time must not go backwards.
        /// </summary>
        public void Update(float time)
        {

            float dtime = time - state.time;                                                            // deltaTime 계산．
            state.time = time;                                                                          // state의 time을 업데이트．현재 시간 계산．

            ball.Update(state.time);                                                                    // BallServer 클래스에서 update．

            if (GameManager.Instance.isDuringGame)
            {
                if (state.behaviour == GameBehaviour.ID.Playing)
                {
                    TranslateToGoalIn();                                                                // 골을 넣었을 때 상태．
                }

				// Outside main mode only ball movement and goal detection run; the clocks,
				// possession and shot clock are frozen.
				if(GameModeHelper.isNotMainMode)
					return;

                ProcessGameTimes(dtime);                                                                // 경과 시간 업데이트．
                TranslateToBallClearOrPlaying(GetCurrentAttackTeam());//볼 들고 있는 캐릭의 팀 가져오기．

                // This check repeats every frame while the attack clock sits at zero. It stops
                // once a possession change or the attack-ready sequence sets the clock back to 20.
                if (state.attackRemainTime <= 0f)
                {
                    //공이 슛상태(내려가는 경우)는 패스．
                    bool passShotClock = false;
                    if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
                    {
                        // A shot still in the air, between its launch time and loseballTime, holds
                        // off the violation.
                        if (ball.state.time <= state.time && state.time <= ball.state.loseballTime)
                        {
                            passShotClock = true;
                        }
                    }

                    if (!passShotClock)
                    {
                        if (ball.state.goalIn == false || ball.state.behaviour == BallBehaviour.ID.PHYSICS)     //만약 골인했으면서 공 상태가 PHYSICS가 아닌경우는 슛클럭위반이 안된다．
                        {
                           TranslateToGameState(GameBehaviour.ID.ShotclockViolation, state, lastSyncTime);
                        }
                    }
                }

                // Keeps clients refreshed at least about once per second of host time, even
                // without phase changes.
                if (state.time - lastSyncTime > 1f)
                {
                    SyncGameState();
                }
            }
        }

        /// <summary>
        /// Counts both clocks down by the frame delta, clamped at zero.
        /// </summary>
        private void ProcessGameTimes(float deltaTime)
        {
            // attack
            state.attackRemainTime -= deltaTime;
            if (state.attackRemainTime < 0f)
                state.attackRemainTime = 0f;

            // match
            state.matchRemainTime -= deltaTime;
            if (state.matchRemainTime < 0f)
                state.matchRemainTime = 0f;
        }

        /// <summary>
        /// Applies debug overrides of the match or attack clock, clamped at zero; the AI switching
        /// option is ignored.
        /// </summary>
        private void ProcessDebugPackets()
        {
            Debug_GameOptionPacket packet = Messenger.Receive<Debug_GameOptionPacket>(10100);
            if (packet != null)
            {
                switch (packet.type)
                {
                    case Debug_GameOptionPacket.optionType.AI_SwichingTime:
                        break;
                    case Debug_GameOptionPacket.optionType.GameRemainTime:
                        state.matchRemainTime = Mathf.Max(0f, packet.value1);
                        break;
                    case Debug_GameOptionPacket.optionType.GameAttackTime:
                        state.attackRemainTime = Mathf.Max(0f, packet.value1);
                        break;
                }
            }
        }

		/// <summary>
		/// Reacts when possession differs from attackTeam. Gaining or losing possession from the
		/// no-team value -1, as after a jump ball, gives AttackReady; a switch between teams 0 and
		/// 1 gives BallClear with goalIn cleared. Either way the attack clock restarts at 20 and
		/// the state is sent.
		/// </summary>
		private void TranslateToBallClearOrPlaying(int currentAttackTeam)
		{
			if (state.attackTeam != currentAttackTeam) {
				state.behaviour = state.attackTeam == -1 || currentAttackTeam == -1 ? GameBehaviour.ID.AttackReady : GameBehaviour.ID.BallClear;
				if(state.behaviour == GameBehaviour.ID.BallClear){
					ball.state.goalIn = false;
				}
				state.attackTeam = currentAttackTeam;
				state.attackRemainTime = 20f;
				SyncGameState ();
			}
		}

# region 3점슛인 경우 이쪽 영형 패킷 왔을 때
        /// <summary>
        /// Set after a missed shot has reset the attack clock, so the reset happens once per shot;
        /// it is cleared when the ball leaves SHOOT.
        /// </summary>
        bool isResetAttackTimeByRimhit = false;

        /// <summary>
        /// Runs only in Playing, so once a goal switches the phase to GoalIn the same shot cannot
        /// score again.
        /// </summary>
        private void TranslateToGoalIn()
        {
            if (ball.state.behaviour != BallBehaviour.ID.SHOOT)
            {
                if (isResetAttackTimeByRimhit)
                    isResetAttackTimeByRimhit = false;
                return;
            }
               
            // The shot is decided once host time reaches loseballTime.
            if (ball.state.loseballTime <= state.time)
            {
                if (ball.state.goalIn)
                {
                    state.behaviour = GameBehaviour.ID.GoalIn;

                    // Attack team 0 scores at index 0, and any other value, including -1, credits
                    // index 1. A three-pointer adds 3, anything else adds 2.
                    if (state.attackTeam == 0)
                    {
                        state.scores[0] += ball.state.threePoint ? 3 : 2;
                    }
                    else
                    {
                        state.scores[1] += ball.state.threePoint ? 3 : 2;
                    }

                    SyncGameState();
                }
                else
                {
                    // A missed shot restarts the attack clock at 20, unless it is already exactly
                    // 20.
                    if (state.attackRemainTime != 20f)
					{
						if(isResetAttackTimeByRimhit == false) {
							isResetAttackTimeByRimhit = true;
							state.attackRemainTime = 20f;
							SyncGameState();
						}
                    }  
                }
            }
        }
#endregion

        /// <summary>
        /// Sets the phase and sends the state. lastSyncTime arrives by value, so the ref update
        /// stays local; the Host field is refreshed only by the instance SyncGameState or by
        /// Start's direct call.
        /// </summary>
        static void TranslateToGameState(GameBehaviour.ID targetStateID, GameState currentState, float lastSyncTime)
        {
            currentState.behaviour = targetStateID;
            SyncGameState(currentState, ref lastSyncTime);
        }

        void SyncGameState()
        {
            SyncGameState(state, ref lastSyncTime);
        }

        /// <summary>
        /// In replay nothing is sent and lastSyncTime is left unchanged.
        /// </summary>
        static void SyncGameState(GameState state, ref float lastSyncTime)
        {
            if (FBLobby2Game.Instance.replay)
                return;

            Messenger.Send<GameState>(10000, state);
            lastSyncTime = state.time;
        }

        /// <summary>
        /// Waits in host time, meaning state.time as advanced by Update, rather than Unity time.
        /// </summary>
        IEnumerator WaitForSeconds(float duration)
        {
            float startTime = state.time;

            while (state.time - startTime < duration)
                yield return null;
        }

        /// <summary>
        /// Zeroes every score. The attack goes to the observed team in observer mode, otherwise to
        /// the local user's team.
        /// </summary>
        public void ResetScore()
        {
            GameManager.Instance.analyzer.ResetScore();
            for (int i = 0; i < state.scores.Count; i++)
            {
                state.scores[i] = 0;
            }

            if (GameManager.Instance.m_bMyObserverMode)
            {
                state.attackTeam = CharacterManager.Instance.m_nMainObserverTeam;
            }
            else
            {
                state.attackTeam = Character.user.team;
            }
        }

		public void ResetBallPosition(Vec3 position, float time, Vec3 velocity)
        {
			ball.Reset(position, time, velocity);
        }

        /// <summary>
        /// These overloads put the ball in PHYSICS, at the base position or at the given one; the
        /// Vector3-only overload stamps it with the current host time.
        /// </summary>
        public void ResetBallPosition(float time)
        {
			ball.Reset(GameManager.Instance.BaseBallPositon, time, BallBehaviour.ID.PHYSICS);
        }

        public void ResetBallPosition(Vector3 pos)
        {
			ball.Reset(pos, state.time, BallBehaviour.ID.PHYSICS);
        }

        public void ResetBallPosition(Vector3 pos, float time)
        {
			ball.Reset(pos, time, BallBehaviour.ID.PHYSICS);
        }

        /// <summary>
        /// Forces a phase and hands the attack to the other team (0 becomes 1, anything else
        /// becomes 0). It also clears goalIn and aligns GameTime.local with host time before
        /// sending.
        /// </summary>
        public void ChangeGameState(GameBehaviour.ID id)
        {
            state.behaviour = id;
            state.attackTeam = state.attackTeam == 0 ? 1 : 0;
            ball.state.goalIn = false;
            
            GameTime.local = state.time;
            SyncGameState();
        }

        /// <summary>
        /// Only aligns GameTime.local with host time and resends the state.
        /// </summary>
        public void ChangeGameState()
        {
            GameTime.local = state.time;
            SyncGameState();
        }
        /// <summary>
        /// Set by OnResoureLoaded; Start waits for it together with characterInfos.
        /// </summary>
        bool resourceLoadComplete;

        //mode - 싱글모드 동시대전모드 튜토리얼
        GameMode mode;

        bool isLocalGame;

        //You can move it to deal with packet .
        CharacterInfos characterInfos;

    }
}
