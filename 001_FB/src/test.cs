using UnityEngine;

/// <summary>
/// Debug driver that plays two moves from the keyboard on the Animator of this same object.
/// </summary>
public class test : MonoBehaviour
{
    private Animator m_anim;

	// Use this for initialization
	void Start () 
    {
        // The Animator must be on this same GameObject; without one m_anim stays null and the
        // first key press throws.
        m_anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // GetKey is true on every frame the key is held, so the call repeats each frame, not once
        // per press.
        if (Input.GetKey(KeyCode.A))
        {
            m_anim.Play("drivein_left");
        }
        // If A and S are both held, this CrossFade is issued after the Play in the same frame.
        if (Input.GetKey(KeyCode.S))
        {
            m_anim.CrossFade("crossover_right",0.1f);
        }
	}
}
