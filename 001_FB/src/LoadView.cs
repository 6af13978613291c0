using UnityEngine;

/// <summary>
/// 标题界面的资源加载进度界面，由 FBGameTitleStart 显示/隐藏
/// </summary>
public class LoadView : MonoBehaviour
{
}
