using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>The mark effect over a character, with the number of the skill that put it there.</summary>
    public class MarkEffect : MonoBehaviour
    {
        public Image[] digits = new Image[0];
        public Sprite[] numberSprites = new Sprite[10];

        /// <summary>Shows the number with one image a digit, right-aligned; unused digits are hidden.</summary>
        public void SetNumberImage(uint number)
        {
            string text = number.ToString();
            for (int i = 0; i < digits.Length; i++)
            {
                int index = text.Length - digits.Length + i;
                digits[i].gameObject.SetActive(index >= 0);
                if (index >= 0)
                {
                    digits[i].sprite = numberSprites[text[index] - '0'];
                }
            }
        }
    }
}
