using UnityEngine;

namespace FB
{
    /// <summary>A spot on the court the tutorial's user must reach: each entry progresses the lesson's task until it is complete.</summary>
    public class TutorialTriggerObject : MonoBehaviour
    {
        public GameObject model;
        public ParticleSystem particle;
        public TutorialBehaviour tutorialBehaviour;
        public bool isComplete;

        void OnTriggerEnter(Collider other)
        {
            Character character = other.GetComponentInParent<Character>();
            if (!isComplete && character != null && character == Character.user && tutorialBehaviour != null)
            {
                tutorialBehaviour.ProgressTask(0);
            }
        }
    }
}
