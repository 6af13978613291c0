/*
 * On Start, toggles two configured object lists once: everything in deactiveWhenDone is hidden,
 * then everything in activeWhenDone is shown.
 */
using UnityEngine;
namespace L10.Engine
{
    public class CSplash : MonoBehaviour
    {
        public static string WWW_PREFIX = string.Empty;
		
		public GameObject[] activeWhenDone;
		public GameObject[] deactiveWhenDone;
        public string movieTexutreName;
        public Camera cam;
		
		private bool gameLaunched = false;
        public float maxTime = 5f;   
		
		void Start()
		{
			LaunchGame();
		}
		
	    void LaunchGame()
		{
		    // The flag makes LaunchGame run only once; deactivation precedes activation, so an
		    // object in both lists ends active.
		    if (!gameLaunched)
            {
                gameLaunched = true;
                foreach (GameObject obj in deactiveWhenDone)
                {
                    obj.SetActive(false);
                }

                foreach (GameObject obj in activeWhenDone)
                {
                    obj.SetActive(true);
                }
            }
		}
    }
}
