using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

namespace FB
{
    /// <summary>
    /// Debug panel of the last shot and rebound figures: each key keeps its latest line, and the
    /// panel's text lists them while the debug UI is on.
    /// </summary>
    public class UIStatisticInfo : MonoBehaviour
    {
        public Text text;

        private static UIStatisticInfo instance;
        private static readonly Dictionary<string, string> lines = new Dictionary<string, string>();

        void Awake()
        {
            instance = this;
        }

        public static void Text(string key, object value)
        {
            lines[key] = key + " : " + value;
            if (instance != null && instance.text != null && DebugUI.isOn)
            {
                StringBuilder builder = new StringBuilder();
                foreach (string line in lines.Values)
                {
                    builder.AppendLine(line);
                }
                instance.text.text = builder.ToString();
            }
        }

        /// <summary>Distance on the floor from the character to the rim.</summary>
        public static float GetDistanceToRim(Character character)
        {
            return Vector3.Distance(character.position.YZero(), Singleton<Stage>.Instance.rim.position.YZero());
        }
    }
}
