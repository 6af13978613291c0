/*
 * Lazily creates one persistent overlay and loads its view prefab through AssetBundleLoader. Show
 * turns the view on and restarts a Hide timer, and Hide stops that timer. DestroySelf clears the
 * static instance, so the next access builds a fresh overlay.
 */
using UnityEngine;

/// <summary>
/// 网络请求时的全屏等待遮罩。Show(超时秒数)后到时自动隐藏；切换场景前 DestroySelf
/// </summary>
public class LoadingUI : MonoBehaviour
{
    public const string PrefabPath = "assets/fblobby/res/prefab/popwin/popwini/LoadingUI.prefab";
    static LoadingUI _instance;
    GameObject view;

    public static LoadingUI Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("LoadingUI");
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<LoadingUI>();
                AssetBundleLoader.LoadPrefab(PrefabPath, (objs) =>
                {
                    if (_instance != null && objs != null && objs.Length > 0 && objs[0] != null)
                    {
                        _instance.view = Instantiate(objs[0]) as GameObject;
                        _instance.view.transform.SetParent(_instance.transform);
                        // If Show ran before the prefab arrived, a pending Hide invoke means the
                        // overlay should be visible, so the new view starts active only in that
                        // case.
                        _instance.view.SetActive(_instance.IsInvoking("Hide"));
                    }
                }, null, false);
            }
            return _instance;
        }
    }

    public void Show(float timeout)
    {
        if (view != null) view.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", timeout);
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        if (view != null) view.SetActive(false);
    }

    public void DestroySelf()
    {
        if (_instance == this) _instance = null;
        Destroy(gameObject);
    }
}
