/*
 * Scrolls the mesh material's main texture vertically at Speed units per second, keeping the
 * running offset in Val.
 */
using UnityEngine;

namespace FE
{
    public class BallClearing_Light_In : MonoBehaviour
    {

        public float Speed;
        public GameObject Obj;
        MeshRenderer MR;

        float Val;

        void Start()
        {
            MR = GetComponent<MeshRenderer>();
        }
        void Update()
        {
            MR.material.mainTextureOffset = new Vector2(0f, Val += Speed * Time.deltaTime);
        }
    }
}
