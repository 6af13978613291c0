/*
 * Shows one character's row in the observer score popup: head icon, nickname, position icon,
 * mentor, an optional target marker and a set of stat texts. Initialize fills the static parts
 * once. The owning popup then calls MentorActivate and OnScoreChanged, which pulls that
 * character's result from the game analyzer and writes each configured stat into its text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using static FBLobby2Game;

namespace FB
{
    public class UIObserverPopupScoreElement : MonoBehaviour
    {

        private const string POSITION_PATH = "Assets/FBGame/Res/UIResources/PositionIcons/position_{0}.png";

        /// <summary>
        /// Pairs one stat kind with the Text that shows it. score keeps the last value written and
        /// is hidden in the Inspector because it is set only at runtime.
        /// </summary>
        [Serializable]
        public struct ScoreGroup
        {
            public UIObserverCharacterInfomation.ResultType resultType;
            public Text scoreText;
            [HideInInspector]
            public uint score;
        }

        public Image characterImage;
        public Text nickNameText;
        public Image positionImage;

        public Image targetImage;

        public ScoreGroup[] scoreGroups;

        public Text mentorNameText;
        public Image mentorImage;

        public Image mentorActivationImage;

        public void Initialize(Character character)
        {
            // The head icon file number is 1000 plus the character's table id, so table id 5 loads
            // Player_1005.png.
            characterImage.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id));
            nickNameText.text = character.nickName;
            // The position icon path uses the name of the gamePosition value as the file suffix.
            positionImage.sprite = AssetBundleLoader.LoadSprite(string.Format(POSITION_PATH, character.gamePosition.ToString()));

            // A character with no current mentor gets only the localized empty-mentor label. The
            // mentor image is left unchanged.
            var isMentoring = character.helper.currentMento != null;
            if (!isMentoring)
            {
                mentorNameText.text = Localization.Localize("mentor_name_empty");
            } else
            {
                // Looks up the mentor row by the mentor's id. If no row is found, the mentor text
                // and image are left unchanged.
                var row = MentorTable.Find_rune_id(character.helper.currentMento.id);
                if (row != null)
                {
                    var mentorName = Localization.Localize(row.name_string);
                    mentorNameText.text = mentorName;
                    // The sprite is assigned only when it loads, but the possibly null sprite is
                    // still passed on to the mentor activation display below.
                    var mentorSprite = AssetBundleLoader.LoadSprite(row.img_path);
                    if (mentorSprite != null)
                    {
                        mentorImage.sprite = mentorSprite;
                    }

                    // Only the user's own character sets up the shared mentor activation display.
                    // It also passes whether that character is on the home team.
                    if (character == Character.user)
                    {
                        GameManager.Instance.ui.plays.mentorActivation.Initialize(mentorSprite, mentorName, character.team == (int)TEAM.HOME);
                    }
                }
            }

            SetTargetImage(character);
        }

        /// <summary>
        /// Does anything only in observer mode, where the target marker is shown just on the main
        /// observed character. Outside observer mode the marker keeps its current state.
        /// </summary>
        public void SetTargetImage(Character character)
        {
            if (GameManager.Instance.m_bMyObserverMode)
            {
                bool value = false;
                if (character == GameManager.Instance.ui.observer.mainObseverCharacter)
                {
                    value = true;
                }
                targetImage.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Toggles the mentor activation marker. Does nothing if the marker is not assigned.
        /// </summary>
        public void MentorActivate(bool value)
        {
            if (mentorActivationImage != null)
            {
                mentorActivationImage.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Reads this character's latest result from the game analyzer and writes it into the stat
        /// texts.
        /// </summary>
        public void OnScoreChanged(Character character)
        {
            SetValues(GameManager.Instance.analyzer.GetCharacterResult(character));
        }

        /// <summary>
        /// A null result leaves every text unchanged. Otherwise each group copies the one stat its
        /// resultType selects. For example, a group set to rebound with playerResult.rebound equal
        /// to 7 shows "7".
        /// </summary>
        private void SetValues(PlayerResult playerResult)
        {

            if (playerResult != null)
            {
                for (int i = 0; i < scoreGroups.Length; i++)
                {
                    switch (scoreGroups[i].resultType)
                    {
                        case UIObserverCharacterInfomation.ResultType.points:
                            scoreGroups[i].score = playerResult.points;
                            break;
                        case UIObserverCharacterInfomation.ResultType.pointstry:
                            scoreGroups[i].score = playerResult.pointstry;
                            break;
                        case UIObserverCharacterInfomation.ResultType.threepoints:
                            scoreGroups[i].score = playerResult.threepoints;
                            break;
                        case UIObserverCharacterInfomation.ResultType.threepointstry:
                            scoreGroups[i].score = playerResult.threepointstry;
                            break;
                        case UIObserverCharacterInfomation.ResultType.block:
                            scoreGroups[i].score = playerResult.block;
                            break;
                        case UIObserverCharacterInfomation.ResultType.steal:
                            scoreGroups[i].score = playerResult.steal;
                            break;
                        case UIObserverCharacterInfomation.ResultType.intercept:
                            scoreGroups[i].score = playerResult.intercept;
                            break;
                        case UIObserverCharacterInfomation.ResultType.assist:
                            scoreGroups[i].score = playerResult.assist;
                            break;
                        case UIObserverCharacterInfomation.ResultType.rebound:
                            scoreGroups[i].score = playerResult.rebound;
                            break;
                        case UIObserverCharacterInfomation.ResultType.score:
                            scoreGroups[i].score = playerResult.score;
                            break;
                        case UIObserverCharacterInfomation.ResultType.dribble:
                            scoreGroups[i].score = playerResult.dribble;
                            break;
                        case UIObserverCharacterInfomation.ResultType.loose:
                            scoreGroups[i].score = playerResult.loose;
                            break;
                        case UIObserverCharacterInfomation.ResultType.pass:
                            scoreGroups[i].score = playerResult.pass;
                            break;
                        case UIObserverCharacterInfomation.ResultType.dunk:
                            scoreGroups[i].score = playerResult.dunk;
                            break;
                    }
                    // The text is written even when no case matched, so an unmatched kind shows
                    // the group's previously stored score, which starts at 0.
                    scoreGroups[i].scoreText.text = scoreGroups[i].score.ToString();
                }
            }
        }

    }
}
