using UnityEngine;

namespace FB
{
    /// <summary>
    /// MonoBehaviour singleton: Instance is the scene's object of type T, found once and kept,
    /// or null while the scene holds none (callers test it, e.g. GameManager loads the stage
    /// scene only while Singleton&lt;Stage&gt;.Instance is null).
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Object.FindObjectOfType<T>();
                }
                return _instance;
            }
        }

        public static T instance
        {
            get { return Instance; }
        }

        protected void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
