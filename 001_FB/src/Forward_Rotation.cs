/*
 * Spins the object each frame by X_Rot, Y_Rot and Z_Rot degrees per second around its local axes.
 */
using UnityEngine;

public class Forward_Rotation : MonoBehaviour {


    public float X_Rot = 300f;
    public float Y_Rot;
    public float Z_Rot;

    Transform Rot;

	void Start () {
        Rot = GetComponent<Transform>();
    }
	
	void Update () {
        Rot.transform.Rotate(new Vector3(X_Rot, Y_Rot, Z_Rot) * Time.deltaTime);
    }
}
