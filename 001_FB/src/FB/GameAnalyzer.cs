/*
 * Collects per-character match statistics, reacts to goals and ball changes with leading-player
 * banners, highlight moments and score-change notifications, and classifies each basket for the
 * score display. Initialize must run first: it builds the leading-player records and reflection
 * types, the three-turn score history (also zeroing the game state's scores), and a result record
 * per character keyed by charID. OnGameStateChanged and OnBallStateChanged add to those records in
 * single play, while UpdatePlayerResult overwrites them from server scoreboard packets.
 * AnalyzeScore shifts the score history on each basket. CalcTotalScore turns the records into
 * weighted totals for ranking and highlight selection, and FeedResultsToFBLobby copies them out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
using System;


namespace FB
{
    public class GameAnalyzer
    {
        /// <summary>
        /// EvaluatePoint lowercases these names and looks them up by reflection, so each must match
        /// a uint field on PlayerResult and the prefix of two int fields on LeadingPlayerTable.Row.
        /// For example, Rebound needs "rebound", "reboundAchieve" and "reboundCount".
        /// </summary>
        public enum PointType
        {
            Score,
            Rebound,
            Steal,
            Block,
            Assist,
        }

        /// <summary>
        /// Holds one record per PointType: the last character announced as leader, their value at
        /// that moment, and how many announcements have been made. That count raises the threshold
        /// for the next announcement.
        /// </summary>
        public class LeadPlayerData
        {
            public uint points;
            public uint count;
            public Character character;
            PointType type;
            public PointType pointType
            {
                get { return type; }
            }

            public LeadPlayerData(PointType _type)
            {
                type = _type;
            }
        }

        public enum InGameFlurryEvent
        {
            ShootEvent,
        }

        public enum InGameFlurryParam
        {
            GoalIn,
            GoalFaild,
            TwoPoint,
            ThreePoint,
        }

        /// <summary>
        /// Taken from the game UI in Initialize. It receives every LeadPlayerData (or null) that
        /// EvaluatePoint returns.
        /// </summary>
        UILeadingPlayer uiLeadingPlayer;

        /// <summary>
        /// Result records keyed by charID. The field stays null until SetDefaultPlayerResults runs.
        /// GetCharacterResult, FeedResultsToFBLobby and the highlight methods check for null, but
        /// EvaluatePoint, CalcTotalScore and CheckAssist index it directly.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<uint, FBLobby2Game.PlayerResult> m_mapPlayerResult;

        /// <summary>
        /// Filled by SetDefaultLeadPlayer with exactly one entry per PointType, so EvaluatePoint
        /// can index it without a key check.
        /// </summary>
        Dictionary<PointType, LeadPlayerData> leadPlayerDatas;

        /// <summary>
        /// Turn number of the last goal processed. OnGameStateChanged rejects a GoalIn for the same
        /// turn, so one basket is not counted twice.
        /// </summary>
        uint recordedTurn;
        const float WIN_POINT = 100;

        /// <summary>
        /// Weighted totals per charID, rebuilt from scratch by CalcTotalScore. The ranking and
        /// highlight-selection methods read it.
        /// </summary>
        public Dictionary<uint, float> totalScores = new Dictionary<uint, float>();
        /// <summary>
        /// GetHighlightPlayer returns this outside single play, as long as result records exist.
        /// </summary>
        public uint mvpCharID;

        /// <summary>
        /// These suffixes are appended to a lowercased PointType name to form
        /// LeadingPlayerTable.Row field names, such as "blockAchieve" and "blockCount".
        /// </summary>
        private const string ARCHIEVE = "Achieve";
        private const string COUNT = "Count";

        /// <summary>
        /// Both types are cached in SetDefaultLeadPlayer and used for the reflection lookups in
        /// EvaluatePoint.
        /// </summary>
        Type resultType;
        Type tableType;

        /// <summary>
        /// Initial capacity of the score histories, one slot for each Turn value.
        /// </summary>
        private const int MAX_RECORD_NUMBER = 3;
        /// <summary>
        /// Rolling three-slot score history. The "my" team is the observer's main team in observer
        /// mode and the user's team otherwise. AnalyzeScore shifts the history on each basket.
        /// </summary>
        Dictionary<Turn, int> myTeamScores;
        Dictionary<Turn, int> otherTeamScores;

        /// <summary>
        /// Reset to true by every Initialize call.
        /// </summary>
        public bool isfirstDunk = true;

        /// <summary>
        /// Result of AnalyzeScore. The cases are tested in a fixed priority order there, so a
        /// basket gets only the first matching state.
        /// </summary>
        public enum ScoreState
        {
            None,
            FirstScore,         // 최초 득점
            Tie,                // 동점
            ThreePoint,         // 3점차
            Reversal,           // 역전
            BuzzerBeater,       // 버저비터
            Chasing,            // 추격
            Leading,            // 리드
        }

        /// <summary>
        /// Slot keys for the score history, from newest to oldest. ResetScore loops over the
        /// integer values 0 to the maximum, so these must stay contiguous from zero.
        /// </summary>
        public enum Turn
        {
            Current,
            Last,
            LastBefore,
        }

        /// <summary>
        /// Receives every ball state that OnBallStateChanged handles, that is, whenever a result
        /// record was found.
        /// </summary>
        private Stack<BallState> ballStateStack = new Stack<BallState>();


        /// <summary>
        /// 1 base
        /// </summary>
        /// <param name="charID"></param>
        /// <returns></returns>
        public int GetUserScoreRank(uint charID)
        {
            var list = totalScores.ToList();

            if (list.Count == 0)
            {
                CalcTotalScore();
                list = totalScores.ToList();
            }

            int rank = 1;
            // The comparison is swapped (x2 against x1) to sort from highest to lowest.
            list.Sort((x1, x2) => x2.Value.CompareTo(x1.Value));

            foreach (var item in list)
            {
                if (item.Key == charID)
                    break;

                rank++;
            }

            return rank;
        }

        /// <summary>
        /// A tie counts as a win because the test is &gt;=. Unlike the two properties below, this
        /// one has no null check, so SetDefaultScore must have run first.
        /// </summary>
        public bool isWin
        {
            get
            {
                return myTeamScores[Turn.Current] >= otherTeamScores[Turn.Current];
            }
        }

        /// <summary>
        /// Returns 0 before SetDefaultScore has created the history.
        /// </summary>
        public int currentOtherTeamScore
        {
            get
            {
                if (otherTeamScores != null)
                {
                    return otherTeamScores[Turn.Current];
                }
                else
                {
                    return 0;
                }
            }
        }

        public int currentOurTeamScore
        {
            get
            {
                if (myTeamScores != null)
                {
                    return myTeamScores[Turn.Current];
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The thresholds always come from the table's first row.
        /// </summary>
        LeadingPlayerTable.Row leadingPlayerTable
        {
            get { return LeadingPlayerTable.GetAt(0); }
        }

        /// <summary>
        /// Returns latest player handled ball.
        /// </summary>
        FBLobby2Game.PlayerResult latestBallHandledPlayerResult
        {
            get
            {
                // Looks up the record for the charID in the ball's current state. Callers treat
                // null as "do not record anything".
                return m_mapPlayerResult.ContainsKey(Singleton<Ball>.Instance.state.charID) ? m_mapPlayerResult[Singleton<Ball>.Instance.state.charID] : null;
            }
        }

        /// <summary>
        /// Returns the team index with the higher current score, seen from the observed team in
        /// observer mode or the user's team otherwise. Because the test is strictly greater, a tie
        /// returns the opponent team: at 40–40 the opponent team is reported as leading.
        /// </summary>
        public int LeadTeam()
        {
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                int curLeadScore = Singleton<GameManager>.Instance.state.scores[Singleton<CharacterManager>.Instance.m_nMainObserverTeam];
                int otherLeadScore = Singleton<GameManager>.Instance.state.scores[Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam];
                int leadingTeam = curLeadScore > otherLeadScore ? Singleton<CharacterManager>.Instance.m_nMainObserverTeam : Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam;
                return leadingTeam;
            }
            else
            {
                int curLeadScore = Singleton<GameManager>.Instance.state.scores[Character.user.team];
                int otherLeadScore = Singleton<GameManager>.Instance.state.scores[Character.user.opponentTeam];
                int leadingTeam = curLeadScore > otherLeadScore ? Character.user.team : Character.user.opponentTeam;
                return leadingTeam;
            }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first step that returns false, so the later steps are
        /// skipped. SetDefaultLeadPlayer always returns true, and SetDefaultScore returns true here
        /// as well. In practice only a null character list or a failing uiLeadingPlayer.Initialize
        /// makes the result false. The loading text is updated either way.
        /// </summary>
        public bool Initialize(List<Character> characters)
        {
            // This must be assigned before the chain below, because the chain's last step calls
            // Initialize on it.
            uiLeadingPlayer = Singleton<GameManager>.Instance.ui.plays.leadingPlayer;

            bool complete = SetDefaultLeadPlayer() && SetDefaultScore() && SetDefaultPlayerResults(characters) && uiLeadingPlayer.Initialize(characters);

            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Game Analyzer Setting Complete");

            isfirstDunk = true;

            return complete;
        }

        /// <summary>
        /// GameState가 변경될 때마다 호출됩니다.
        /// </summary>
        /// <param name="state">변경된 Gamestate</param>
        public void OnGameStateChanged(GameState state)
        {
            // Only handle goal in state.
            if (state.behaviour != GameBehaviour.ID.GoalIn)
            {
                return;
            }

            // At goal time the ball state's charID is the scorer, so this is the scorer's record.
            FBLobby2Game.PlayerResult result = latestBallHandledPlayerResult;

            // A repeated GoalIn for an already recorded turn, or a scorer without a record, is
            // logged and ignored.
            if (result == null || recordedTurn == state.turn)
            {
                var text = string.Format("<GameAnalyzer> : can't call OnGameStateChanged. result == null?{0} recordedTurn == state.turn?{1}",
                    result == null, recordedTurn == state.turn);
                Debuger.Log(text);

                return;
            }

            BallState last = Singleton<Ball>.Instance.state;
            Character scorer = Character.GetByID(last.charID);
            // Stored before any awarding, so a second notification for this turn is rejected by
            // the check above.
            recordedTurn = state.turn;

            // 골득실에 따른 성적 관련 플로팅 텍스트가 표시되어야 한다.
            if (last.threePoint)
            {
                // Only single play counts points here: a three adds 1 to threepoints and 3 to
                // score, and a two adds 1 to points and 2 to score. In other modes these values
                // arrive through UpdatePlayerResult.
                if (GameModeHelper.singlePlay)
                {
                    ++result.threepoints;
                    result.score += 3;
                }

                // The score-change notification fires only when the scorer is the observed main
                // character (observer mode) or the user.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character leadCharacter = Character.GetByID(Singleton<CharacterManager>.Instance.m_uMainObserverID);
                    if (leadCharacter != null && scorer == leadCharacter)
                    {
                        Singleton<GameManager>.Instance.OnScoreChanged();
                    }
                }
                else if (scorer == Character.user) // 내가 넣었으면.
                {
                    Singleton<GameManager>.Instance.OnScoreChanged();
                }
                // Only the three-point branch turns off all six of the scorer's input flags before
                // the ceremony.
                scorer.input.SetControlEnable(false, false, false, false, false, false);
                if (scorer.currentBehaviour != null)
                {
                    scorer.currentBehaviour.Ceremony();
                }
            }
            else
            {
                if (GameModeHelper.singlePlay)
                {
                    ++result.points;
                    result.score += 2;
                }

                if (scorer.currentBehaviour != null)
                {
                    scorer.currentBehaviour.Ceremony();
                }

                // 내가 넣었으면.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character leadCharacter = Character.GetByID(Singleton<CharacterManager>.Instance.m_uMainObserverID);
                    if (leadCharacter != null && scorer == leadCharacter)
                    {
                        Singleton<GameManager>.Instance.OnScoreChanged();
                    }
                }
                else if (scorer == Character.user) // 내가 넣었으면.
                {
                    Singleton<GameManager>.Instance.OnScoreChanged();
                }
            }

            // 리딩플레이어를 표시한다.
            uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Score));

            // The shoot helper appears only for a shot that was not marked.
            if (!last.marked)
            {
                Singleton<GameManager>.Instance.ui.plays.playHelper.Show(last.charID, UIPlayHelper.Category.Shoot, 200);
            }
            result.highlightTurn = state.turn;

            // 어시스트 처리
            CheckAssist(scorer);

            if (GameModeHelper.isStoryMode)
            {
                Singleton<GameManager>.Instance.ui.plays.storyQuest.UpdateDisplayAll();
            }
        }

        /// <summary>
        /// 볼의 상태가 변경될 때마다 호출됩니다.
        /// </summary>
        /// <param name="ballState">변경된 BallState</param>
        public void OnBallStateChanged(BallState ballState)
        {
            // The record comes from the ball singleton's current charID, while characterGotBall
            // below comes from the ballState argument.
            FBLobby2Game.PlayerResult result = latestBallHandledPlayerResult;

            if (result == null)
            {
                // 게임이 끝나면 키가 해제되기 때문에 이런 경우가 발생하지만, 로그는 의미가 없음.
                return;
            }

            Character characterGotBall = Character.GetByID(ballState.charID);
            switch (ballState.behaviour)
            {
                // PHYSICS means the ball is loose. The acting character's behaviour tells whether
                // it was knocked free by a block, or by a steal or intercept.
                case BallBehaviour.ID.PHYSICS:

                    if (ballState.charBehaviour.IsAction(CharacterState.ActionType.Block))
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.block;
                        }

                        uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Block));
                        // prevState holds the character who was blocked. A blocked non-user shows
                        // the Block helper for the blocker, while a blocked user shows the Shoot
                        // category with 302 instead.
                        if (Singleton<Ball>.Instance.prevState.charID != Character.userCharID)
                        {
                            Singleton<GameManager>.Instance.ui.plays.playHelper.Show(ballState.charID, UIPlayHelper.Category.Block, 200);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.ui.plays.playHelper.Show(ballState.charID, UIPlayHelper.Category.Shoot, 302);
                        }

                        if (characterGotBall == Character.user)
                        {
                            Singleton<GameManager>.Instance.OnScoreChanged();
                        }

                        if (characterGotBall)
                        {
                            int myScore = Singleton<GameManager>.Instance.state.scores[characterGotBall.team];
                            int enemyScore = Singleton<GameManager>.Instance.state.scores[characterGotBall.opponentTeam];
                            // preScoreb is true when the blocker's team was level or ahead and the
                            // blocked shot would have tied or passed them. Example: 50–49 with a
                            // two gives afterScore 51; 50 >= 49 and 50 <= 51, so it is true. At
                            // 55–50 with a three, afterScore is 53 and 55 > 53, so it is false.
                            int afterScore = enemyScore + (ballState.threePoint ? 3 : 2);
                            bool preScoreb = myScore >= enemyScore && !(myScore > afterScore);
                            // With no time left the moment becomes a buzzer-beater reversal block,
                            // with 30 or less left a reversal block, and otherwise a plain block.
                            if (Singleton<GameManager>.Instance.state.matchRemainTime <= 0 && preScoreb)
                            {
                                Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.BuzzerBeaterWithReversal_Block, characterGotBall.state, ballState, 0);
                            }
                            else if (Singleton<GameManager>.Instance.state.matchRemainTime <= 30 && preScoreb)
                            {
                                Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.ReversalBlock, characterGotBall.state, ballState, 0);
                            }
                            else
                            {
                                Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.Block, characterGotBall.state, ballState, 0);
                            }
                        }
                    }
                    else if (ballState.charBehaviour.IsAction(CharacterState.ActionType.Steal) || ballState.charBehaviour.IsAction(CharacterState.ActionType.Intercept))
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.steal;
                        }

                        if (characterGotBall == Character.user)
                        {
                            Singleton<GameManager>.Instance.OnScoreChanged();
                        }

                        uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Steal));
                        Singleton<GameManager>.Instance.ui.plays.playHelper.Show(ballState.charID, UIPlayHelper.Category.Steal, 200);

                        Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.Steal, characterGotBall.state, ballState, 0);
                    }
                    break;
                case BallBehaviour.ID.OWNED:
                    // Pickups and diving catches or smashes count as loose balls. This if stands
                    // apart from the rebound/steal chain below, so one state can also be counted
                    // by that chain.
                    if (ballState.charBehaviour == CharacterBehaviour.ID.Pickup ||
                        ballState.charBehaviour == CharacterBehaviour.ID.Divingcatch ||
                        ballState.charBehaviour == CharacterBehaviour.ID.DivingSmash)
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.loose;
                        }

                        // Besides the user, a character flagged IsSelfDeepLearningAI also gets the
                        // loose-ball fever bonus and the score-change call.
                        if (characterGotBall == Character.user || characterGotBall.IsSelfDeepLearningAI)
                        {
                            // 유저가 루즈볼 잡았을 때 보너스
                            characterGotBall.skill.fever.Recover(Fever.Action.LooseBall);

                            Singleton<GameManager>.Instance.OnScoreChanged();
                        }

                        Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.LooseballCatch, characterGotBall.state, ballState, 0);
                    }

                    // Tap dunks, including the fever variant, also count as rebounds while the
                    // ball is owned.
                    if (ballState.charBehaviour.IsAction(CharacterState.ActionType.Rebound) || ballState.charBehaviour == CharacterBehaviour.ID.TabDunk || ballState.charBehaviour == CharacterBehaviour.ID.FeverTabDunk)
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.rebound;
                        }

                        if (characterGotBall == Character.user)
                        {
                            Singleton<GameManager>.Instance.OnScoreChanged();
                        }

                        uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Rebound));
                        // The rebound helper appears only for the "rebound_distance" animation.
                        if (characterGotBall.state.charanim == "rebound_distance")
                        {
                            Singleton<GameManager>.Instance.ui.plays.playHelper.Show(ballState.charID, UIPlayHelper.Category.Rebound, 200);
                        }

                        // No rebound highlight is recorded when the previous ball state was a jump
                        // ball.
                        bool nextpossession = Singleton<Ball>.Instance.prevState.IsJumpball();
                        if (!nextpossession)
                        {
                            Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.Rebound, characterGotBall.state, ballState, 0);
                        }
                    }
                    else if (!ballState.charBehaviour.IsAction(CharacterState.ActionType.Block) &&
                        (ballState.charBehaviour.IsAction(CharacterState.ActionType.Steal) || ballState.charBehaviour.IsAction(CharacterState.ActionType.Intercept)))
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.steal;
                        }

                        if (characterGotBall == Character.user)
                        {
                            Singleton<GameManager>.Instance.OnScoreChanged();
                        }

                        uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Steal));
                        Singleton<GameManager>.Instance.ui.plays.playHelper.Show(ballState.charID, UIPlayHelper.Category.Steal, 200);

                        Singleton<ReplayManager>.Instance.AddHighlightMomentData(ReplayManager.HighlightSectionType.Steal, characterGotBall.state, ballState, 0);
                    }
                    break;
                case BallBehaviour.ID.SHOOT:
                    switch (ballState.charBehaviour)
                    {
                        // A tap dunk or tip-in stops the leading-player display and drops that
                        // character's last Rebound highlight, which the OWNED case may have just
                        // added for the same play.
                        case CharacterBehaviour.ID.TabDunk:
                        case CharacterBehaviour.ID.TipIn:
                            if (characterGotBall == Character.user)
                            {
                                Singleton<GameManager>.Instance.OnScoreChanged();
                            }

                            uiLeadingPlayer.Stop();
                            Singleton<ReplayManager>.Instance.RemoveLastHighlightMomentData(ReplayManager.HighlightSectionType.Rebound, characterGotBall.charID);
                            break;
                    }
                    // Attempts are counted when the shot leaves, and makes are counted later in
                    // OnGameStateChanged. Together they give makes over attempts.
                    if (ballState.threePoint)
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.threepointstry;
                        }
                    }
                    else
                    {
                        if (GameModeHelper.singlePlay)
                        {
                            ++result.pointstry;
                        }
                    }
                    break;
                case BallBehaviour.ID.PASS:
                    if (GameModeHelper.singlePlay)
                    {
                        ++result.pass;
                    }
                    break;
            }

            // The push happens after the switch, so every handled state is pushed, whatever its
            // behaviour.
            ballStateStack.Push(ballState);

            if (GameModeHelper.isStoryMode)
            {
                Singleton<GameManager>.Instance.ui.plays.storyQuest.UpdateDisplayAll();
            }

            // This notification fires for every handled state, in addition to the conditional
            // calls above.
            Singleton<GameManager>.Instance.OnScoreChanged();
        }

        /// <summary>
        /// Returns the stored record itself, so a caller's changes are seen by the analyzer.
        /// Returns null before initialization or for an unknown character.
        /// </summary>
        public FBLobby2Game.PlayerResult GetCharacterResult(Character character)
        {
            FBLobby2Game.PlayerResult result = null;

            if (m_mapPlayerResult != null && m_mapPlayerResult.ContainsKey(character.charID))
            {
                result = m_mapPlayerResult[character.charID];
            }

            return result;
        }

        /// <summary>
        /// Returns 0 for an unknown charID or before CalcTotalScore has filled the totals.
        /// </summary>
        public float GetCharacterTotalScore(uint charID)
        {
            if (totalScores != null && totalScores.ContainsKey(charID))
            {
                return totalScores[charID];
            }

            return 0.0f;
        }

        /// <summary>
        /// In single play the passer comes from the ball's pass history. Otherwise it is the
        /// character in passReceiver, and nothing is credited when that is the current holder. No
        /// assist is credited across teams.
        /// </summary>
        private void CheckAssist(Character shooter)
        {
            Character passer = null;

            if (GameModeHelper.singlePlay)
            {
                passer = Singleton<Ball>.Instance.GetLastCharacterToPass();
            }
            else
            {
                Ball ball = Singleton<Ball>.Instance;

                if (ball != null)
                {
                    passer = Character.GetByID(ball.state.passReceiver);
                }

                if (passer == Character.GetByID(ball.state.charID))
                {
                    return;
                }
            }

            if (passer == null)
            {
                return;
            }

            if (shooter.team != passer.team)
            {
                return;
            }

            if (GameModeHelper.singlePlay)
            {
				// Only single play counts the assist locally. Other modes receive assist through
				// UpdatePlayerResult.
				m_mapPlayerResult[passer.charID].assist++;
            }

            // Only the user as passer gets the assist fever bonus and the score-change call. The
            // leading-player check below runs for any passer.
            if (passer == Character.user)
            {
                passer.skill.fever.Recover(Fever.Action.Assist);
                Singleton<GameManager>.Instance.OnScoreChanged();
            }

            uiLeadingPlayer.Show(EvaluatePoint(GameAnalyzer.PointType.Assist));

            DebugUI.Text("assist", m_mapPlayerResult[passer.charID].assist, false);
        }

        /// <summary>
        /// Replaces any existing dictionary with fresh zeroed records. A duplicate charID in the
        /// list makes Dictionary.Add throw. Returns false only for a null list.
        /// </summary>
        private bool SetDefaultPlayerResults(List<Character> characters)
        {
            if (characters == null)
            {
                return false;
            }

            m_mapPlayerResult = new Dictionary<uint, FBLobby2Game.PlayerResult>();

            // 플레이어 결과 항목 불완전함. 구조 개편 필요.
            foreach (var item in characters)
            {
                FBLobby2Game.PlayerResult result = new FBLobby2Game.PlayerResult();
                result.uid = item.uID;
                result.model = (uint)item.modelIndex;
                result.team = (uint)item.team;
                result.assist = 0;
                result.block = 0;
                result.intercept = 0;
                result.points = 0;
                result.pointstry = 0;
                result.rebound = 0;
                result.steal = 0;
                result.threepoints = 0;
                result.threepointstry = 0;
                result.score = 0;
                result.pass = 0;
                result.dunk = 0;

                m_mapPlayerResult.Add(item.charID, result);
            }
            return true;
        }

        /// <summary>
        /// Overwrites eight counters with the server values. pointstry, threepointstry, pass, dunk
        /// and intercept are not in the packet, so they keep their local values. It then flags a
        /// scoreboard change: for the observed main character when that ID is above 0 in observer
        /// mode, and for the user otherwise.
        /// </summary>
        public void UpdatePlayerResult(ScoreboardPacket scoreboardPacket)
        {
            Character character = Character.GetByID(scoreboardPacket.charID);

            if (character != null)
            {
                FBLobby2Game.PlayerResult result = GetCharacterResult(character);

                if (result != null)
                {
                    result.assist = scoreboardPacket.assist;
                    result.block = scoreboardPacket.block;
                    result.loose = scoreboardPacket.loose;
                    result.points = scoreboardPacket.points;
                    result.rebound = scoreboardPacket.rebound;
                    result.score = scoreboardPacket.score;
                    result.steal = scoreboardPacket.steal;
                    result.threepoints = scoreboardPacket.threepoints;

                    Singleton<GameManager>.Instance.OnScoreChanged();

                    if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                    {
                        if (Singleton<CharacterManager>.Instance.m_uMainObserverID > 0)
                        {
                            Singleton<CharacterManager>.Instance.m_bMainObserverScoreboardChange = true;
                        }
                    }
                    else
                    {
                        Character.user.m_scoreboardChange = true;
                    }
                }
            }
        }

        public void UploadFlurryEvents()
        {
        }

        /// <summary>
        /// The target list is cleared before the null check, so a call without records leaves it
        /// empty and returns false. Each record is copied field by field into a new object, so
        /// later changes here do not reach the lobby's list.
        /// </summary>
        public bool FeedResultsToFBLobby(FBLobby2Game fbLobby2Game)
        {
            fbLobby2Game.playerResults.Clear();

            if (m_mapPlayerResult == null)
            {
                return false;
            }

            foreach (var item in m_mapPlayerResult)
            {
                FBLobby2Game.PlayerResult result = new FBLobby2Game.PlayerResult();
                result.uid = item.Value.uid;
                result.model = item.Value.model;
                result.team = item.Value.team;
                result.assist = item.Value.assist;
                result.block = item.Value.block;
                result.intercept = item.Value.intercept;
                result.points = item.Value.points;
                result.pointstry = item.Value.pointstry;
                result.rebound = item.Value.rebound;
                result.steal = item.Value.steal;
                result.threepoints = item.Value.threepoints;
                result.threepointstry = item.Value.threepointstry;
                result.score = item.Value.score;
                result.loose = item.Value.loose;
                result.pass = item.Value.pass;
                result.dunk = item.Value.dunk;

                fbLobby2Game.playerResults.Add(result);
            }

            return true;
        }

        /// <summary>
        /// In single play, SelectHighlightPlayer chooses the player, and it returns 0 if
        /// totalScores has not been filled. Otherwise mvpCharID is returned, or 0 when there are no
        /// records.
        /// </summary>
        public uint GetHighlightPlayer()
        {
            // 싱글 플레이는 클라이언트에서 선정한다.
            if (GameModeHelper.singlePlay)
            {
                return SelectHighlightPlayer();
            }

            // 서버 결과에 우선한다.
			return m_mapPlayerResult == null ? 0U : mvpCharID;
        }

        /// <summary>
        /// Each character's counters are weighted by the MvpRuleTable row for its gamePosition.
        /// Example: with weights of 3 for threepoint, 2 for doublepoint and 1 for rebound, 2
        /// threes, 5 twos and 4 rebounds give 6+10+4 = 20. Dunks, intercepts and attempts carry no
        /// weight. Every key must resolve through Character.GetByID.
        /// </summary>
        public void CalcTotalScore()
        {
            totalScores.Clear();
            foreach (var item in m_mapPlayerResult)
            {
                var rule = MvpRuleTable.Find_chartype(Character.GetByID(item.Key).gamePosition.ToString());
                var data = item.Value;
                float score = data.threepoints * rule.threepoint +
                               data.points * rule.doublepoint +
                              data.rebound * rule.rebound +
                               data.assist * rule.assist +
                                 data.steal * rule.steal +
                                 data.block * rule.block +
                                  data.pass * rule.pass +
                                 data.loose * rule.looseball;
                totalScores.Add(item.Key, score);
            }
        }

        /// <summary>
        /// Walks the totals from highest to lowest and returns the first character on LeadTeam's
        /// team. It returns 0 when there are no records or no character qualifies. Because LeadTeam
        /// treats a tie as the opponent leading, the pick comes from that team on a tie.
        /// </summary>
        public uint SelectHighlightPlayer()
        {
            uint mostScoreCharID = 0;

            if (m_mapPlayerResult == null)
            {
                return mostScoreCharID;
            }

            int leadTeam = LeadTeam();

            var list = totalScores.ToList();
            list.Sort((x1, x2) => x2.Value.CompareTo(x1.Value));

            float highestScore = 0.0f;

            foreach (var item in list)
            {
                Character character = Character.GetByID(item.Key);

                if (character == null || character.team != leadTeam)
                {
                    continue;
                }

                mostScoreCharID = item.Key;
                highestScore = item.Value;
                break;
            }

            return mostScoreCharID;
        }

        public LeadPlayerData EvaluatePoint(PointType pointType)
        {
            // The boxed values are unboxed with exact casts, so the PlayerResult fields must be
            // uint and the table fields int. The maximum is found across all records, and the
            // first record holding it, in dictionary order, wins ties. The charID is then found by
            // reference. An empty results dictionary makes Max throw.
            var pointInfo = resultType.GetField(pointType.ToString().ToLower());
            var leadPlayerResult = m_mapPlayerResult.Values.ToList().Find(x => (uint)pointInfo.GetValue(x) == m_mapPlayerResult.Max(y => (uint)pointInfo.GetValue(y.Value)));
            var charID = m_mapPlayerResult.FirstOrDefault(x => x.Value == leadPlayerResult).Key;
            var point = (uint)pointInfo.GetValue(leadPlayerResult);
            var achieve = tableType.GetField(pointType.ToString().ToLower() + ARCHIEVE);
            int achieveCount = (int)achieve.GetValue(leadingPlayerTable);

            // A first announcement needs point >= achieve. After n announcements the bar is
            // achieve + n*count. Example: with achieve 3 and count 2, announcements happen at 3,
            // 5, 7 and so on. The counter is per PointType, not per character, so a new leader
            // must also pass the raised bar.
            if (point < achieveCount)
                return null;
            else if (leadPlayerDatas[pointType].character == null)
                return FeedLeadPlayerData(pointType, charID, leadPlayerResult, point);
            else
            {
                var count = tableType.GetField(pointType.ToString().ToLower() + COUNT);
                int countUpCount = (int)count.GetValue(leadingPlayerTable);

                if (point < achieveCount + (leadPlayerDatas[pointType].count * countUpCount))
                    return null;
                else return FeedLeadPlayerData(pointType, charID, leadPlayerResult, point);
            }
        }

        /// <summary>
        /// Returns the shared record for this type, not a copy. The count increase raises the next
        /// threshold in EvaluatePoint.
        /// </summary>
        private LeadPlayerData FeedLeadPlayerData(PointType pointType, uint charID, FBLobby2Game.PlayerResult playerResult, uint point)
        {
            leadPlayerDatas[pointType].character = Character.GetByID(charID);
            leadPlayerDatas[pointType].points = point;
            leadPlayerDatas[pointType].count++;
            return leadPlayerDatas[pointType];
        }

        /// <summary>
        /// Caches the reflection types and creates one empty record per PointType, with a null
        /// character and a count of 0. Always returns true.
        /// </summary>
        private bool SetDefaultLeadPlayer()
        {
            resultType = typeof(FBLobby2Game.PlayerResult);
            tableType = typeof(LeadingPlayerTable.Row);
            leadPlayerDatas = new Dictionary<PointType, LeadPlayerData>(new FastEnumIntEqualityComparer<PointType>());

            foreach (PointType type in Enum.GetValues(typeof(PointType)))
                leadPlayerDatas.Add(type, new LeadPlayerData(type));
            return true;
        }

        /// <summary>
        /// Zeroes every slot of both histories. The dictionaries must already exist, which means
        /// SetDefaultScore has run.
        /// </summary>
        public void ResetScore()
        {
            for (int i = 0; i <= Enum.GetValues(typeof(Turn)).Cast<int>().Max(); ++i)
            {
                myTeamScores[(Turn)i] = 0;
                otherTeamScores[(Turn)i] = 0;
            }
        }

        /// <summary>
        /// Returns whether the scorer is on the perspective team, and returns false with neutral
        /// outputs when there is no ball state, scorer or user. Each call shifts both histories one
        /// slot before writing the new scores, so call it once per basket.
        /// </summary>
        public bool AnalyzeScore(GameState _gameState, out ScoreState _scoreState, out int _scoreDiff, out int _myTeamScoreDiff)
        {
            BallState ball = Singleton<Ball>.Instance.state;

            if (ball == null)
            {
                _scoreState = ScoreState.None;
                _scoreDiff = 0;
                _myTeamScoreDiff = 0;
                return false;
            }

            Character scorer = Character.GetByID(ball.charID);

            if (scorer == null || Character.user == null)
            {
                _scoreState = ScoreState.None;
                _scoreDiff = 0;
                _myTeamScoreDiff = 0;
                return false;
            }

            bool bIsMyTeamScore = false;

            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                bIsMyTeamScore = Singleton<CharacterManager>.Instance.m_nMainObserverTeam == scorer.team;
            }
            else
            {
                bIsMyTeamScore = Character.user.team == scorer.team;
            }

            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                myTeamScores[Turn.LastBefore] = myTeamScores[Turn.Last];
                myTeamScores[Turn.Last] = myTeamScores[Turn.Current];
                myTeamScores[Turn.Current] = _gameState.scores[Singleton<CharacterManager>.Instance.m_nMainObserverTeam];

                otherTeamScores[Turn.LastBefore] = otherTeamScores[Turn.Last];
                otherTeamScores[Turn.Last] = otherTeamScores[Turn.Current];
                otherTeamScores[Turn.Current] = _gameState.scores[Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam];
            }
            else
            {
                myTeamScores[Turn.LastBefore] = myTeamScores[Turn.Last];
                myTeamScores[Turn.Last] = myTeamScores[Turn.Current];
                myTeamScores[Turn.Current] = _gameState.scores[Character.user.team];

                otherTeamScores[Turn.LastBefore] = otherTeamScores[Turn.Last];
                otherTeamScores[Turn.Last] = otherTeamScores[Turn.Current];
                otherTeamScores[Turn.Current] = _gameState.scores[Character.user.opponentTeam];
            }

            _scoreState = ScoreState.None;
            // _myTeamScoreDiff keeps its sign from the perspective team's side, while _scoreDiff
            // below is the absolute value of the same difference.
            _myTeamScoreDiff = myTeamScores[Turn.Current] - otherTeamScores[Turn.Current];
            // A negative product means the lead changed sides between Last and Current. Example:
            // 48–50 (−2) then 51–50 (+1) gives −2, a reversal. If either difference is zero the
            // product is 0, so going from a tie to a lead is not a reversal.
            int currentDiff = (myTeamScores[Turn.Current] - otherTeamScores[Turn.Current]) * (myTeamScores[Turn.Last] - otherTeamScores[Turn.Last]); // 점수 차 변화 곱
            // Example: 48–50 then 51–50 gives 101 − 98 = 3, which the ThreePoint case uses.
            int addScore = (myTeamScores[Turn.Current] + otherTeamScores[Turn.Current]) - (myTeamScores[Turn.Last] + otherTeamScores[Turn.Last]); // 2포인트 아니면 3포인트이다.

            _scoreDiff = myTeamScores[Turn.Current] - otherTeamScores[Turn.Current];
            _scoreDiff = Mathf.Abs(_scoreDiff);

            // 0:0 상태에서 3점슛 입력시 하이라이트 UI 표기 방지
            if (_gameState.scores[scorer.team] + _gameState.scores[scorer.opponentTeam] <= 3)
                _scoreState = ScoreState.FirstScore;
            // 역전
            else if (currentDiff < 0)
            {
                if (_gameState.matchRemainTime <= 0)
                {
                    _scoreState = ScoreState.BuzzerBeater;
                }
                else
                {
                    _scoreState = ScoreState.Reversal;
                }
            }
            // 동점
            else if (_gameState.scores[scorer.team] == _gameState.scores[scorer.opponentTeam])
            {
                _scoreState = ScoreState.Tie;
            }
            // 지금 얻은 점수가 3점(이전 점수합 vs 현재 점수)일 경우 3점슛이다.
            else if (addScore == 3)
            {
                _scoreState = ScoreState.ThreePoint;
            }
            // 리드
            else if (_gameState.scores[scorer.team] > _gameState.scores[scorer.opponentTeam])
            {
                _scoreState = ScoreState.Leading;
            }
            // 추격
            else
            {
                _scoreState = ScoreState.Chasing;
            }
            // Dunks are counted here rather than in OnBallStateChanged, in every mode except
            // observer mode, and only for characters that have a record.
            if (ball.charBehaviour.GetActionType() == CharacterState.ActionType.Dunk)
            {
                if (m_mapPlayerResult.ContainsKey(ball.charID))
                {
                    if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
                    {
                        m_mapPlayerResult[ball.charID].dunk = m_mapPlayerResult[ball.charID].dunk + 1;
                    }
                }
            }

            if (GameModeHelper.isStoryMode)
            {
                Singleton<GameManager>.Instance.ui.plays.storyQuest.UpdateDisplayAll();
            }
            return bIsMyTeamScore;
        }

        /// <summary>
        /// Writes one slot of the history without shifting the others. An uninitialized history or
        /// a missing key is skipped.
        /// </summary>
        public void SetTeamScore(int myTeamScore, int otherTeamScore, Turn turn)
        {
            if (myTeamScores != null)
            {
                if (myTeamScores.ContainsKey(turn))
                    myTeamScores[turn] = myTeamScore;
            }

            if (otherTeamScores != null)
            {
                if (otherTeamScores.ContainsKey(turn))
                    otherTeamScores[turn] = otherTeamScore;
            }
        }

        /// <summary>
        /// Creates both histories with three zero slots. It also zeroes the game manager's shared
        /// score list in place, so calling it mid-match resets the displayed scores.
        /// </summary>
        public bool SetDefaultScore()
        {
            myTeamScores = new Dictionary<Turn, int>(MAX_RECORD_NUMBER, new FastEnumIntEqualityComparer<Turn>());
            otherTeamScores = new Dictionary<Turn, int>(MAX_RECORD_NUMBER, new FastEnumIntEqualityComparer<Turn>());

            if (myTeamScores == null || otherTeamScores == null)
            {
                return false;
            }

            myTeamScores.Add(Turn.Current, 0);
            myTeamScores.Add(Turn.Last, 0);
            myTeamScores.Add(Turn.LastBefore, 0);

            otherTeamScores.Add(Turn.Current, 0);
            otherTeamScores.Add(Turn.Last, 0);
            otherTeamScores.Add(Turn.LastBefore, 0);

            var gameStateScores = Singleton<GameManager>.Instance.state.scores;
            for (int i = 0; i < gameStateScores.Count; ++i)
            {
                gameStateScores[i] = 0;
            }

            return true;
        }
    }
}
