/*
 * Static front end for asset loading that forwards almost every call to the ResourceManager
 * registered on AppFacade. It adds three things of its own. Text lookups check PublicDataManager's
 * local text and table dictionaries before the bundles. Image paths under
 * "assets/fblobby/res/images/" resolve to a sprite or texture inside one atlas prefab per folder.
 * AnimationClip arrays are cached per path until every bundle is unloaded together with its loaded
 * objects. Both synchronous methods and callback methods are offered; callback methods hand their
 * results over as an Object array.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using System;
using LuaInterface;

public class AssetBundleLoader
{

    /// <summary>
    /// Keyed by the exact path string. Entries persist until UnloadAllAssetBundles is called with
    /// unloadAllLoadedObjects set, which clears them.
    /// </summary>
    private static Dictionary<string, AnimationClip[]> m_animationCache = new Dictionary<string, AnimationClip[]>();

    public static void UnloadAsset(string abName, bool isThorough = false)
    {
    }

    public static void UnLoadAssetBundle()
    {

    }

    public static void UnloadAllAsset()
    {
    }

    public static void UnloadAllAssetBundles(bool unloadAllLoadedObjects = false)
    {
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").UnloadAllBundles(
            unloadAllLoadedObjects);
        // The clip arrays are dropped only together with loaded objects; with false, the cache
        // keeps returning the clips it already holds.
        if (unloadAllLoadedObjects)
            m_animationCache.Clear();
    }


    /// <summary>
    /// 加载资源
    /// </summary>
    /// <returns></returns>
    public static GameObject LoadPrefab(string path)
    {
        return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>(path);
    }

    public static void LoadPrefab(string path, System.Action<UnityEngine.Object[]> func, LuaInterface.LuaFunction lfunc = null, bool unloadBundle = false)
    {
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadPrefab(path, func, lfunc, unloadBundle);
    }

    public static T LoadAsset<T>(string path) where T : UnityEngine.Object
    {
        ResourceManager resMgr = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
        // Returns null instead of throwing when no ResourceManager is registered. Callers that
        // read the result at once, such as HeroDataManager.LoadHeroData, then fail on the null.
        if (resMgr != null)
        {
            return resMgr.LoadAsset<T>(path);
        }
        else
        {
            return null;
        }
    }

    public static void LoadAnimatorController(string path, Action<UnityEngine.Object[]> func, LuaInterface.LuaFunction lfunc = null, bool unloadBundle = false)
    {
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAnimatorController(path, func, lfunc,
            unloadBundle);
    }

    public static UnityEngine.Object LoadAssetWithType(string path, Type type)
    {
        return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAssetWithType(path, type);
    }

    public static T LoadAsset<T>(string abname, string assetname) where T : UnityEngine.Object
    {
        return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<T>(abname, assetname);
    }

    public static TextAsset LoadTextAsset(string path, string filename)
    {
        TextAsset tempTextAsset = null;
        // The extension is cut from the original filename and the result lowered again. Example:
        // "HeroData_C.csv" becomes "herodata_c.csv", the last '.' is at 10, so the key is
        // "herodata_c". A name such as ".csv" with its dot at index 0 keeps its whole text.
        string tempFilename = filename.ToLower();
        if (tempFilename.LastIndexOf('.') > 0)
        {
            tempFilename = filename.Substring(0, filename.LastIndexOf('.'));
        }
        tempFilename = tempFilename.ToLower();

        // A key present with a null value still matches here and triggers a load from the fixed
        // text bundle. The loaded asset is not written back to the dictionary, so every such call
        // loads it again.
        if (PublicDataManager.LocalTextData.TryGetValue(tempFilename, out tempTextAsset))
        {
            if (tempTextAsset == null)
            {
                tempTextAsset = AssetBundleLoader.LoadAsset<TextAsset>("assets/fblobby/text/text", path + filename);
            }
            return tempTextAsset;

        }
        else if (PublicDataManager.LocalTableData.TryGetValue(tempFilename, out tempTextAsset))
        {

            if (tempTextAsset == null)
            {
                tempTextAsset = AssetBundleLoader.LoadAsset<TextAsset>("assets/fblobby/text/tables", path + filename);
            }
            return tempTextAsset;
        }
        else
        {

            // Only names that neither local dictionary knows reach the ResourceManager, and they
            // are passed as path + filename.
            return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<TextAsset>((path + filename));

        }
    }

    public static void LoadTextAsset(string abName, string path, Action<UnityEngine.Object[]> func)
    {
        TextAsset tempTextAsset = null;
        // The key is the last segment after either '/' or '\\', without its extension and lowered.
        // Example: "assets/fblobby/text/tables/herodata_c.csv" gives "herodata_c".
        string tempFilename = path.Substring(path.LastIndexOf('/') + 1);
        tempFilename = tempFilename.Substring(tempFilename.LastIndexOf('\\') + 1);

        if (tempFilename.LastIndexOf('.') > 0)
        {
            tempFilename = tempFilename.Substring(0, tempFilename.LastIndexOf('.'));
        }


        tempFilename = tempFilename.ToLower();

        if (PublicDataManager.LocalTextData.TryGetValue(tempFilename, out tempTextAsset))
        {
            // On a local hit the callback runs before this method returns, with a one-element
            // array. That element is null if the bundle load also fails.
            var list = new List<UnityEngine.Object>();
            if (tempTextAsset == null)
            {
                tempTextAsset = AssetBundleLoader.LoadAsset<TextAsset>("assets/fblobby/text/text", path);
            }
            list.Add(tempTextAsset);
            if (func != null)
                func(list.ToArray());

        }
        else if (PublicDataManager.LocalTableData.TryGetValue(tempFilename, out tempTextAsset))
        {


            var list = new List<UnityEngine.Object>();
            if (tempTextAsset == null)
            {
                tempTextAsset = AssetBundleLoader.LoadAsset<TextAsset>("assets/fblobby/text/tables", path);
            }
            list.Add(tempTextAsset);
            if (func != null)
                func(list.ToArray());
        }
        else
        {

            // abName is used only on this fallback; local hits always load from the fixed "text"
            // or "tables" bundle names.
            AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadTextAsset((abName), path, func);

        }
    }

    public static void LoadTextAssetAll(string abName, Action<UnityEngine.Object[]> func)
    {
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadTextAssetAll(abName, func);
    }

    public static ResourceManager.AssetResourceRequest<UnityEngine.Object[]> LoadAllAssetAsync<T>(string path)
        where T : UnityEngine.Object
    {
        return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAssetAsync<T>(path);
    }

    public static T[] LoadAllAsset<T>(string path) where T : UnityEngine.Object
    {
        return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<T>(path);
    }
    /// <summary>
    /// The first result for a path is reused on later calls, including an empty array, until the
    /// cache is cleared by UnloadAllAssetBundles.
    /// </summary>
    public static AnimationClip[] LoadAllAnimationClipWithCache(string path)
    {
        // A null array returned by LoadAllAsset is cached the same way and returned for that path
        // until the cache is cleared.
        if (m_animationCache.ContainsKey(path))
        {
            return m_animationCache[path];
        }
        else
        {
            var anims = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<AnimationClip>(path);
            m_animationCache[path] = anims;

            return anims;
        }
    }


    public static void LoadSprite(string path, Action<UnityEngine.Object[]> func)
    {
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadSprite(path, func);
    }

    public static void LoadSprite(string path, UnityEngine.UI.Image sprite)
    {
        // Unity's overloaded != also treats a destroyed Image as null, so no load starts for it.
        if (sprite!=null)
        {
            LoadSpriteInternal(path, sprite);
        }
    }

    static void LoadSpriteInternal(string path, UnityEngine.UI.Image sprite)
    {
        // Atlas rule: the file name without extension selects a sprite inside a prefab named after
        // its folder. Example: "assets/fblobby/res/images/common/btn_ok.png" gives sprite "btn_ok"
        // in "assets/fblobby/res/images/common.prefab". Here the atlas path keeps the caller's
        // casing.
        if (path.StartsWith("assets/fblobby/res/images/", StringComparison.OrdinalIgnoreCase))
        {
            //use the atlas
            int index = path.LastIndexOf('/');
            // Split('.')[0] cuts at the first dot, so "icon.big.png" looks up "icon".
            string sprite_name = path.Substring(index + 1).Split('.')[0].ToLower();
            string atlas_path = (path.Substring(0, index)) + ".prefab";

            AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadSprite(atlas_path, objs =>
            {
                // The Image may be destroyed before the load finishes; Unity's bool conversion
                // reports that, and the result is then dropped.
                if (!sprite)
                    return;

                if (objs != null && objs.Length > 0)
                {
                    foreach (var obj in objs)
                    {
                        // The first sprite whose name matches without regard to case wins. If none
                        // matches, the Image is left unchanged and nothing is logged.
                        if (obj.name.ToLower().Equals(sprite_name, StringComparison.OrdinalIgnoreCase))
                        {
                            // The Image receives a new copy made by Instantiate, not the atlas's
                            // own Sprite object.
                            sprite.sprite = UnityEngine.Object.Instantiate(obj) as Sprite;
                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("sprite atlas loaded is empty : " + path);
                }
            });
        }
        else
        {
            AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadSprite(path, objs =>
            {
                if (!sprite)
                    return;

                if (objs != null && objs.Length > 0)
                {
                    // If the first object is not a Sprite, the cast yields null and the error
                    // below is logged.
                    sprite.sprite = UnityEngine.Object.Instantiate(objs[0]) as Sprite;
                    if (sprite.sprite == null)
                    {
                        Debug.LogError("single sprite loaded is null : " + path);
                    }
                }
            });
        }
    }

    public static Sprite LoadSprite(string path, bool dummy)
    {
        // The bool is not read; the call goes to the synchronous LoadSprite(string).
        return LoadSprite(path);
    }

    /// <summary>
    /// Synchronous: the lookup picks a Texture by file name, either from the folder's atlas prefab
    /// or, outside the images folder, from all Textures at the lowered path itself. Example:
    /// "assets/fblobby/ui/Bg.png" loads from "assets/fblobby/ui/bg.png" and looks for "bg". When no
    /// name matches, it logs and returns null.
    /// </summary>
    public static Texture LoadTexture(string path)
    {
        if (path.StartsWith("assets/fblobby/res/images/", StringComparison.OrdinalIgnoreCase))
        {
            //change to atlas
            int index = path.LastIndexOf('/');
            string sprite_name = path.Substring(index + 1).Split('.')[0].ToLower();
            // Unlike the callback sprite loader, the atlas path is lowered here.
            string atlas_path = (path.Substring(0, index)).ToLower() + ".prefab";
            var atlases = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<Texture>(atlas_path);
            foreach (var a in atlases)
            {
                if (a.name.ToLower().Equals(sprite_name, StringComparison.OrdinalIgnoreCase))
                {
                    return a;
                }
            }
            Debug.LogError("cannot load texture at path:" + path + ", atlas_path:" + atlas_path + ", name:" + sprite_name);
            return null;
        }
        int _index = path.LastIndexOf('/');
        string _sprite_name = path.Substring(_index + 1).Split('.')[0].ToLower();
        string __path = path.ToLower();
        var __atlases = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<Texture>(__path);
        foreach (var a in __atlases)
        {
            if (a.name.ToLower().Equals(_sprite_name, StringComparison.OrdinalIgnoreCase))
            {
                return a;
            }
        }
        Debug.LogError("cannot load texture at path :" + path + ", atlas_path:" + __path + ", name:" + _sprite_name);
        return null;
    }

    /// <summary>
    /// Same lookup as LoadTexture, but for Sprites. It returns the Sprite object from the loaded
    /// set itself, without the copy the callback overload makes.
    /// </summary>
    public static Sprite LoadSprite(string path)
    {
        if (path.StartsWith("assets/fblobby/res/images/", StringComparison.OrdinalIgnoreCase))
        {
            int index = path.LastIndexOf('/');
            string sprite_name = path.Substring(index + 1).Split('.')[0].ToLower();
            string atlas_path = (path.Substring(0, index)).ToLower() + ".prefab";

            var atlases = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<Sprite>(atlas_path);
            foreach (var a in atlases)
            {
                if (a.name.ToLower().Equals(sprite_name, StringComparison.OrdinalIgnoreCase))
                {
                    return a;
                }
            }
            Debug.LogError("cannot load sprite at path:" + path);
            return null;
        }
        int _index = path.LastIndexOf('/');
        string _sprite_name = path.Substring(_index + 1).Split('.')[0].ToLower();
        string __path = path.ToLower();

        var __atlases = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAllAsset<Sprite>(__path);
        foreach (var a in __atlases)
        {
            if (a.name.ToLower().Equals(_sprite_name, StringComparison.OrdinalIgnoreCase))
            {
                return a;
            }
        }
        Debug.LogError("cannot load sprite at path:" + path);
        return null;
    }

    public static void UnloadAtlas(string abName)
    {
    }



    /// <summary>
    /// The term is first turned into its translated string, which is then used as an asset name.
    /// LocalizationManager.FindAsset is tried first. When its result is missing or not a T, the
    /// I2.Loc ResourceManager lookup decides the result.
    /// </summary>
    public static T FindTranslatedObject<T>(string term) where T : UnityEngine.Object
    {
        string str = I2.Loc.LocalizationManager.GetTermTranslation(term);
        T pObject = I2.Loc.LocalizationManager.FindAsset(str) as T;
        if (pObject)
            return pObject;

        pObject = I2.Loc.ResourceManager.pInstance.GetAsset<T>(str);
        return pObject;
    }
    public static Sprite FindTranslatedSprite(string term)
    {
        return FindTranslatedObject<Sprite>(term);
    }
}
