/*
 * Replaces the sibling Text's content with the I2 Localization translation of key each time the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FE
{
    /// <summary>
    /// 启用时把同物体上 Text 的内容设为 key 的翻译
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        public string key;

        void OnEnable()
        {
            // An empty key leaves the Text as authored.
            if (!string.IsNullOrEmpty(key))
            {
                GetComponent<Text>().text = I2.Loc.LocalizationManager.GetTranslation(key);
            }
        }
    }
}
