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

        // Moves Speed units per 1/30 s (a frame at the lobby's 30 fps) along local down, so the
        // distance covered does not depend on frame rate.
        transform.Translate(Vector3.down * Speed * Time.deltaTime * 30f);

        Time_ += 1 * Time.deltaTime;

        // Every Duration seconds the object snaps back to where it started.
        if (Time_ >= Duration)
        {
            transform.position = Position;
            Time_ = 0;
        }


    }
}
