/*
 * Keeps a UI marker at the position YZero returns for its character's position each frame, and
 * hides itself if no character is assigned when Awake runs.
 */
using UnityEngine;

using UnityEngine.UI;

namespace FB
{
    public class UIObject : MonoBehaviour
    {
        public Character character;			
        private Transform transform;		
        public GameObject feverAlarm;      


        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake ()
        {
            // This field hides the inherited transform property, so the Transform is cached once
            // here.
            transform = GetComponent <Transform> ();

            if (character == null) 
            {
                gameObject.SetActive (false);
            }

            // The fever alarm always starts hidden.
            if (feverAlarm.activeSelf) 
            {
                feverAlarm.SetActive (false);
            }

        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            if (character != null) 
            {		
                transform.position = character.position.YZero ();	
            }			
        }			

    }
}
