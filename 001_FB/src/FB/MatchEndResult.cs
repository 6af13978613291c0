using UnityEngine;
using System.Collections;

namespace FB
{
    /// <summary>
    /// The MatchResult phase: control stops, in local play the analyzer's results go to the
    /// lobby hand-off, the ending cinematic plays, and the client returns to the lobby.
    /// </summary>
    public class MatchEndResult : GameBehaviour
    {
        public const float RESULT_DELAY = 3.0f;

        public override ID gameBehavID { get { return ID.MatchResult; } }

        public override IEnumerator OnEnableCoroutine()
        {
            Singleton<GameManager>.Instance.ui.SetControlUI(false);
            yield return new WaitForSeconds(RESULT_DELAY);
            if (GameModeHelper.singlePlay)
            {
                Singleton<GameManager>.Instance.analyzer.FeedResultsToFBLobby(FBLobby2Game.Instance);
                // The result screen reads the score from the hand-off (FEGameResultDataLoader.GetResultFromLocal): the user's team first.
                GameState state = Singleton<GameManager>.Instance.state;
                FBLobby2Game.Instance.homeScore = (uint)state.scores[Character.user.team];
                FBLobby2Game.Instance.awayScore = (uint)state.scores[Character.user.opponentTeam];
            }
            CinematicController cinematic = Singleton<GameManager>.Instance.cinematic;
            yield return StartCoroutine(cinematic.SetEndCinema(IsUserWin()));
            cinematic.SetupConfigurationForCinematic(true);
            yield return new WaitForSeconds(cinematic.Play());
            yield return StartCoroutine(ExitToLobbyCoroutine());
        }

        /// <summary>The user's team (the observed team for an observer) has more points.</summary>
        public bool IsUserWin()
        {
            GameState state = Singleton<GameManager>.Instance.state;
            int team = Singleton<GameManager>.Instance.m_bMyObserverMode ? Singleton<CharacterManager>.Instance.m_nMainObserverTeam : Character.user.team;
            return state.scores.Count > 1 && state.scores[team] > state.scores[Character.OpponentTeam(team)];
        }

        public IEnumerator ExitToLobbyCoroutine()
        {
            // The recorded match is kept for the result screen's save button (FE_GameResult.OnSaveReplay).
            if (ReplayManager.mode == ReplayManager.Mode.Recording)
            {
                FBLobby2Game.Instance.replayFileName = Singleton<ReplayManager>.Instance.SaveReplay(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            FBLobby2Game.Instance.Save();
            yield return null;
            if (GameModeHelper.singlePlay)
            {
                // A finished single match goes to the lobby through its result (UISceneMgr loads gameTempGoMain behind it).
                Singleton<SoundManager>.Instance.Uninitialize();
                Singleton<GameManager>.Instance.onQuitGame = true;
                UISceneMgr.instance.LoadSceneAsync("gameResult");
            }
            else
            {
                UIGame.OnQuitGame();
            }
        }
    }
}
