/*
 * Removes the current UI context when this view is destroyed.
 */
using UnityEngine;

public class ThreeMatchReadyStart : View 
{
	void Awake () 
	{
	}

	void OnDestroy()
	{
		UIContextMgr.RemoveCurrentContxt();
	}
}
