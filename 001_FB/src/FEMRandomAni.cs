/*
 * Loops an Animator between two bool states on a timer: each enable sets GoOut, then it repeatedly
 * waits 2 to 6 whole seconds, sets GoOut, waits 4 seconds and sets GoIn.
 */
using UnityEngine;
using System.Collections;

public class FEMRandomAni : MonoBehaviour
{
	Animator animator;

	void Awake ()
	{
		animator = GetComponent<Animator> ();
	}

	void OnEnable ()
	{
		animator.SetBool ("GoIn", false);
		animator.SetBool ("GoOut", true);
		StartCoroutine (RamdomPlay ());
	}

	IEnumerator RamdomPlay ()
	{
		Random random = new Random ();
		int inteval = 0;
		while (true) {
			yield return 0;
			inteval = Random.Range (2, 7);
			yield return new WaitForSeconds (inteval);
			animator.SetBool ("GoIn", false);
			animator.SetBool ("GoOut", true);
			inteval = Random.Range (4, 5);
			yield return new WaitForSeconds (inteval);
			animator.SetBool ("GoIn", true);
			animator.SetBool ("GoOut", false);
		}
	}
}
