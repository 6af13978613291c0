using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using LuaInterface;

namespace FB
{
public class UIPingDisplay : MonoBehaviour
    {
        public List<Image> images;

        public float maxLatency = 0.100f;     // latency at or above which the lowest level is shown
		public float minLatency;                 // minimum latency for the highest ping
        public float interval = 1.0f;            // the latency will be polled every n second
		public Text ping_value;
		public bool isMessenger = false;
		float single_latency = 0.010f;

        /// <summary>
        /// Restarts both loops on every enable, so only one pair runs at a time.
        /// </summary>
        void OnEnable()
        {
            StopAllCoroutines();
            StartCoroutine(Run());
			StartCoroutine(PingValue());
        }

        IEnumerator Run()
        {
			// Single-player modes fix the latency at 0.010 and always show image 2, so the list
			// needs at least three images.
			if( FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE || 
				FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2 || 
				FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
			{
				Messenger.m_fLatency = single_latency;
				for( int i = 0; i < images.Count; i++)
				{
					if(images[i].gameObject.activeSelf)
					{
						images[i].gameObject.SetActive(false);
					}
				}
				if(!images[2].gameObject.activeSelf)
				{
					images[2].gameObject.SetActive(true);
				}
				yield break;
			}
			for( int i = 0; i < images.Count; i++)
			{
				images[i].gameObject.SetActive(false);
			}
			var serverIp = PlayerPrefs.GetString("NewGameServerIP");
			while (true)
            {
                int numImages = images.Count;
                // Example: range 0 to 0.100 with 4 images gives delta 0.025. A latency of 0.030
                // gives 4-1-1 = 2. Index 0 is the worst bar and the last index is the best.
                float delta = (maxLatency - minLatency) / numImages;
                float latency = 0.0f;

					// When disconnected, 10 seconds pushes the index negative, and the clamp then
					// picks the worst bar.
					latency = (Messenger.IsConnected()) ? Messenger.m_fLatency : 10.0f;

                int index = numImages - 1 - (int)((latency - minLatency) / delta);
                // A latency below minLatency overshoots the last index, and the clamp then picks
                // the best bar.
                index = Mathf.Clamp(index, 0, numImages - 1);

				for( int i = 0; i < images.Count; i++)
				{
					images[i].gameObject.SetActive(false);
				}
				images[index].gameObject.SetActive(true);

                yield return new WaitForSeconds(interval);
            }
        }

		IEnumerator PingValue()
		{
			if( FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE || 
			    FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2 || 
			    FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
			{
				ping_value.text = "---ms";
				if( EventCenterManager.current_group == 30)
				{
					ping_value.text ="30ms";
				}
				yield break;
			}
			while (true)
			{
				// This is a timer routine that will update every X seconds.
				float elapsedTime = 0;
				// This wait plus the wait at the end makes each refresh about two intervals apart:
				// 2 s when interval is 1.
				while (elapsedTime < interval)
				{
					// yield return null basically means 'wait for a frame'
					// so we wait a single frame and add the time passed since
					// the last frame to the elapsedTime float
					yield return null;
					elapsedTime += Time.deltaTime;
				}

				if( FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE && 
				    FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_2ON2 && 
				    FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_3ON3)
				{
					if(ping_value != null)
					{
						// Seconds are truncated to whole milliseconds: 0.0456 shows "45ms".
						ping_value.text = ((int)(Messenger.m_fLatency * 1000.0f)).ToString() + "ms";
					}
				}

				yield return new WaitForSeconds(interval);
			}
		}
    }
}
