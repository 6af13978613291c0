/*
 * Drives the in-match scoreboard each frame: the match clock, a colour-graded time gauge, both
 * team scores, and a shot clock that sits over the panel of the side that is attacking. Initialize
 * caches the shot-clock Image and Animator components and their starting colours, which the later
 * shot-clock steps read. Start decides whether the local user's or main observer's team is shown
 * as home. Update reads GameTime and the GameManager state and runs Timer, ChangeScoreMode,
 * UpdateGauge, UpdateMatchScore and UpdateTeamUI in that order, then stores the remaining time for
 * the next frame's whole-second comparison. The mode chosen by ChangeScoreMode is shared by the
 * clock, beep and shot-clock code, and timeStrBuilder is reused by both formatting helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

namespace FB
{
    public class UIScoreboard : MonoBehaviour
    {
        public GameObject root;
        public Text matchTime;
        public Text shotclockText;
        /// <summary>
        /// Captured in Initialize and restored by SetShotclockColorToDefault once attack time is
        /// above 5 seconds.
        /// </summary>
        private Color shotclockTextDefaultColor;
        public GameObject tenCount;

        public GameObject shotclockHome;
        Image shotclockHomeImage;
        Animator shotclockHomeAnimator;
        public GameObject shotclockAway;
        Image shotclockAwayImage;
        Animator shotclockAwayAnimator;
        /// <summary>
        /// Read from the home image only, but used as the reference colour for both the home and
        /// away images.
        /// </summary>
        Color shotclockImageDefaultColor;

        /// <summary>
        /// Passed by Timer to the two-argument PlayBeepSound, so shot-clock beeps play only for
        /// whole seconds at or below this value.
        /// </summary>
        public int AttackBeepCoundStart = 5;

        public UITeamScore homeScore;
        public UITeamScore awayScore;
        public Image gaugeImage;

        /// <summary>
        /// Colours sampled along the gauge, where index 0 matches the least remaining time and the
        /// last index matches the full match duration.
        /// </summary>
        public Color[] gaugeGradation;

        public enum Mode
        {
            Normal,
            TwentyCount,
            TenCount,
            Disable,
        }
        /// <summary>
        /// Starts as Normal, the enum's default, until ChangeScoreMode first runs.
        /// </summary>
        private Mode mode;
        /// <summary>
        /// Width of the window after each whole second in which the beep and the ten-count
        /// animation fire; it also shifts the mode thresholds to 20.03 and 10.03 seconds.
        /// </summary>
        private const float BEEP_SOUND_START_TIME_PER_SECOND = 0.03f;

        /// <summary>
        /// Match time at which the ten-count animation was last restarted; the starting 11 can
        /// never equal a ten-count time, which is always below 10.03.
        /// </summary>
        public float currentSecound = 11.0f;
        #region Awake, Start
        /// <summary>
        /// In non-main modes this hides the root and returns before caching components, so the
        /// cached fields stay unset; Update also stops early in that mode. Both paths return true.
        /// </summary>
        public bool Initialize()
        {
            if (GameModeHelper.isNotMainMode)
            {
                root.SetActive(false);
                return true;
            }
            root.SetActive(true);
            tenCount.gameObject.SetActive(false);
            // The animator stays off until UpdateMatchScore first reaches a whole-second boundary
            // in the ten count.
            tenCount.GetComponent<Animator>().enabled = false;

            shotclockHomeImage = shotclockHome.GetComponent<Image>();
            shotclockAwayImage = shotclockAway.GetComponent<Image>();
            shotclockHomeAnimator = shotclockHome.GetComponent<Animator>();
            shotclockAwayAnimator = shotclockAway.GetComponent<Animator>();
            shotclockTextDefaultColor = shotclockText.color;
            shotclockImageDefaultColor = shotclockHomeImage.color;

            return true;
        }

        private bool isUserHome = true;
        /// <summary>
        /// Looks up the main observer's character by nickname in observer mode, or the local user's
        /// character otherwise; team 0 is shown as home. If no character is found, neither side is
        /// marked as the user's and isUserHome stays true.
        /// </summary>
        private void Start()
        {
            FBLobby2Game.CharacterInfo myCharacter;
            if(Singleton<GameManager>.Instance.m_bMyObserverMode)
                myCharacter = FBLobby2Game.Instance.characters.Find(x => x.nickName == Singleton<CharacterManager>.Instance.m_StrMainObserverName);
            else
                myCharacter = FBLobby2Game.Instance.characters.Find(x => x.nickName == UsersDataManager.instance.playUserData.userName);

            if (myCharacter == null)
            {
                homeScore.Initialize(0, false);
                awayScore.Initialize(1, false);
                return;
            }

            isUserHome = (myCharacter.team == 0);
            homeScore.Initialize(0, isUserHome);
            awayScore.Initialize(1, !isUserHome);
        }
        #endregion

        /// <summary>
        /// Starts at -1 so the first whole-second comparison in UpdateShotClock always differs from
        /// any attack time, which is never below 0.
        /// </summary>
        float m_prevAttackTime = -1;

        System.Text.StringBuilder timeStrBuilder = new System.Text.StringBuilder(10);
        /// <summary>
        /// Client-side remaining time used during the ten count. Because the display takes the
        /// smaller of this and the server time, a small upward correction from the server does not
        /// make the shown countdown jump back up.
        /// </summary>
        private float matchRemainClientTime = 0.0f;
        /// <summary>
        /// Starts at -1 so the first frame's whole-second comparison in UpdateMatchScore never
        /// matches.
        /// </summary>
        private float prevMatchTotalSec = -1;
        private int prevMatchRemain = -1;

        private void Update()
        {
            if (DebugUI.isOn)
            {
                DebugUI.Text("matchRemainTime", GameTime.matchRemain);
                DebugUI.Text("attackRemainTime", GameTime.attackRemain);
                DebugUI.Text("GameStateBehav", Singleton<GameManager>.Instance.state.behaviour.ToString());
                DebugUI.Text("BallStateBehav", Singleton<Ball>.Instance.state.behaviour.ToString());
            }

            
            // The Unity object test fails when the manager is missing or destroyed.
            if (!Singleton<GameManager>.Instance)
                return;

            if (GameModeHelper.isNotMainMode)
            {
                // Nothing has changed the mode on this path, so the clock is formatted from 0 and
                // shows 00:00 whenever the whole-second check lets it through.
                UpdateMatchScore(0);
                prevMatchTotalSec = GameTime.matchRemain;
                return;
            }

            GameState gameState = Singleton<GameManager>.Instance.state;
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                var MainObersver = Character.GetByID(Singleton<CharacterManager>.Instance.m_uMainObserverID);
                // In observer mode the frame waits until scores exist; a main observer who cannot
                // be found does not stop the update.
                if (gameState.scores.Count == 0)
                    return;
                if(MainObersver != null)
                    if (!MainObersver || gameState.scores.Count == 0)
                        return;
            }
            else
            {
               if (!Character.user || gameState.scores.Count == 0)
                return;
            }
            

            // Timer runs before ChangeScoreMode, so within one frame it sees the mode chosen on
            // the previous frame.
            Timer();
            ChangeScoreMode(GameTime.matchRemain);
            UpdateGauge(GameTime.matchRemain);
            UpdateMatchScore(GameTime.matchRemain);
            UpdateTeamUI(gameState);
            prevMatchTotalSec = GameTime.matchRemain;
        }

        /// <summary>
        /// Progress is the remaining time divided by the duration, clamped to 0..1. With 5 colours
        /// and a progress of 0.5, colorNumAfter is 2, colorNumBefore is 1, and the blend factor is
        /// 2.5 - 2 = 0.5. At a progress of 1, the index 5 is clamped to 4, giving colour 4. At a
        /// progress of 0 the gauge keeps its previous colour and fill.
        /// </summary>
        private void UpdateGauge(float matchRemain)
        {
            var progress = Mathf.Clamp(matchRemain, 0, GameTime.matchDuration) / GameTime.matchDuration;
            if (progress <= 0.0f)
                return;
            int colorNumAfter = (int)(progress * gaugeGradation.Length);
            int colorNumBefore = colorNumAfter - 1;
            if (colorNumAfter >= gaugeGradation.Length)
                colorNumAfter = gaugeGradation.Length - 1;
            if (colorNumBefore <= 0)
                colorNumBefore = 0;
            gaugeImage.color = Color.Lerp(gaugeGradation[colorNumBefore], gaugeGradation[colorNumAfter], progress*gaugeGradation.Length - colorNumAfter); ;
            gaugeImage.fillAmount = progress;
        }
        /// <summary>
        /// The end result is TwentyCount at 10.03 seconds or more, TenCount from 0 up to just below
        /// 10.03, and Disable for negative times. For example, 10.02 gives TenCount.
        /// </summary>
        private void ChangeScoreMode(float matchTotalSec)
        {
            if (matchTotalSec >= 20 + BEEP_SOUND_START_TIME_PER_SECOND)
                mode = Mode.Normal;
            if (matchTotalSec >= 10 + BEEP_SOUND_START_TIME_PER_SECOND)
                mode = Mode.TwentyCount;
            else if (matchTotalSec >= 0)
                mode = Mode.TenCount;
            else
                mode = Mode.Disable;
        }

        /// <summary>
        /// Negative times clamp to zero, and partial seconds are floored. For example, 125.7
        /// becomes 125, which gives 2 minutes 5 seconds and the text "02:05".
        /// </summary>
        private static string GameTimeToUIString(StringBuilder sb, float time)
        {
            time = Mathf.Max(0, time);
            int remain = (int)Math.Floor(time);
            int min = remain / 60;
            int sec = remain % 60;
            sb.Length = 0;
            if (min < 10)
                sb.Append("0");
            sb.Append(min);
            sb.Append(":");
            if (sec < 10)
                sb.Append("0");
            sb.Append(sec);
            return sb.ToString();
        }

        private void UpdateMatchScore(float matchTotalSec)
        {
            switch (mode)
            {
                case Mode.Normal:
                case Mode.TwentyCount:
                    // Redraws only when the whole second changes, or every frame while the server
                    // time is exactly 0. Storing the client time here makes the ten count start
                    // from the last value shown.
                    if ((int)prevMatchTotalSec == (int)matchTotalSec && GameTime.matchRemain != 0)
                        break;
                    matchTime.text = GameTimeToUIString(timeStrBuilder, matchTotalSec);
                    matchTime.gameObject.SetActive(true);
                    tenCount.gameObject.SetActive(false);
                    matchRemainClientTime = GameTime.matchRemain;
                    break;
                case Mode.TenCount:
                    matchTime.gameObject.SetActive(false);
                    tenCount.gameObject.SetActive(true);

                    // Shows the smaller of the server time and the client time. If that is not
                    // positive while the original remaining time is still positive, the client
                    // value is shown instead.
                    float disp = Mathf.Min(matchTotalSec, matchRemainClientTime);
                    if (disp <= 0 && GameTime.originMatchRemainTime > 0)
                        disp = matchRemainClientTime;
                    disp = Mathf.Max(0, disp);
                    // _float is the fractional part, and N2 gives two decimals; for example, 7.456
                    // is shown as 7.46.
                    var _float = disp - (int)disp;
                    string _strTenc = disp.ToString("N2");
                    string _strTencBig = "<size=45>" + _strTenc + "</size>";
                    tenCount.GetComponentInChildren<Text>().text = _strTencBig;
                    // Repeating the exact time that last restarted the animation, as when the
                    // server value has not moved, skips the animation and the beep.
                    if (currentSecound.Equals(matchTotalSec))
                        break;
                    // Restarts the number animation from its first frame within 0.03 seconds after
                    // a whole second; for example, 7.02 has a fraction of 0.02.
                    if (_float <= BEEP_SOUND_START_TIME_PER_SECOND && _float >= 0)
                    {
                        tenCount.GetComponent<Animator>().enabled = true;
                        tenCount.GetComponent<Animator>().Play("numberAnimation", 0, 0);
                        currentSecound = matchTotalSec;
                    }
                    // Beeps while the remaining time is below 10.03 and within 0.03 seconds after
                    // a whole second, using the final beep sound at second 0.
                    PlayBeepSound(GameTime.matchRemain, 10, BEEP_SOUND_START_TIME_PER_SECOND);

                    // 通信が遅延した時にはクライアントで疑似的に待つ
                    if (GameTime.matchRemain >= 0f)
                    {
                        // Takes the server value when it is lower, when the client time has run
                        // out, or when the two differ by more than a second; otherwise the client
                        // value is kept.
                        if (
                            GameTime.matchRemain < matchRemainClientTime ||
                            matchRemainClientTime <= 0f ||
                            Mathf.Abs(GameTime.matchRemain - matchRemainClientTime) > 1f
                        )
                        {
                            matchRemainClientTime = GameTime.matchRemain;
                        }
                    }
                    break;
                case Mode.Disable:
                    matchTime.gameObject.SetActive(false);
                    // The Disable mode hides the clock and shows zeros in the ten-count text.
                    tenCount.GetComponentInChildren<Text>().text = "<size=45>00</size>." + "<size=45>00</size>";
                    matchRemainClientTime = GameTime.matchRemain;
                    break;
            }
        }

        /// <summary>
        /// Returns the shot-clock time capped by the match time and floored at 0. For example, an
        /// attack time of 12 with a match time of 4 gives 4.
        /// </summary>
        private float GetAttackTime()
        {
            var result = GameTime.attackRemain;
            if (GameTime.matchRemain < GameTime.attackRemain)
                result = GameTime.matchRemain;
            if (result < 0.0f)
                result = 0.0f;
            return result;
        }

        /// <summary>
        /// Acts only for attack times from 1 up to just below 6, and only once each time the whole
        /// second changes. beepChecker holds the last second handled; for example, 5.9 is handled
        /// as second 5.
        /// </summary>
        private void Timer()
        {
            int _beepSecount;
            float _attackTime = GetAttackTime();
            _beepSecount = (int)Math.Floor(_attackTime);
            if (_attackTime >= 6.0f || _attackTime < 1.0f)
                return; //音を鳴らす時間外

            if (beepChecker == _beepSecount)
                return; //変化がない
            //Countdown Playing.
            beepChecker = _beepSecount;
            PlayShotclockAnimation(beepChecker);
            // In the ten count the match-clock beep in UpdateMatchScore is used instead, so two
            // beeps do not stack.
            if (mode != Mode.TenCount)
                PlayBeepSound(beepChecker, AttackBeepCoundStart); //ビープ音を鳴らす
            // The voice countdown plays only when the match will end before the shot clock runs
            // out.
            if (GameTime.matchRemain < GameTime.attackRemain)
                PlayCountdownVoice(beepChecker);//声を鳴らす
        }

        /// <summary>
        /// Fires "Change" while either image still has its default colour, then "Run", and sets the
        /// text to white. The home panel wins if both panels are active.
        /// </summary>
        private void PlayShotclockAnimation(int time)
        {
            if (shotclockHomeImage.color == shotclockImageDefaultColor ||
                shotclockAwayImage.color == shotclockImageDefaultColor)
            {
                if (shotclockHome.activeInHierarchy)
                {
                    shotclockHomeAnimator.SetTrigger("Change");
                }
                else if (shotclockAway.activeInHierarchy)
                {
                    shotclockAwayAnimator.SetTrigger("Change");
                }
            }

            if (shotclockHome.activeInHierarchy)
            {
                shotclockHomeAnimator.SetTrigger("Run");
            }
            else if (shotclockAway.activeInHierarchy)
            {
                shotclockAwayAnimator.SetTrigger("Run");
            }

            if (shotclockText.color != Color.white)
                shotclockText.color = Color.white;
        }

        /// <summary>
        /// Voice lines play only while a game is in progress; second 5 passes extra flags to
        /// PlaySoundMore.
        /// </summary>
        private void PlayCountdownVoice(int time)
        {
            //from 5sec
            if (Singleton<GameManager>.Instance.isDuringGame)
            {
                switch (time)
                {
                    case 5:
                    case 6:
                        Singleton<GameManager>.Instance.npcController.mcu.PlaySoundMore("Countdown", MCU.Voice.Type.Five, false, true);
                        break;
                    case 4:
                        Singleton<GameManager>.Instance.npcController.mcu.PlaySoundMore("Countdown", MCU.Voice.Type.Four);
                        break;
                    case 3:
                        Singleton<GameManager>.Instance.npcController.mcu.PlaySoundMore("Countdown", MCU.Voice.Type.Three);
                        break;
                    case 2:
                        Singleton<GameManager>.Instance.npcController.mcu.PlaySoundMore("Countdown", MCU.Voice.Type.Two);
                        break;
                    case 1:
                        Singleton<GameManager>.Instance.npcController.mcu.PlaySoundMore("Countdown", MCU.Voice.Type.One);
                        break;
                }
            }
        }
        /// <summary>
        /// targetTimeがstartCountNum秒未満の時にビープ音を鳴らす。
        /// </summary>
        /// <param name="targetTime"></param>
        /// <param name="startCountNum"></param>
        /// <param name="actualSoundTime">付属して実際音を出す時間の幅</param>
        private void PlayBeepSound(float targetTime, int startCountNum, float actualSoundTime)
        {
            // The value is truncated toward zero. For example, 3.01 gives 3 with a fraction of
            // 0.01, so beep_1 plays, and 0.02 plays beep_3. A value such as -0.5 truncates to 0
            // but has a negative fraction, so no sound plays.
            int _intTargetT = (int)Math.Truncate(targetTime);

            if (targetTime >= startCountNum + actualSoundTime || _intTargetT < 0)
                return;

            double _float = targetTime - _intTargetT;
            //start time of the first
            if (_float <= actualSoundTime && _float >= 0)
            {
                if (_intTargetT != 0)
                    Sound.Play("countdown_beep_1");
                else
                    Sound.Play("countdown_beep_3");
            }
        }

        private void PlayBeepSound(float targetTime, int startCountNum)
        {
            // Plays for whole-second values from 0 through startCountNum, using beep_3 only at
            // exactly 0; Timer passes seconds 1 through 5, so it gets beep_1.
            if (targetTime > startCountNum || 0 > targetTime)
                return;
            if (targetTime != 0)
                Sound.Play("countdown_beep_1");
            else
                Sound.Play("countdown_beep_3");
        }

        /// <summary>
        /// Scores are rewritten only when a refresh flag is set: the observer's flag, a one-time
        /// pass after reconnection that then clears m_bFirstScore, or the user's scoreboard flag.
        /// isUserHome decides which team index goes to which panel.
        /// </summary>
        private void UpdateTeamUI(GameState gameState)
        {
            UpdateShotClock();
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                if (Singleton<CharacterManager>.Instance.m_bMainObserverScoreboardChange)
                {
                    homeScore.ChangeScore(gameState.scores[(isUserHome) ? Singleton<CharacterManager>.Instance.m_nMainObserverTeam : Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam]);
                    awayScore.ChangeScore(gameState.scores[(isUserHome) ? Singleton<CharacterManager>.Instance.m_nMainObserverOpponentTeam : Singleton<CharacterManager>.Instance.m_nMainObserverTeam]);
                }
                
            }
            else if (Singleton<GameManager>.Instance.m_bIsReconnection && Singleton<GameManager>.Instance.m_bFirstScore)
            {
                homeScore.ChangeScore(gameState.scores[(isUserHome) ? Character.user.team : Character.user.opponentTeam]);
                awayScore.ChangeScore(gameState.scores[(isUserHome) ? Character.user.opponentTeam : Character.user.team]);
                Singleton<GameManager>.Instance.m_bFirstScore = false;
            }else if (Character.user.m_scoreboardChange)
            {
                homeScore.ChangeScore(gameState.scores[(isUserHome) ? Character.user.team : Character.user.opponentTeam]);
                awayScore.ChangeScore(gameState.scores[(isUserHome) ? Character.user.opponentTeam : Character.user.team]);
            }
            
            int curr = (int)Math.Truncate(GameTime.matchRemain);
            // While the whole second is unchanged, the shot clock is hidden during GoalIn and
            // AttackReady; when the second changes, it is recorded for the next comparison.
            if (curr == prevMatchRemain)
            {
                if (shotclockText == null)
                    return;
                if (gameState.behaviour == GameBehaviour.ID.GoalIn || gameState.behaviour == GameBehaviour.ID.AttackReady)
                    ActivateShotclock(false);
                return;
            }

            prevMatchRemain = curr;
        }

        private void ActivateShotclock(bool value)
        {
            shotclockText.gameObject.SetActive(value);
            shotclockHome.SetActive(value);
            shotclockAway.SetActive(value);
        }

        /// <summary>
        /// Above 5 seconds, restores the default colours and plays "None" on animator layers 0 and
        /// 1, undoing the visuals that Timer starts from 5 seconds down.
        /// </summary>
        private void SetShotclockColorToDefault()
        {
            var _attackTime = GetAttackTime();

            if (_attackTime > 5)
            {
                shotclockText.color = shotclockTextDefaultColor;
                shotclockHomeImage.color = shotclockImageDefaultColor;
                shotclockAwayImage.color = shotclockImageDefaultColor;
                if (shotclockHome.activeInHierarchy)
                {
                    shotclockHomeAnimator.Play("None", 0);
                    shotclockHomeAnimator.Play("None", 1);
                }
                else if (shotclockAway.activeInHierarchy)
                {
                    shotclockAwayAnimator.Play("None", 0);
                    shotclockAwayAnimator.Play("None", 1);
                }
            }
        }

        /// <summary>
        /// From 1 second up it shows floored whole seconds padded to two digits, so 7.8 becomes
        /// "07". Below 1 second it shows hundredths, so 0.456 becomes "45".
        /// </summary>
        private static string ClockToUIString(StringBuilder sb, float fTime)
        {
            if (fTime >= 1)
            {
                int remain = (int)Math.Floor(fTime);
                sb.Length = 0;
                if (remain < 10)
                    sb.Append("0");
                sb.Append(remain);
            }
            else
            {
                int remain = (int)(fTime * 100);
                sb.Length = 0;
                sb.Append(remain);
            }
            return sb.ToString();
        }
        private int beepChecker;
        /// <summary>
        /// The shot clock is shown only during Playing, BallClear or ExtraTimeAttack, and only when
        /// the ball has a previous state and neither its current nor its previous behaviour is
        /// NONE.
        /// </summary>
        private void UpdateShotClock()
        {
            bool isBehaviourDuringAttack;
            switch (Singleton<GameManager>.Instance.state.behaviour)
            {
                case GameBehaviour.ID.Playing:
                case GameBehaviour.ID.BallClear:
                case GameBehaviour.ID.ExtraTimeAttack:
                    isBehaviourDuringAttack = true;
                    break;
                default:
                    isBehaviourDuringAttack = false;
                    break;
            }

            bool isPrevBallStateIdle = (Singleton<Ball>.Instance.prevState == null) ? false : (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.NONE || Singleton<Ball>.Instance.prevState.behaviour == BallBehaviour.ID.NONE) ? false : true;

            if (isBehaviourDuringAttack == false ||
                isPrevBallStateIdle == false)
            {
                if (shotclockText == null)
                    return;
                ActivateShotclock(false);
                return;
            }
            else
            {
                if (shotclockText == null)
                    return;

                SetShotclockColorToDefault();

                // When the text was hidden before this frame, a rewrite is forced below, even if
                // the second has not changed.
                bool currGOInactive = false;
                if (shotclockText.gameObject.activeSelf == false)
                    currGOInactive = true;
                shotclockText.gameObject.SetActive(true);

                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    var ballOwner = Singleton<Ball>.Instance.owner;
                    if (ballOwner != null)
                    {
                        // Observers see the shot clock on the ball owner's side, with team 0 as
                        // home; without an owner both panels are hidden.
                        var _isHome = (ballOwner.team == 0) ? true : false;
                        shotclockHome.SetActive(_isHome);
                        shotclockAway.SetActive(!_isHome);
                    }
                    else
                    {
                        shotclockHome.SetActive(false);
                        shotclockAway.SetActive(false);
                    }
                }
                else
                {
                    var isUserAttackTeam = Singleton<CharacterManager>.Instance.UserIsAttackTeam();
                    // Shows the home panel when the user's home status matches whether the user's
                    // team is attacking, and the away panel otherwise.
                    shotclockHome.SetActive(isUserHome ? isUserAttackTeam : !isUserAttackTeam);
                    shotclockAway.SetActive(isUserHome ? !isUserAttackTeam : isUserAttackTeam);
                }

                // The text is moved under whichever panel is active, falling back to the away
                // panel, and then its transform's Reset is called.
                shotclockText.transform.SetParent(shotclockHome.activeInHierarchy ? shotclockHome.transform : shotclockAway.transform);
                shotclockText.transform.Reset();

                var attackTime = GetAttackTime();

                // Redraws on the first frame shown, below 1 second where hundredths change, or
                // when the whole second changes.
                if (!currGOInactive && attackTime >= 1.0f && Math.Floor(m_prevAttackTime) == Math.Floor(attackTime))
                    return;

                // In the Disable mode the previous shot-clock text is left as it is.
                if (mode != Mode.Disable)
                    shotclockText.text = ClockToUIString(timeStrBuilder, attackTime);

                m_prevAttackTime = attackTime;
            }
        }
    }
}
