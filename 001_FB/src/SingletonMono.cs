/*
 * Generic MonoBehaviour singleton: Instance reuses the cached object, or the first scene object of
 * type T, or else creates a new GameObject with T added.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 单例：场景中没有时自动创建一个常驻物体挂载；销毁时调用 OnDispose
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    // Only an object created here is marked DontDestroyOnLoad; one found in the
                    // scene keeps its normal scene lifetime.
                    Object.DontDestroyOnLoad(obj);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    public static bool IsCreated()
    {
        return _instance != null;
    }

    protected virtual void OnDispose()
    {
    }

    protected virtual void OnDestroy()
    {
        OnDispose();
        // Only the live instance clears the cache, so destroying a duplicate leaves Instance
        // alone; subclasses overriding OnDestroy must call base.
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
