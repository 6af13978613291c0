/*
 * Calls a serialized UnityEvent every frame when one is set, tells the logged-in user apart by
 * uid, treating uid 0 or below as never the user, and stops the Danmu player when it is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class ThreeMatchReadyChat : MonoBehaviour
{
	public Danmu_Manager Danmu;
	private float PreferedHeight;

	private StringJoiner DanmuContent;

	[SerializeField]
	private UnityEvent updateMessage;

	public class QuickData
	{
		public int id;
		public string message;
	}

	void Awake() 
	{
	}

	void OnEnable()
	{
	}

	void Update()
	{
		if (updateMessage != null) 
		{
			updateMessage.Invoke ();
		}
	}

	public void UpdateThreeMatchReadyChat()
	{
	}

	private bool IsMe(int uid)
	{
		if (uid <= 0) 
		{
			return false;
		}

		return uid == UsersDataManager.instance.playUserData.uid;
	}

	void OnDisable()
	{
		if (this.Danmu) 
		{
			this.Danmu.StopPlay();
		}
	}
}
