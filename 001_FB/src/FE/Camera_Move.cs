/*
 * Keeps the camera at the offset from Player that it had at Start, following the player's position
 * each frame without rotating.
 */
using UnityEngine;

namespace FE
{
    public class Camera_Move : MonoBehaviour
    {

        public GameObject Player;

        Vector3 Opset = Vector3.zero;

        void Start()
        {
            Opset = transform.position - Player.transform.position;
        }


        void Update()
        {
            transform.position = Player.transform.position + Opset;
        }
    }
}
