/*
 * Follows a target across the ground plane at a fixed height. It swaps through a texture set and
 * grows in scale as the distance to the target increases.
 */
using UnityEngine;

namespace FE
{
    public class LightBrightness : MonoBehaviour
    {
        public Transform target;
        public float Distance = 1.3f;

        public Texture[] Texture;

        public float DistanceScale = 8f;

        private int NextImage;
        private float DistanceTemp;

        private float ShadowScale;
        private float DefaultScale;

        Quaternion initRot;
        Vector3 initPos;

        void Awake()
        {
            initRot = this.transform.rotation;
            initPos = this.transform.position;
        }

        void Start()
        {
            DefaultScale = transform.localScale.x;

            GetComponent<Renderer>().material.mainTexture = Texture[NextImage];

            // Turns Distance into the width of one texture band; for example, 1.3 over 5 textures
            // gives 0.26.
            Distance /= Texture.Length;
        }

        void LateUpdate()
        {
            // Measured before the object moves to the target below, so it uses last frame's
            // position.
            DistanceTemp = Vector3.Distance(target.position, GetComponent<Transform>().position);

            transform.position = new Vector3(target.position.x, initPos.y, target.position.z);
            transform.rotation = this.initRot;

            // Truncation picks the band: a distance of 0.6 with 0.26-wide bands gives index 2, and
            // any index from 5 up is capped to 4 below.
            NextImage = (int)(DistanceTemp / Distance);

            // Adds one unit of scale per DistanceScale of distance, so a default of 1 at distance
            // 0.8 gives 1.1, with a floor of 0.3.
            ShadowScale = DefaultScale + DistanceTemp / DistanceScale;

            if (ShadowScale <= 0.3f)
            {
                ShadowScale = 0.3f;
            }

            GetComponent<Transform>().localScale = new Vector3(ShadowScale, ShadowScale, 1f);

            if (NextImage >= 5)
            {
                NextImage = 4;
            }

            GetComponent<Renderer>().material.mainTexture = Texture[NextImage];
        }
    }
}
