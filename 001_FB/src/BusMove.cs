using UnityEngine;


public class BusMove : MonoBehaviour
{

    float Time_;
    Vector3 Position;
    public float Speed = 0.7f;
    public float Duration = 5f;

    void Start()
    {
        Position = transform.position;
    }

    void Update()
    {

        // Moves Speed units along local down each frame, so the distance covered depends on frame
        // rate.
        transform.Translate(Vector3.down * Speed);

        Time_ += 1 * Time.deltaTime;

        // Every Duration seconds the object snaps back to where it started.
        if (Time_ >= Duration)
        {
            transform.position = Position;
            Time_ = 0;
        }


    }
}
