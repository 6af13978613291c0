/*
 * Drives the basic training screen. Awake caches the animators, audio source and countdown Text
 * and hides the panel and countdown. Initialize builds the menu from the behaviour bundle, takes
 * the play controls and shows this UI while hiding objectsThatWantToHide. OnEnter and OnExit
 * switch between the menu and a drill's task list, and PlayParticleSystem shows a success or fail
 * effect with a sound and hides it after length seconds. Initialize must run before OnExit, which
 * uses the control it stores.
 */
namespace FB
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIBasicTrainingController : MonoBehaviour
    {
        private UIControl control;
        private AudioSource audioSource;
        private Animator failAnimator;
        private Animator successAnimator;
        [Header("UI Components")]
        public UIBasicTrainingMenu basicTrainingMenu;
        public UIBasicTrainingTask basicTrainingTask;
        public UIBasicTrainingDialogue basicTrainingDialogue;
        public UIBasicTrainingIndicator basicTrainingIndicator;
        public GameObject panel;
        [Header("Countdown")]
        public GameObject countdown;
        public Vector3 offset;
        [HideInInspector]
        public Text countdownText;
        [Header("Success OR Fail")]
        public GameObject success;
        public GameObject fail;
        [Header("Button")]
        public GameObject buttonHighlight;
        public Button exitButton;
        [Header("Option")]
        public GameObject[] objectsThatWantToHide;
        [Header("Sound")]
        public AudioClip[] audioClips;
        [Header("Animation")]
        public float length = 1.5f;

        public UIBasicTrainingController()
        {
        }

        private void Awake()
        {
            this.failAnimator = this.fail.GetComponent<Animator>();
            this.successAnimator = this.success.GetComponent<Animator>();
            this.audioSource = base.GetComponent<AudioSource>();
            this.panel.SetActive(false);
            this.countdown.gameObject.SetActive(false);
            this.countdownText = this.countdown.GetComponentInChildren<Text>();
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool Initialize(Dictionary<CharacterBehaviour.ID, BasicTrainingBehaviour> trainingBehaviourBundle)
        {
            this.basicTrainingMenu.CreateMenuItem(trainingBehaviourBundle);
            this.control = Singleton<GameManager>.Instance.ui.plays.controls;
            this.SetUIObjects(true);
            return true;
        }

        public void OnEnter(BasicTrainingBehaviour trainingBehaviour)
        {
            // A behaviour whose charBehavID is None shows the menu and hides the task-list button;
            // any other id does the reverse.
            this.basicTrainingTask.toListbutton.gameObject.SetActive(trainingBehaviour.charBehavID != CharacterBehaviour.ID.None);
            this.basicTrainingTask.GenerateTask(trainingBehaviour);
            this.basicTrainingMenu.gameObject.SetActive(trainingBehaviour.charBehavID == CharacterBehaviour.ID.None);
        }

        public void OnExit(CharacterBehaviour.ID id)
        {
            this.basicTrainingDialogue.ClearAll();
            this.basicTrainingTask.RemoveItem();
            this.basicTrainingMenu.ShowArrowNextItem(id);
            this.basicTrainingMenu.SetFocus(id);
            // Relies on the control stored by Initialize to hand input back after a drill.
            this.control.ActivateAllControls();
            this.basicTrainingIndicator.SetActiveAll(false);
        }

        private IEnumerator AnimationCoroutine(GameObject particle)
        {
            yield return new WaitForSeconds(this.length);
            particle.SetActive(false);
        }

        public void Exit()
        {
            UIGame.OnQuitGame();
        }

        public void PlayParticleSystem(bool isFailed)
        {
            GameObject particle = null;
            if (isFailed)
            {
                this.fail.SetActive(true);
                // Both animators are fired with the same "Success" trigger name.
                this.failAnimator.SetTrigger("Success");
                particle = this.fail;
                // audioClips needs at least two entries: index 0 plays on failure and index 1 on
                // success.
                this.audioSource.clip = this.audioClips[0];
                this.audioSource.Play();
            }
            else
            {
                this.success.SetActive(true);
                this.successAnimator.SetTrigger("Success");
                particle = this.success;
                this.audioSource.clip = this.audioClips[1];
                this.audioSource.Play();
            }
            // Each call starts its own timer; called at 0 s and again at 1 s with length 1.5, the
            // first timer hides the object at 1.5 s, so the second effect shows for 0.5 s.
            base.StartCoroutine(this.AnimationCoroutine(particle));
        }

        /// <summary>
        /// Passing true hides the listed objects and activates this UI; false does the reverse.
        /// </summary>
        private void SetUIObjects(bool value)
        {
            foreach (GameObject objectToHide in this.objectsThatWantToHide)
            {
                objectToHide.SetActive(!value);
            }
            base.gameObject.SetActive(value);
        }
    }
}
