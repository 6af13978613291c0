using UnityEngine;

/// <summary>
/// Carries no logic; attaching it changes nothing on the object.
/// </summary>
public class CoinRankSlot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
