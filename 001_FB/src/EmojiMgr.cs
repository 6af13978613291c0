using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using LuaInterface;

public class EmojiMgr
{
    private EmojiMgr()
    {

    }
    public class EmojiInfo
    {
        public string id;
        public List<string> frameNames = new List<string>();
        public UnityEngine.Vector2 size = new UnityEngine.Vector2();
    }
    public class EmojiSpriteInfo
    {
        public Sprite sprite;
        public int w;
        public int h;
    }
    public struct EmojiMetaInfo
    {
        public int x;
        public int y;
        public int w;
        public int h;
    }

    public static EmojiMgr instance = new EmojiMgr();

    public static Dictionary<string, EmojiMgr.EmojiMetaInfo> emojiMetaInfoDict = new Dictionary<string, EmojiMetaInfo>();
    public static Dictionary<string, Vector2> textureMetaInfoDict = new Dictionary<string, Vector2>();
    //对应一个ID
    public static Dictionary<string, EmojiInfo> emojiDict = new Dictionary<string, EmojiInfo>();
    //对应 #1,#2 / #50...这种格式
    public static Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> defaultSpriteDict = new Dictionary<string, Sprite>();

    private static LuaFunction m_Hook_Init = null;
    private static LuaFunction m_Fix_Init = null;
    private static LuaFunction m_Hook_HasEmoji = null;
    private static LuaFunction m_Fix_HasEmoji = null;
    private static LuaFunction m_Hook_GetSize = null;
    private static LuaFunction m_Fix_GetSize = null;
    private static LuaFunction m_Hook_GetEmojiInfo = null;
    private static LuaFunction m_Fix_GetEmojiInfo = null;
    private static LuaFunction m_Hook_GetSprite = null;
    private static LuaFunction m_Fix_GetSprite = null;
    private static LuaFunction m_Hook_GetDefaultSprite = null;
    private static LuaFunction m_Fix_GetDefaultSprite = null;

    // 初始化表情
    public static void Init(Action cb = null)
    {
        if (m_Hook_Init != null)
        {
            m_Hook_Init.Call();
            return;
        }
        if (m_Fix_Init != null)
        {
            m_Fix_Init.Call();
        }
        if (PublicDataManager.AllEmojiIDs.Count > 0)
        {
            if (cb != null)
                cb();
            return;
        }

        string path = null;
#if UNITY_EDITOR
        path = "assets/fblobby/text/text";
#else
        path = AssetBundlePath.textFilesRelativePath;
#endif

        AssetBundleLoader.LoadTextAssetAll(path, delegate (UnityEngine.Object[] objs) 
        {
            if (objs.Length > 0)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    var t = objs[i] as TextAsset;
                    int result = 0;
                    if (Int32.TryParse(t.name, out result))
                    {
                        //PublicDataManager.AllEmojiIDs includs info like: "0","1","2", "10","11","12"
                        PublicDataManager.AllEmojiIDs.Add(t.name.ToLower());
                    }
                }
            }
#if UNITY_EDITOR
            AssetBundleLoader.UnloadAsset("table", false);
#endif
            if (cb != null)
                cb();
        });
    }

    public static bool HasEmoji(string id)
    {
        if (m_Hook_HasEmoji != null)
        {
            return Convert.ToBoolean(m_Hook_HasEmoji.Call(new object[] { id })[0]);
        }
        if (m_Fix_HasEmoji != null)
        {
            m_Fix_HasEmoji.Call(new object[] { id });
        }
        if (PublicDataManager.AllEmojiIDs.Count > 0 && !PublicDataManager.AllEmojiIDs.Contains(id.Replace("#", string.Empty)))
            return false;

        EmojiMgr.EmojiInfo info = EmojiMgr.GetEmojiInfo(id);
        if (info == null)
        {
            return false;
        }
        return true;
    }

    public static Vector2 GetSize(string id)
    {
        if (m_Hook_GetSize != null)
        {
            return (Vector2)m_Hook_GetSize.Call(new object[] { id })[0];
        }
        if (m_Fix_GetSize != null)
        {
            m_Fix_GetSize.Call(new object[] { id });
        }
        EmojiMgr.EmojiInfo info = EmojiMgr.GetEmojiInfo(id);
        if (info == null)
        {
            return new Vector2();
        }
        return info.size;
    }

    //这个方法是关键
    public static EmojiMgr.EmojiInfo GetEmojiInfo(string id)
    {
        if (m_Hook_GetEmojiInfo != null)
        {
            return m_Hook_GetEmojiInfo.Call(new object[] { id })[0] as EmojiMgr.EmojiInfo;
        }
        if (m_Fix_GetEmojiInfo != null)
        {
            m_Fix_GetEmojiInfo.Call(new object[] { id });
        }
        if (EmojiMgr.emojiDict.ContainsKey(id))
        {
            return EmojiMgr.emojiDict[id];
        }

        TextAsset textAsset = null;
#if UNITY_EDITOR
        textAsset = AssetBundleLoader.LoadTextAsset("text", id + ".txt");
#else
		textAsset = UnityEngine.Resources.Load<TextAsset>(AssetBundlePath.textFilesRelativePath + id);
#endif

        if (textAsset == null)
        {
            Debug.LogWarning("EmojiMgr.GetEmojiInfo:textAsset == null for " + id);
            return null;
        }

        EmojiInfo info = new EmojiInfo();
        info.size.x = 0;
        info.size.y = 0;
        info.id = id;
        JsonData json = JsonMapper.ToObject(textAsset.text);
        if (CommonFunc.CheckJsonDataHasKey(json, "frames"))
        {
            JsonData frames = json["frames"];
            List<string> sprites = frames.Keys.ToList<string>();
            for (int i = 0; i < sprites.Count; i++)
            {
                info.frameNames.Add(sprites[i]);

                JsonData sprite = frames[sprites[i]];
                if (CommonFunc.CheckJsonDataHasKey(sprite, "frame"))
                {
                    JsonData pos = sprite["frame"];
                    int width = 0;
                    if (CommonFunc.CheckJsonDataHasKey(pos, "w"))
                    {
                        width = CommonFunc.ParseIntFromString(pos, "w");
                        if (width > info.size.x)
                        {
                            info.size.x = width;
                        }
                    }
                    int height = 0;
                    if (CommonFunc.CheckJsonDataHasKey(pos, "h"))
                    {
                        height = CommonFunc.ParseIntFromString(pos, "h");
                        if (height > info.size.y)
                        {
                            info.size.y = height;
                        }
                    }
                    int x = 0;
                    if (CommonFunc.CheckJsonDataHasKey(pos, "x"))
                    {
                        x = CommonFunc.ParseIntFromString(pos, "x");
                    }
                    int y = 0;
                    if (CommonFunc.CheckJsonDataHasKey(pos, "y"))
                    {
                        y = CommonFunc.ParseIntFromString(pos, "y");
                    }
                    EmojiMgr.EmojiMetaInfo emojiMetaInfo;
                    emojiMetaInfo.x = x;
                    emojiMetaInfo.y = y;
                    emojiMetaInfo.w = width;
                    emojiMetaInfo.h = height;
                    EmojiMgr.emojiMetaInfoDict.Add(sprites[i], emojiMetaInfo);
                }
            }
        }

        if (CommonFunc.CheckJsonDataHasKey(json, "meta"))
        {
            JsonData meta = json["meta"];
            if (CommonFunc.CheckJsonDataHasKey(meta, "size"))
            {
                JsonData size = meta["size"];
                int w = 0;
                if (CommonFunc.CheckJsonDataHasKey(size, "w"))
                {
                    w = CommonFunc.ParseIntFromString(size, "w");
                }
                int h = 0;
                if (CommonFunc.CheckJsonDataHasKey(size, "h"))
                {
                    h = CommonFunc.ParseIntFromString(size, "h");
                }
                EmojiMgr.textureMetaInfoDict.Add(id, new Vector2(w, h));
            }
        }
        Debug.LogWarning("xxxxx GetEmojiInfo id:" + id + ", size:" + info.size.ToString());

        EmojiMgr.emojiDict.Add(id, info);
        return info;
    }


    // key:  带#1, #2, ...
    public static Sprite GetSprite(string id, string spriteName)
    {
        if (m_Hook_GetSprite != null)
        {
            return m_Hook_GetSprite.Call(new object[] { id, spriteName })[0] as Sprite;
        }
        if (m_Fix_GetSprite != null)
        {
            m_Fix_GetSprite.Call(new object[] { id, spriteName });
        }
        //除去Hero_1, Hero_50, Hero_100..有重复情况，其他图片没有重复，所以可以用sprite本身的名字作为Dictionary的Key。
        if (EmojiMgr.spriteDict.ContainsKey(spriteName))
        {
            return EmojiMgr.spriteDict[spriteName];
        }

        if (!EmojiMgr.textureMetaInfoDict.ContainsKey(id))
        {
            Debug.LogWarning("No meta info for texture:" + id);
            return null;
        }
        if (!EmojiMgr.emojiMetaInfoDict.ContainsKey(spriteName))
        {
            Debug.LogWarning("No meta info for emoji:" + spriteName);
            return null;
        }
        int fullHight = (int)EmojiMgr.textureMetaInfoDict[id].y;
        EmojiMgr.EmojiMetaInfo smallEmojiMeta = EmojiMgr.emojiMetaInfoDict[spriteName];
        Texture2D texture = AssetBundleLoader.LoadTexture("assets/fblobby/res/images/emoji/" + id + ".png") as Texture2D;

        Sprite result = null;
        try
        {
            result = UnityEngine.Sprite.Create(texture, new Rect(smallEmojiMeta.x, fullHight - (smallEmojiMeta.y + smallEmojiMeta.h), smallEmojiMeta.w, smallEmojiMeta.h), new Vector2(0.5f, 0.5f));
        }
        catch (Exception e)
        {
            Debug.LogError("GetSprite for " + id + ", spriteName:" + spriteName + ", exception:" + e.ToString());
        }

        EmojiMgr.spriteDict[spriteName] = result;
        return result;
    }


    public static Sprite GetDefaultSprite(string id)
    {
        if (m_Hook_GetDefaultSprite != null)
        {
            return m_Hook_GetDefaultSprite.Call(new object[] { id })[0] as Sprite;
        }
        if (m_Fix_GetDefaultSprite != null)
        {
            m_Fix_GetDefaultSprite.Call(new object[] { id });
        }
        if (EmojiMgr.defaultSpriteDict.ContainsKey(id))
        {
            return EmojiMgr.defaultSpriteDict[id];
        }

        EmojiMgr.EmojiInfo info = EmojiMgr.GetEmojiInfo(id);
        if (info == null)
        {
            Debug.LogWarning("GetDefaultSprite failed for " + id);
            return null;
        }
        if (info.frameNames.Count == 0)
        {
            Debug.LogWarning("GetDefaultSprite failed for " + id + " with 0 frames");
            return null;
        }
        Sprite sp = EmojiMgr.GetSprite(id, info.frameNames[0]);
        if (sp == null)
        {
            Debug.LogWarning("GetDefaultSprite failed for " + id + " with sprite name:" + info.frameNames[0]);
            return null;
        }
        return sp;
    }

}
