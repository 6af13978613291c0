using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅通用函数：服务器JSON（数值多以字符串下发）的读取、UI置灰/透明、HOTween按ID播放等
/// </summary>
public static class CommonFunc
{
    public static int webViewDay;
    public static Action<int> finishWebViewCallBack;

    #region Json
    public static bool CheckJsonDataHasKey(JsonData data, string key)
    {
        return data != null && data.IsObject && ((IDictionary)data).Contains(key);
    }

    public static JsonData ParseJsonData(JsonData data, string key)
    {
        return CheckJsonDataHasKey(data, key) ? data[key] : null;
    }

    public static string ParseStringFromJsonData(JsonData data, string key)
    {
        JsonData v = ParseJsonData(data, key);
        return v == null ? string.Empty : v.IsString ? (string)v : v.ToString();
    }

    public static int ParseIntFromString(JsonData data, string key)
    {
        string v = ParseStringFromJsonData(data, key);
        int i;
        return int.TryParse(v, out i) ? i : (int)ParseFloatFromString(data, key);
    }

    public static long ParseLongFromString(JsonData data, string key)
    {
        long l;
        long.TryParse(ParseStringFromJsonData(data, key), out l);
        return l;
    }

    public static float ParseFloatFromString(JsonData data, string key)
    {
        float f;
        float.TryParse(ParseStringFromJsonData(data, key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f);
        return f;
    }

    public static bool ParseBoolFromString(JsonData data, string key)
    {
        string v = ParseStringFromJsonData(data, key);
        return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
    }
    #endregion

    #region String
    /// <summary>
    /// 服务器/表格中的转义换行 "\n" 转成真正的换行
    /// </summary>
    public static string ReadStringHandle(string str)
    {
        return string.IsNullOrEmpty(str) ? string.Empty : str.Replace("\\n", "\n");
    }

    public static string ReadTabHandle(string str)
    {
        return string.IsNullOrEmpty(str) ? string.Empty : str.Replace("\\t", "\t");
    }

    /// <summary>
    /// 普通空格换成不换行空格，避免Text在空格处自动断行
    /// </summary>
    public static string ReadNonBreakingSpaceHandle(string str)
    {
        return string.IsNullOrEmpty(str) ? string.Empty : str.Replace(" ", "\u00A0");
    }

    /// <summary>
    /// 每段首行缩进两个全角空格
    /// </summary>
    public static string AddTextIntent(string str)
    {
        if (string.IsNullOrEmpty(str)) return string.Empty;
        return "\u3000\u3000" + str.Replace("\n", "\n\u3000\u3000");
    }

    /// <summary>
    /// 字符长度：中文等非ASCII字符算2，ASCII算1
    /// </summary>
    public static int CheckStringLength(string str)
    {
        int len = 0;
        if (str == null) return 0;
        foreach (char c in str) len += c < 128 ? 1 : 2;
        return len;
    }

    public static string FixInputString(string str)
    {
        if (string.IsNullOrEmpty(str)) return string.Empty;
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            if (!char.IsControl(c) && !char.IsSurrogate(c)) sb.Append(c);
        }
        return sb.ToString().Trim();
    }

    /// <summary>
    /// 超出宽度的文本截断并加省略号
    /// </summary>
    public static string StringEllipsis(Text text, int maxWidth, string ellipsis)
    {
        string str = text.text;
        if (string.IsNullOrEmpty(str)) return string.Empty;
        int fontSize = Mathf.Max(text.fontSize, 1);
        int width = 0;
        for (int i = 0; i < str.Length; i++)
        {
            width += str[i] < 128 ? fontSize / 2 : fontSize;
            if (width > maxWidth) return str.Substring(0, i) + ellipsis;
        }
        return str;
    }

    public static string PingValueColor(int ping)
    {
        if (ping < 100) return "<color=#3DE03D>{0}</color>";
        if (ping < 300) return "<color=#FFDC62>{0}</color>";
        return "<color=#FF4040>{0}</color>";
    }

    public static int SortFunInt1(int a, int b)
    {
        return a.CompareTo(b);
    }
    #endregion

    #region UI
    public static void SetGrey(Transform tr, bool grey)
    {
        if (tr == null) return;
        foreach (Graphic g in tr.GetComponentsInChildren<Graphic>(true))
        {
            g.color = grey ? new Color(0.5f, 0.5f, 0.5f, g.color.a) : new Color(1f, 1f, 1f, g.color.a);
        }
    }

    public static void ChangeAlpha(Transform tr, float alpha)
    {
        if (tr == null) return;
        foreach (Graphic g in tr.GetComponentsInChildren<Graphic>(true))
        {
            Color c = g.color;
            c.a = alpha;
            g.color = c;
        }
    }

    public static void SetMask(GameObject obj, float alpha)
    {
        ChangeAlpha(obj.transform, alpha);
    }

    public static void ReturnColor(GameObject obj)
    {
        ChangeAlpha(obj.transform, 1f);
    }

    /// <summary>
    /// "RRGGBB" 或 "RRGGBBAA"
    /// </summary>
    public static Color HexToColor(string hex)
    {
        uint v = Convert.ToUInt32(hex, 16);
        if (hex.Length <= 6) v = (v << 8) | 0xFF;
        return new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
    }

    /// <summary>
    /// 文本颜色、描边颜色、阴影颜色
    /// </summary>
    public static void ChangeTextColor(Text text, string color, string outline, string shadow)
    {
        text.color = HexToColor(color);
        UnityEngine.UI.Outline o = text.GetComponent<UnityEngine.UI.Outline>();
        if (o != null) o.effectColor = HexToColor(outline);
        UnityEngine.UI.Shadow s = text.GetComponent<UnityEngine.UI.Shadow>();
        if (s != null && s != o) s.effectColor = HexToColor(shadow);
    }

    public static void ChangeImgColor(Image img, Color color)
    {
        img.color = color;
    }

    public static void LoadHeadFrame(Image img, int frame)
    {
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/headframe/frame_{0}.png", frame), img);
    }

    public static void SetUserGTitle(int gTitle, Image img, Action<bool> callback)
    {
        bool show = gTitle > 0;
        img.gameObject.SetActive(show);
        if (show)
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/gtitle/gtitle_{0}.png", gTitle), img);
        }
        if (callback != null) callback(show);
    }

    /// <summary>
    /// 段位小图标及段位星级数字图标
    /// </summary>
    public static void ChangeLittleRankIcon(Image rankImg, Image numImg, DivisionData data)
    {
        if (data == null) return;
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_{0}_00.png", data.icon + 1), rankImg);
        SetRankNum(numImg, data);
    }

    public static void ChangeLargeRankIcon(Image rankImg, Image numImg, DivisionData data)
    {
        if (data == null) return;
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_b_{0}.png", data.icon), rankImg);
        SetRankNum(numImg, data);
    }

    static void SetRankNum(Image numImg, DivisionData data)
    {
        if (numImg == null) return;
        numImg.gameObject.SetActive(data.star > 0);
        if (data.star > 0)
        {
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res2/images/gamerankstar/ball_{0}", data.star), numImg);
        }
    }

    public static void ShowFloatEffect(string msg)
    {
        if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
        {
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(msg, 0.5f, 1, false);
        }
    }

    public static void SetLayer(GameObject obj, int layer)
    {
        foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layer;
        }
    }

    public static Transform FindChild(string name, Transform parent)
    {
        if (parent.name == name) return parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = FindChild(name, parent.GetChild(i));
            if (t != null) return t;
        }
        return null;
    }

    public static Transform FindChildByName(GameObject obj, string name)
    {
        return FindChild(name, obj.transform);
    }

    public static T FindChildComponent<T>(Transform parent) where T : Component
    {
        return parent.GetComponentInChildren<T>(true);
    }
    #endregion

    #region Tween
    /// <summary>
    /// 按ID重播编辑器里配置的HOTween动画；三个回调在这些动画全部播放完时依次调用，owner 被销毁后不再回调
    /// </summary>
    public static void HOTweenRestartById(string id, Action onComplete = null, Action onStepComplete = null, Action onAllComplete = null, MonoBehaviour owner = null)
    {
        HOTween.Restart(id);
        if (onComplete == null && onStepComplete == null && onAllComplete == null) return;
        List<IHOTweenComponent> tweens = HOTween.GetTweensById(id, false);
        int left = tweens.Count;
        TweenDelegate.TweenCallback done = () =>
        {
            if (--left > 0 || (owner != null && !owner)) return;
            if (onComplete != null) onComplete();
            if (onStepComplete != null) onStepComplete();
            if (onAllComplete != null) onAllComplete();
        };
        if (left == 0)
        {
            left = 1;
            done();
            return;
        }
        foreach (IHOTweenComponent t in tweens)
        {
            ((ABSTweenComponent)t).ApplyCallback(CallbackType.OnComplete, done);
        }
    }

    /// <summary>
    /// 只重播某个 HOTweenComponent 生成的、ID 为 id 的动画（owner 被销毁后不再播放）
    /// </summary>
    public static void HOTweenRestartById(MonoBehaviour owner, List<Tweener> tweeners, string id)
    {
        if (owner == null || !owner || tweeners == null) return;
        foreach (Tweener t in tweeners)
        {
            if (t.id == id) t.Restart();
        }
    }

    public static void HOTweenStopByID(string id)
    {
        HOTween.Kill(id);
    }

    public static void HOTweenPauseByID(string id)
    {
        HOTween.Pause(id);
    }

    /// <summary>
    /// 依次播放进入/退出的两组动画（第一组结束后播放第二组）
    /// </summary>
    public static void DoTween(string id, string colId)
    {
        HOTweenRestartById(id, () => HOTweenRestartById(colId));
    }

    /// <summary>
    /// 从 x 偏移处滑入到原位置
    /// </summary>
    public static void AddTweenAnimation(Transform target, float x, float y)
    {
        Vector3 pos = target.localPosition;
        target.localPosition = new Vector3(pos.x + x, y, pos.z);
        HOTween.To(target, 0.3f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseOutQuad));
    }

    public static void AddTweenAnimationHorizontal(Transform target, float x, float y)
    {
        Vector3 pos = target.localPosition;
        target.localPosition = new Vector3(x, pos.y, pos.z);
        HOTween.To(target, 0.3f, new TweenParms().Prop("localPosition", new Vector3(y, pos.y, pos.z)).Ease(EaseType.EaseOutQuad));
    }
    #endregion

    #region Share
    public static Texture2D CreateTexture2D(Rect rect)
    {
        return new Texture2D((int)rect.width, (int)rect.height);
    }

    /// <summary>
    /// 截取屏幕区域保存为jpg后回调
    /// </summary>
    public static IEnumerator CaptureByRect(string path, Texture2D tex, Rect rect, Action callback)
    {
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        System.IO.File.WriteAllBytes(path, tex.EncodeToJPG());
        if (callback != null) callback();
    }

    public static Texture2D CreateQRCode()
    {
        return new Texture2D(256, 256);
    }
    #endregion
}
