using UnityEngine;

/// <summary>
/// 比赛结果界面的一名球员位置（FE_GameMatchResult.matchCharacterSlot）
/// </summary>
public class MatchCharacterSlot : MonoBehaviour
{
}
