/*
 * Keeps a running total per quest type and shows each configured quest's progress toward its goal.
 * UpdateDisplay adds to one type's total and then refreshes the text of every quest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace FB
{
    /// <summary>The story mode's quest panel: each quest counts the user's own plays of its type.</summary>
    public class UIStoryQuest : MonoBehaviour
    {
        public enum QuestType { Score, ThreePoint, Dunk, Rebound, Assist, Steal, Block }

        [System.Serializable]
        public class Quest
        {
            public QuestType type;
            public int goal;
            public Text text;
        }

        public Quest[] quests = new Quest[0];
        private Dictionary<QuestType, int> values = new Dictionary<QuestType, int>();

        public void UpdateDisplay(QuestType type, int value)
        {
            int current;
            // For a type seen for the first time, TryGetValue leaves current at 0, so the first
            // call simply stores value.
            values.TryGetValue(type, out current);
            values[type] = current + value;
            UpdateDisplayAll();
        }

        public void UpdateDisplayAll()
        {
            for (int i = 0; i < quests.Length; i++)
            {
                int value;
                values.TryGetValue(quests[i].type, out value);
                if (quests[i].text != null)
                {
                    // Progress is capped at the goal, so a total of 7 against a goal of 5 shows
                    // 5/5.
                    quests[i].text.text = Mathf.Min(value, quests[i].goal) + "/" + quests[i].goal;
                }
            }
        }
    }
}
