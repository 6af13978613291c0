/*
 * Shows a row of markers for the objectives of one training behaviour and ticks them off in order.
 * GenerateTask clones one marker per unit of goal count across all objectives. CompleteCurrentTask
 * marks the marker at index as success or failure and advances index. RemoveItem destroys every
 * marker. Because GenerateTask only appends to taskItems, RemoveItem has to run before a new
 * behaviour is generated, or the old markers remain. Every method first consults a static Lua hook
 * that can replace its body, or a fix that runs before it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
    public class UIBasicTrainingTask : MonoBehaviour
    {
        public Text title;
        public RectTransform viewPort;
        public HorizontalLayoutGroup layoutGroup;
        public GameObject Item;
        public RectTransform uiRoot;
        public Button toListbutton;


        /// <summary>
        /// Markers in creation order; index refers to a position in this list.
        /// </summary>
        List<UIBasicTrainingTaskItem> taskItems = new List<UIBasicTrainingTaskItem>();

        private static LuaFunction m_Hook_UpdateUI = null;
        private static LuaFunction m_Fix_UpdateUI = null;
        private static LuaFunction m_Hook_GenerateTask = null;
        private static LuaFunction m_Fix_GenerateTask = null;
        private static LuaFunction m_Hook_CompleteCurrentTask = null;
        private static LuaFunction m_Fix_CompleteCurrentTask = null;
        private static LuaFunction m_Hook_GetItem = null;
        private static LuaFunction m_Fix_GetItem = null;
        private static LuaFunction m_Hook_IncreaseIndex = null;
        private static LuaFunction m_Fix_IncreaseIndex = null;
        private static LuaFunction m_Hook_RemoveItem = null;
        private static LuaFunction m_Fix_RemoveItem = null;
        private static LuaFunction m_Hook_OnToListButtonClick = null;
        private static LuaFunction m_Fix_OnToListButtonClick = null;

        /// <summary>
        /// Position of the next marker to complete; GenerateTask resets it and GetItem clamps it.
        /// </summary>
        private int index;

        private void UpdateUI(int itemCount)
        {
            if (m_Hook_UpdateUI != null)
            {
                m_Hook_UpdateUI.Call(this, itemCount);
                return;
            }
            else
            {
                if (m_Fix_UpdateUI != null)
                {
                    m_Fix_UpdateUI.Call(this, itemCount);
                }
            }

        }

        public void GenerateTask(BasicTrainingBehaviour trainingBehaviour)
        {
            if (m_Hook_GenerateTask != null)
            {
                m_Hook_GenerateTask.Call(this, trainingBehaviour);
                return;
            }
            else
            {
                if (m_Fix_GenerateTask != null)
                {
                    m_Fix_GenerateTask.Call(this, trainingBehaviour);
                }
            }

            // A behaviour without objectives hides the whole panel and leaves the markers and
            // index untouched.
            if (trainingBehaviour.objectives == null || trainingBehaviour.objectives.Count == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            else
            {
                gameObject.SetActive(true);
            }
            index = 0;
            // The template is enabled only while cloning so that clones start active, then hidden
            // again so it does not show as a marker itself.
            Item.SetActive(true);
            title.text = Localization.Localize(trainingBehaviour.menuItemKey);
            int count = 0;
            // One marker per unit of goalCount. Example: objectives with goalCount 2 and 3 produce
            // 5 markers, and a goalCount of 0 or less adds none.
            foreach (var item in trainingBehaviour.objectives)
            {
                for (int i = 0; i < item.goalCount; i++)
                {
                    var taskItem = Instantiate(Item).GetComponent<UIBasicTrainingTaskItem>();
                    taskItems.Add(taskItem);
                    taskItem.transform.SetParent(uiRoot);
                    taskItem.transform.Reset();
                    count++;
                }
            }
            Item.SetActive(false);
            UpdateUI(count);
        }


        public void CompleteCurrentTask(bool isFailed)
        {
            if (m_Hook_CompleteCurrentTask != null)
            {
                m_Hook_CompleteCurrentTask.Call(this, isFailed);
                return;
            }
            else
            {
                if (m_Fix_CompleteCurrentTask != null)
                {
                    m_Fix_CompleteCurrentTask.Call(this, isFailed);
                }
            }

            // After the last marker, index passes the end and GetItem clamps it back, so further
            // calls overwrite the last marker. For example, with 3 markers, completing index 2
            // sets index to 3, and the next call rewrites marker 2.
            GetItem(index).UpdateProgress(isFailed ? UIBasicTrainingTaskItem.Achievement.Fail : UIBasicTrainingTaskItem.Achievement.Success);
            IncreaseIndex();
        }

        private UIBasicTrainingTaskItem GetItem(int _index)
        {
            if (m_Hook_GetItem != null)
            {
                // The hook's first return value is used as the marker.
                return m_Hook_GetItem.Call(this, _index)[0] as UIBasicTrainingTaskItem;
            }
            else
            {
                if (m_Fix_GetItem != null)
                {
                    m_Fix_GetItem.Call(this, _index);
                }
            }

            // Indices past the end clamp to the last marker, and the clamped value is stored back
            // into index; with 5 markers, 7 becomes 4. With no markers the index becomes -1 and
            // the list access throws.
            if (taskItems.Count - 1 < _index)
            {
                _index = taskItems.Count - 1;
            }
            index = _index;
            return taskItems[index];
        }

        private bool IncreaseIndex()
        {
            if (m_Hook_IncreaseIndex != null)
            {
                return Convert.ToBoolean(m_Hook_IncreaseIndex.Call(this)[0]);
            }
            else
            {
                if (m_Fix_IncreaseIndex != null)
                {
                    m_Fix_IncreaseIndex.Call(this);
                }
            }

            index++;
            // Returns whether index still points at a marker after the increment.
            if (index >= taskItems.Count)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void RemoveItem()
        {
            if (m_Hook_RemoveItem != null)
            {
                m_Hook_RemoveItem.Call(this);
                return;
            }
            else
            {
                if (m_Fix_RemoveItem != null)
                {
                    m_Fix_RemoveItem.Call(this);
                }
            }

            // Destroys the marker objects and empties the list; index is not reset here, because
            // GenerateTask does that.
            foreach (var item in taskItems)
            {
                Destroy(item.gameObject);
            }
            taskItems.Clear();
        }

        public void OnToListButtonClick()
        {
            if (m_Hook_OnToListButtonClick != null)
            {
                m_Hook_OnToListButtonClick.Call(this);
                return;
            }
            else
            {
                if (m_Fix_OnToListButtonClick != null)
                {
                    m_Fix_OnToListButtonClick.Call(this);
                }
            }

            // Raises the OnFinished event on the basic training manager before asking the manager
            // instance to update to the contrast behaviour.
            BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnFinished);
            GameManager.Instance.basicTrainingManager.UpdateToContrastBehaviour();
        }
    }
}
