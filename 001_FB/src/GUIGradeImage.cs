using UnityEngine;

/// <summary>
/// 评分等级图标（RewardAssist.assistGrade）
/// </summary>
public class GUIGradeImage : MonoBehaviour
{
}
