/*
 * A lazily created singleton. Load copies the userpro text asset from LocalTextData through
 * CommonFunc.ReadStringHandle into content, and uses an empty string when the asset is absent or
 * null.
 */
using UnityEngine;

/// <summary>
/// 用户协议文本（文本包中的 userpro）
/// </summary>
public class UserProData
{
    public const string TextName = "userpro";
    static UserProData _instance;
    public static UserProData instance
    {
        get { return _instance ?? (_instance = new UserProData()); }
    }

    public string content = string.Empty;

    public void Load()
    {
        TextAsset text;
        content = PublicDataManager.LocalTextData.TryGetValue(TextName, out text) && text != null ? CommonFunc.ReadStringHandle(text.text) : string.Empty;
    }
}
