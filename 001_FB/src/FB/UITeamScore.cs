/*
 * Displays one team's score and marks the user's team. Initialize records the team and resets the
 * shown score to 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>One team's score on the scoreboard; the user's team is marked.</summary>
    public class UITeamScore : MonoBehaviour
    {
        public Text scoreText;
        public GameObject userMark;
        public int team;
        public int score;

        public void Initialize(int team, bool isUserTeam)
        {
            this.team = team;
            if (userMark != null)
            {
                userMark.SetActive(isUserTeam);
            }
            ChangeScore(0);
        }

        /// <summary>
        /// Stores the score and, when a text is assigned, shows it as a plain number.
        /// </summary>
        public void ChangeScore(int score)
        {
            this.score = score;
            if (scoreText != null)
            {
                scoreText.text = score.ToString();
            }
        }
    }
}
