using UnityEngine;

namespace FB
{
    /// <summary>
    /// MonoBehaviour singleton: Instance finds the scene's object of type T, or creates one on a
    /// new GameObject named after the type.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
