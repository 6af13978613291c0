/*
 * Holds three public colors for a button's normal, intersecting and selected bounds states.
 */
using UnityEngine;

public class ButtonBoundsColorPellet : MonoBehaviour 
{
	public Color normalColor = Color.white;
	public Color intersectColor = Color.red;
	public Color selectColor = Color.yellow;
}
