/*
 * Once Initialize supplies a character, each frame shows the time left on that character's longest
 * remaining skill cooldown, checked across every control button ID.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>Shows how long the user's longest running skill cooldown has left.</summary>
    public class UICooldownTime : MonoBehaviour
    {
        public Text timeText;
        private Character character;

        public void Initialize(Character character)
        {
            this.character = character;
        }

        void Update()
        {
            if (character == null || timeText == null)
            {
                return;
            }
            // Starting at zero means a task whose end time has passed never yields a negative
            // display.
            float remain = 0f;
            foreach (UIControlButton.ID id in System.Enum.GetValues(typeof(UIControlButton.ID)))
            {
                // Asks for the task with the latest end time for this button in the None state.
                CooldownTime.CooldownTaskStruct? task = character.skill.cooldownTime.GetStructLongestRemaining(id, UIControlButton.State.None);
                if (task.HasValue)
                {
                    remain = Mathf.Max(remain, task.Value.endTime - GameTime.local);
                }
            }
            // Shown with one decimal place, so 2.34 seconds left reads 2.3. A value of zero leaves
            // the text empty.
            timeText.text = remain > 0f ? remain.ToString("0.0") : string.Empty;
        }
    }
}
