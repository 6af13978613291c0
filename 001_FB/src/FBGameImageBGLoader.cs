/*
 * Keeps the lobby background image reachable through a static instance. SetBG loads the sprite
 * named after the current UI context and falls back to the default sprite.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅背景图：界面打开/关闭时按当前界面名换背景（assets/fblobby/res/unpackedimages/bg/&lt;界面名&gt;.png，没有时用 default）
/// </summary>
public class FBGameImageBGLoader : MonoBehaviour
{
    public static FBGameImageBGLoader instance;
    public Image bg;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void SetBG()
    {
        UIContext context = UIContextMgr.GetCurrentUIContext();
        // With no current context, the name used is the default one.
        string name = context != null ? context.name : "default";
        Sprite sp = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/bg/{0}.png", name));
        // When the named sprite cannot be loaded, the default path is tried instead.
        if (!sp) sp = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/bg/default.png");
        bg.sprite = sp;
    }
}
