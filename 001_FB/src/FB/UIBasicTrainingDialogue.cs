/*
 * Queues localized training hint messages and shows them in a text balloon, one at a time.
 * ShowDescription enqueues a key and switches to either the success view or the balloon with a
 * hide timer. Update then shows the queue's head through DescriptionByPeek and drops it after
 * dequeueTime seconds, so the next key appears on the following frame. Update, Stop and ClearAll
 * share elapsedTime, isCurrentlyShow and the queue, and Stop and ClearAll reset them together.
 * Every method first consults a static Lua hook that can replace its body, or a fix that runs
 * before it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
    public class UIBasicTrainingDialogue : MonoBehaviour
    {
        /// <summary>
        /// Label that receives the localized text of the queue's head; it is also hidden when the
        /// success view is shown.
        /// </summary>
        public Text description;
        public GameObject textBalloon;
        public GameObject success;

        /// <summary>
        /// Seconds the current queue head has been at the front; Update resets it to zero when the
        /// head is dequeued.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// True once the current head has been written to description, so DescriptionByPeek runs
        /// once per message rather than every frame.
        /// </summary>
        private bool isCurrentlyShow = false;

        /// <summary>
        /// When an m_Hook_ function is non-null, it is called with this instance and the arguments,
        /// and the C# body is skipped. An m_Fix_ function is called first and the body still runs.
        /// Because they are static, they apply to every instance.
        /// </summary>
        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_Update = null;
        private static LuaFunction m_Fix_Update = null;
        /// <summary>
        /// Handle of the running ShowDescriptionCoroutine, kept so that a new key can stop and
        /// restart the hide timer. It is set to null when that timer ends or when Hidedescription
        /// cancels it.
        /// </summary>
        private Coroutine coroutine;
        private static LuaFunction m_Hook_ShowDescription = null;
        private static LuaFunction m_Fix_ShowDescription = null;
        private static LuaFunction m_Hook_HoldOnShowDescription = null;
        private static LuaFunction m_Fix_HoldOnShowDescription = null;
        private static LuaFunction m_Hook_Hidedescription = null;
        private static LuaFunction m_Fix_Hidedescription = null;
        private static LuaFunction m_Hook_ShowDescriptionCoroutine = null;
        private static LuaFunction m_Fix_ShowDescriptionCoroutine = null;
        private static LuaFunction m_Hook_Stop = null;
        private static LuaFunction m_Fix_Stop = null;
        private static LuaFunction m_Hook_ClearAll = null;
        private static LuaFunction m_Fix_ClearAll = null;
        private static LuaFunction m_Hook_DescriptionByPeek = null;
        private static LuaFunction m_Fix_DescriptionByPeek = null;
        private static LuaFunction m_Hook_SetActiveTrainerGroup = null;
        private static LuaFunction m_Fix_SetActiveTrainerGroup = null;
        private static LuaFunction m_Hook_FadeOut = null;
        private static LuaFunction m_Fix_FadeOut = null;
        private static LuaFunction m_Hook_OnDisable = null;
        private static LuaFunction m_Fix_OnDisable = null;

        /// <summary>
        /// Holds localization keys, not display text; DescriptionByPeek localizes the head when it
        /// is shown.
        /// </summary>
        public Queue<string> messageQueue = new Queue<string>();

        /// <summary>
        /// dequeueTime is how long each queued key stays at the head. fadeOutTime is how long until
        /// DescriptionByPeek's FadeOut hides the balloon. duration is how long
        /// ShowDescriptionCoroutine waits before hiding it.
        /// </summary>
        [Header("Time")]
        public float dequeueTime = 3f;
        public float fadeOutTime = 3f;
        public float duration = 2f;

        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Awake != null)
                {
                    m_Fix_Awake.Call(this);
                }
            }

            // The balloon starts hidden and appears only when a message is shown.
            textBalloon.SetActive(false);
        }

        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Update != null)
                {
                    m_Fix_Update.Call(this);
                }
            }

            // Timing advances only while messages wait. Example with dequeueTime 3: the head is
            // shown on the first frame. After about 3 seconds it is dequeued and isCurrentlyShow
            // is cleared, so the next frame shows the following key. Three queued keys take about
            // 9 seconds.
            if (messageQueue.Count > 0)
            {
                elapsedTime += Time.deltaTime;
                if (!isCurrentlyShow)
                {
                    DescriptionByPeek();
                }

                // Clearing isCurrentlyShow here is what lets the next head be displayed; the timer
                // restarts at zero instead of carrying over the frame's surplus.
                if (elapsedTime >= dequeueTime)
                {
                    elapsedTime = 0;
                    isCurrentlyShow = false;
                    messageQueue.Dequeue();
                }
            }
        }



        /// <summary>
        /// This will shows the interface about the description of training mode
        /// </summary>
        /// <param name="key">Key.</param>
        public void ShowDescription(string key)
        {
            if (m_Hook_ShowDescription != null)
            {
                m_Hook_ShowDescription.Call(this, key);
                return;
            }
            else
            {
                if (m_Fix_ShowDescription != null)
                {
                    m_Fix_ShowDescription.Call(this, key);
                }
            }

            // Null or empty keys are ignored and never enter the queue.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // The key is queued before either branch below runs, so Update later shows it as text
            // whichever branch is taken.
            messageQueue.Enqueue(key);

            // A key containing the substring tested here switches to the success object and hides
            // both the balloon and the label.
            if (key.Contains("fisished"))
            {
                success.SetActive(true);
                textBalloon.SetActive(false);
                description.gameObject.SetActive(false);

            }
            else
            {
                if (string.IsNullOrEmpty(key))
                {
                    textBalloon.SetActive(false);

                }
                else
                {

                    textBalloon.SetActive(true);
                    description.gameObject.SetActive(true);
                    // Only one hide timer exists at a time. A running one is stopped and a new one
                    // started, so the balloon stays up for a full duration after the latest key.
                    if (coroutine == null)
                    {
                        coroutine = StartCoroutine(ShowDescriptionCoroutine(key));
                    }
                    else
                    {
                        //stop the coroutine and restart again
                        StopCoroutine(coroutine);
                        coroutine = StartCoroutine(ShowDescriptionCoroutine(key));
                    }

                }
            }

        }

        public void HoldOnShowDescription(string description)
        {
            if (m_Hook_HoldOnShowDescription != null)
            {
                m_Hook_HoldOnShowDescription.Call(this, description);
                return;
            }
            else
            {
                if (m_Fix_HoldOnShowDescription != null)
                {
                    m_Fix_HoldOnShowDescription.Call(this, description);
                }
            }

            // While the user character's current behaviour is Dribble, the text is forwarded to
            // the dialogue held by the basic training manager's UI controller. Otherwise the
            // manager's time is reset and nothing is shown.
            if (Character.user.currentBehaviour.charBehavID == CharacterBehaviour.ID.Dribble)
            {
                GameManager.Instance.basicTrainingManager.uiController.basicTrainingDialogue.ShowDescription(description);
            }
            else
            {
                GameManager.Instance.basicTrainingManager.ResetTime();
            }

        }

        /// <summary>
        /// Hides the textballon component
        /// </summary>
        public void Hidedescription()
        {
            if (m_Hook_Hidedescription != null)
            {
                m_Hook_Hidedescription.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Hidedescription != null)
                {
                    m_Fix_Hidedescription.Call(this);
                }
            }

            // Acts only while a hide timer is pending; if no handle is held, the balloon's state
            // is left unchanged.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
                textBalloon.SetActive(false);
            }
        }

        public IEnumerator ShowDescriptionCoroutine(string key)
        {
            if (m_Hook_ShowDescriptionCoroutine != null)
            {
                m_Hook_ShowDescriptionCoroutine.Call(this, key);
                yield break;
            }
            else
            {
                if (m_Fix_ShowDescriptionCoroutine != null)
                {
                    m_Fix_ShowDescriptionCoroutine.Call(this, key);
                }
            }

            // After duration seconds (2 by default) the handle is cleared, so the next
            // ShowDescription starts a fresh timer instead of stopping a finished one.
            yield return new WaitForSeconds(duration);

            coroutine = null;
            textBalloon.SetActive(false);
        }

        public void Stop()
        {
            if (m_Hook_Stop != null)
            {
                m_Hook_Stop.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Stop != null)
                {
                    m_Fix_Stop.Call(this);
                }
            }

            // Empties the queue and resets the display state, so Update does nothing until a new
            // key arrives. StopAllCoroutines also cancels any pending hide timer or fade, leaving
            // the balloon's active state as it is.
            messageQueue.Clear();
            isCurrentlyShow = false;
            description.text = string.Empty;
            elapsedTime = 0f;
            StopAllCoroutines();

        }

        public void ClearAll()
        {
            if (m_Hook_ClearAll != null)
            {
                m_Hook_ClearAll.Call(this);
                return;
            }
            else
            {
                if (m_Fix_ClearAll != null)
                {
                    m_Fix_ClearAll.Call(this);
                }
            }

            //no more than two messages , then clear all
            if (messageQueue.Count > 2)
            {
                // Dequeue removes from the front, so the two most recently added keys survive; for
                // example, five queued keys lose the three oldest. The display flags are then
                // reset so the next Update shows the new head for a full dequeueTime.
                while (messageQueue.Count > 2)
                {
                    messageQueue.Dequeue();
                }
                isCurrentlyShow = false;
                elapsedTime = 0f;

            }
        }

        private void DescriptionByPeek()
        {
            if (m_Hook_DescriptionByPeek != null)
            {
                m_Hook_DescriptionByPeek.Call(this);
                return;
            }
            else
            {
                if (m_Fix_DescriptionByPeek != null)
                {
                    m_Fix_DescriptionByPeek.Call(this);
                }
            }

            //there is message in the queue
            isCurrentlyShow = true;
            // Shows the balloon with the localized head text. Peek leaves the key in the queue so
            // Update can dequeue it once dequeueTime has passed.
            SetActiveTrainerGroup(true);
            description.text = Localization.Localize(messageQueue.Peek());
            // Stopping every coroutine on this component first means only the newest FadeOut runs,
            // so an earlier fade cannot hide the new message early. This also ends a hide timer
            // started by ShowDescription.
            StopAllCoroutines();
            StartCoroutine(FadeOut(fadeOutTime));
        }

        private void SetActiveTrainerGroup(bool value)
        {
            if (m_Hook_SetActiveTrainerGroup != null)
            {
                m_Hook_SetActiveTrainerGroup.Call(this, value);
                return;
            }
            else
            {
                if (m_Fix_SetActiveTrainerGroup != null)
                {
                    m_Fix_SetActiveTrainerGroup.Call(this, value);
                }
            }

            // Toggles only the balloon; the label and the success object are not touched.
            textBalloon.SetActive(value);
        }

        private IEnumerator FadeOut(float time)
        {
            if (m_Hook_FadeOut != null)
            {
                m_Hook_FadeOut.Call(this, time);
                yield break;
            }
            else
            {
                if (m_Fix_FadeOut != null)
                {
                    m_Fix_FadeOut.Call(this, time);
                }
            }

            // Hides the balloon once time seconds have passed; DescriptionByPeek passes
            // fadeOutTime (3 by default).
            yield return new WaitForSeconds(time);
            SetActiveTrainerGroup(false);
        }

        private void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(this);
                return;
            }
            else
            {
                if (m_Fix_OnDisable != null)
                {
                    m_Fix_OnDisable.Call(this);
                }
            }

            // Disabling the object cancels a pending hide timer and hides the balloon, following
            // Hidedescription's own rules.
            Hidedescription();
        }

    }
}
