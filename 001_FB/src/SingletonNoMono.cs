/// <summary>
/// 普通类单例
/// </summary>
public class SingletonNoMono<T> where T : SingletonNoMono<T>, new()
{
    static T _instance;

    /// <summary>
    /// Created with new T() on first access and kept afterwards; nothing in this class ever resets
    /// it.
    /// </summary>
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
