/*
 * Scrolls one text line across the screen using a position tween. StartPlay picks a duration of 6
 * or 7 seconds, because the int Random.Range excludes 8. It keeps the current height as the target
 * y. When the tween completes, the line hides itself, calls Done once and then clears it. Update
 * fades the text near each edge: below x = -800 alpha is (x + 1100) / 300, so x = -950 gives 0.5,
 * and above x = -100 alpha is (200 - x) / 300, so x = 50 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class Match_Danmu : MonoBehaviour
{
	public delegate void OnFinish();

	[HideInInspector]
	public int id;

	public HoTweenPosition pos;

	public Text content;

	public Match_Danmu.OnFinish Done;

	private bool isPlaying = false;

	public void StartPlay(string text)
	{
		int time = UnityEngine.Random.Range (6,8);
		pos.time = time;
		gameObject.SetActive (true);
		content.color = new Color (1,1,1,1);
		pos.target_v.y = transform.localPosition.y;
		content.text = text;
		pos.Play ();
		isPlaying = true;
		pos.SetOnComplet (()=>{
			gameObject.SetActive(false);
			if(Done != null)
			{
				Done();
			}
			Done = null;
			isPlaying = false;
		});

	}

	public void StopPlay()
	{
		gameObject.SetActive (false);
	}

	public bool IsPlaying()
	{
		return isPlaying;
	}

	void Update () 
	{
		if (!gameObject.activeSelf) 
		{
			return;
		}

		if (transform.localPosition.x < -800) 
		{
			float tmp = (transform.localPosition.x + 1100)/300;
			content.color = new Color(1,1,1,tmp);
		}

		if (transform.localPosition.x > -100) 
		{
			float tmp = (200 - transform.localPosition.x)/300;
			content.color = new Color(1,1,1,tmp);
		}
	}
}
