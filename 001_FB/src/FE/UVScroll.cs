/*
 * Scrolls the renderer's main texture by XSpeed and YSpeed units per second, accumulating both
 * offsets from zero; reading material gives this renderer its own material copy.
 */
using UnityEngine;

namespace FE
{
    public class UVScroll : MonoBehaviour
    {
        public float XSpeed;
        public float YSpeed;
        float OffsetX;
        float OffsetY;
        Renderer UV;

        void Start()
        {
            UV = GetComponent<Renderer>();
        }

        void Update()
        {
            OffsetX = OffsetX + Time.deltaTime * XSpeed;
            OffsetY = OffsetY + Time.deltaTime * YSpeed;
            UV.material.mainTextureOffset = new Vector2(OffsetX, OffsetY);
        }
    }
}
