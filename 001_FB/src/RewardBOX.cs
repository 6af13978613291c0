/*
 * A plain holder for type, key, name, des and icon values, with no behavior.
 */
using UnityEngine;

public class RewardBOX
{
	public int type;

	public int key;

	public string name;

	public string des;

	public string icon;
}
