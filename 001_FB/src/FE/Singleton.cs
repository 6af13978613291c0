using UnityEngine;

namespace FE
{
    /// <summary>
    /// 场景中的 MonoBehaviour 单例（取场景里已有的那个）
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
