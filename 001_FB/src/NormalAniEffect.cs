/*
 * Sets up and plays up to four HOTween tweens on this object: Graphic colour alpha, local scale,
 * local position and RectTransform sizeDelta. Init builds one TweenParms per enabled kind from the
 * inspector fields: target, relative flag, ease and the shared delay. Play starts each enabled
 * tween either To or From its target. Init runs in Awake, so later field changes apply only after
 * Init is called again. The same TweenParms objects are reused on every Play.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class NormalAniEffect : AniEffect
{
    public bool isScaleAni,
                isAlphaAni,
                isPositionAni,
                isUISizeDeltaAni,
                isScaleAniRelative,
                isAlphaAniRelative,
                isPositionAniRelative,
                isUISizeDeltaAniRelative,
                isScaleFrom,
                isAlphaFrom,
                isPositionFrom,
                isUiSizeDeltaFrom;
                
    public Vector3 v3_ScaleAni,
                   v3_PositionAni;
    [Range(0, 1)]
    public float f_AlphaAni;
    public Vector2 v2_UISizeDeltaAni;

    public float duration_scale,
                 duration_alpha,
                 duration_position,
                 duration_uisizedelta;

    public EaseType scaleCurve,
                    alphaCurve,
                    positionCurve,
                    uiSizeDeltaCurve;

    private TweenParms scaleTweenParam,
                       alphaTweenParam,
                       positionTweenParam,
                       uiSizeDeltaTweenParam;

    /// <summary>
    /// Starts as this. Play switches it to the Graphic when alpha is enabled, so the "color"
    /// property resolves. Scale and position still use the same GameObject's transform.
    /// </summary>
    MonoBehaviour mono;

    private void Awake()
    {
        mono = this;
        Init();
    }

    public override void Init()
    {
        scaleTweenParam = new TweenParms();
        alphaTweenParam = new TweenParms();
        positionTweenParam = new TweenParms();
        uiSizeDeltaTweenParam = new TweenParms();

        if (isAlphaAni)
        {
            if (isAlphaAniRelative)
            {
                // Relative mode adds (0,0,0,f−1), so with f 0.3 an alpha of 1 becomes 0.3.
                alphaTweenParam.Prop("color", new Color(0, 0, 0, f_AlphaAni - 1), isAlphaAniRelative);
            }
            else
            {
                // Needs a Graphic here; keeps the RGB read at Init time and replaces only alpha.
                Color targetColor = this.GetComponent<Graphic>().color;
                targetColor.a = f_AlphaAni;
                alphaTweenParam.Prop("color", targetColor, isAlphaAniRelative);
            }
            alphaTweenParam.Ease(alphaCurve);
            alphaTweenParam.Delay(delay);
        }

        if (isScaleAni)
        {
            scaleTweenParam.Prop("localScale", v3_ScaleAni, isScaleAniRelative);
            scaleTweenParam.Ease(scaleCurve);
            scaleTweenParam.Delay(delay);
        }

        if (isPositionAni)
        {
            positionTweenParam.Prop("localPosition", v3_PositionAni, isPositionAniRelative);
            positionTweenParam.Ease(positionCurve);
            positionTweenParam.Delay(delay);
        }

        if (isUISizeDeltaAni)
        {
            uiSizeDeltaTweenParam.Prop("sizeDelta", v2_UISizeDeltaAni, isUISizeDeltaAniRelative);
            uiSizeDeltaTweenParam.Ease(uiSizeDeltaCurve);
            uiSizeDeltaTweenParam.Delay(delay);
        }
    }

    /// <summary>
    /// The base Play runs first with the completion callback before any tween starts.
    /// </summary>
    public override void Play(System.Action actionDone = null)
    {
        base.Play(actionDone);
        if (isAlphaAni)
        {

            GetGraphic();
            if (isAlphaFrom)
            {
                // From starts at the target values and animates back to the current ones.
                HOTween.From(mono, duration_alpha, alphaTweenParam);
            }
            else
            {
                HOTween.To(mono, duration_alpha, alphaTweenParam);
            }
        }
        if (isScaleAni)
        {
            if (isScaleFrom)
            {
                HOTween.From(mono.transform, duration_scale, scaleTweenParam);
            }
            else
            {
                HOTween.To(mono.transform, duration_scale, scaleTweenParam);
            }
        }
        if (isPositionAni)
        {
            if (isPositionFrom)
            {
                HOTween.From(mono.transform, duration_position, positionTweenParam);
            }
            else
            {
                HOTween.To(mono.transform, duration_position, positionTweenParam);
            }
        }
        if (isUISizeDeltaAni)
        {
            if (isUiSizeDeltaFrom)
            {
                // The RectTransform is looked up on each call.
                HOTween.From(GetRectTransform(), duration_uisizedelta, uiSizeDeltaTweenParam);
            }
            else
            {
                HOTween.To(GetRectTransform(), duration_uisizedelta, uiSizeDeltaTweenParam);
            }
        }
    }

    public void GetGraphic()
    {
        mono = this.GetComponent<Graphic>();
    }
    public RectTransform GetRectTransform()
    {
        return this.GetComponent<RectTransform>();
    }
}
