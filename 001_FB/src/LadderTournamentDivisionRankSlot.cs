/*
 * Fills one ladder ranking row with a player's rank, name, level and score.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 天梯段位排行的一行
/// </summary>
public class LadderTournamentDivisionRankSlot : MonoBehaviour
{
    public Text txt_rank;
    public Text txt_name;
    public Text txt_level;
    public Text txt_score;

    public void SetData(GameRankUser user, int rank)
    {
        // rank is zero-based: index 0 displays "1".
        txt_rank.text = (rank + 1).ToString();
        txt_name.text = user.name;
        txt_level.text = user.level.ToString();
        txt_score.text = user.score.ToString();
    }
}
