/*
 * Shows a countdown element and tweens its scale to normal with HOTween over duration seconds,
 * starting from double size or from zero. Both public entry points share Play.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 比赛开始前的倒数数字 / "GO"：显示并播放缩放（或淡入）动画，hideAfter 为 true 时播放完隐藏
/// </summary>
public class GameReadyGo : MonoBehaviour
{
    public float duration = 0.8f;

    public void SetTweenStart(bool show, bool hideAfter)
    {
        // Starts at 2x and shrinks to 1.
        Play(show, hideAfter, new Vector3(2f, 2f, 2f));
    }

    public void SetTweenScaleStart(bool show, bool hideAfter)
    {
        Play(show, hideAfter, Vector3.zero);
    }

    public void Reset()
    {
        gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }

    void Play(bool show, bool hideAfter, Vector3 from)
    {
        gameObject.SetActive(show);
        // With show false the object is only deactivated, and no tween starts.
        if (!show) return;
        transform.localScale = from;
        // EaseOutBack overshoots 1 slightly before settling.
        HOTween.To(transform, duration, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack)
            .OnComplete(() => { if (hideAfter) gameObject.SetActive(false); }));
    }
}
