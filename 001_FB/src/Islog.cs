using UnityEngine;

/// <summary>
/// Header:是否需要log
/// </summary>
public class Islog : MonoBehaviour
{
    /// <summary>
    /// Defaults to true; a value saved on the scene object in the Inspector replaces it.
    /// </summary>
    public bool isLog = true;
	// Use this for initialization
	void Start ()
    { 
	}
	
	// Update is called once per frame
	void Update ()
    { 
	}
}
