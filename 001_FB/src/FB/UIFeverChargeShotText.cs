/*
 * Swaps the charge shot's grade image to the sprite at a given index. Indexes outside the sprite
 * array are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    /// <summary>The charge shot's grade word (0 good, 1 nice, 2 perfect).</summary>
    public class UIFeverChargeShotText : MonoBehaviour
    {
        public Image image;
        public Sprite[] sprites = new Sprite[0];

        public void SetSprite(int index)
        {
            if (image != null && index >= 0 && index < sprites.Length)
            {
                image.sprite = sprites[index];
            }
        }
    }
}
