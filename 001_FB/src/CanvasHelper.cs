/*
 * Lets the Canvas on this object sort on its own by turning on overrideSorting at Start.
 */
using UnityEngine;

public class CanvasHelper : MonoBehaviour
{
	private Canvas canvas;

	private void Awake()
	{
		this.canvas = base.GetComponent<Canvas>();
	}

	private void Start()
	{
		this.canvas.overrideSorting = true;
	}
}
