using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 옵저버 스코어 창에 PointsTry 2/2 같이 나오게 만들 시 사용한 UI
/// </summary>
public class UIObserverResult : MonoBehaviour {

    /// <summary>
    /// Only holds the two text references. There is no logic in this class.
    /// </summary>
    public Text label;
    public Text value;

}
