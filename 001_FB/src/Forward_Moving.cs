/*
 * After a countdown of StartTime seconds, moves the object Speed units per frame along local up
 * when Contrary is set, or local down otherwise, and jumps back to its start position every
 * Duration seconds.
 */
using UnityEngine;

public class Forward_Moving : MonoBehaviour {

	public float StartTime;

	public bool Contrary;

	float Time_;

	Transform Position;

	public float Speed = 0.4f;
	public float Duration = 10f;

	Vector3 StartPosition;

	void Start () {
		Position = GetComponent<Transform>();
		StartPosition = Position.transform.position;
	}
	
	void Update () {
		
		if (StartTime <= 0)
		{
			if(Contrary == true)
			{
				Position.transform.Translate(Vector3.up * Speed);
			}
			else
			{
				Position.transform.Translate(Vector3.down * Speed);
			}

			Time_ += 1 * Time.deltaTime;

			if (Time_ >= Duration)
			{
				transform.position = StartPosition;
				Time_ = 0;
			}
		}
		else
		StartTime -= Time.deltaTime;


	}
}
