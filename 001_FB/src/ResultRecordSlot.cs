using UnityEngine;

/// <summary>
/// Empty component with no state; it does nothing at runtime.
/// </summary>
public class ResultRecordSlot : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
