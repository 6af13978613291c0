/*
 * Launches pooled barrages from this emitter: Go parents one here, sets its text and starts its
 * movement, while Enable_Emitter tells whether the last one has moved far enough for the next.
 * Setting Emitter_state shows or hides the emitter's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class FEFriendBarrageEmitter : MonoBehaviour
{
	public enum FEFriendBarrageEmitter_Type
	{
		ON,
		OFF
	}
	public List<FEFriendBarrage> m_BrrageList = new List<FEFriendBarrage>();
	private FEFriendBarrage m_current_barrage = null;

	private FEFriendBarrageEmitter_Type emitter_state;
	public FEFriendBarrageEmitter_Type Emitter_state {
		get { return emitter_state; }
		set {
			if (value == FEFriendBarrageEmitter_Type.ON)
				gameObject.SetActive (true);
			else
				gameObject.SetActive (false);
				
			emitter_state = value;
		}
	}

	public bool Enable_Emitter {
		get {
			// Ready when nothing was launched yet or the emitter's x exceeds the last barrage's x
			// plus half its text width plus 200; a 400-wide text at x = -500 needs emitter x above
			// -100.
			if (m_current_barrage == null || transform.localPosition.x > m_current_barrage.transform.localPosition.x + m_current_barrage.txt_barrage.preferredWidth * 0.5f + 200 ) {
				return true;
			}
			return false;
		}
	}

	public void Go (FEFriendBarrage barrage,string chatData)
	{
		m_current_barrage = barrage;
		SetText (barrage,chatData);
		barrage.transform.SetParent (transform);
		barrage.transform.localScale = Vector3.one;
		// ReSet runs after SetParent, so the zeroed localPosition puts the barrage at this
		// emitter's origin.
		barrage.ReSet ();
		barrage.EnableTranslate = true;
	}

	void SetText (FEFriendBarrage barrage,string msg)
	{
		barrage.txt_barrage.text = msg;
	}

	//设置存有的弹幕为激活状态，并让其开始平移
	public void NotifyBarragesRestart ()
	{
		FEFriendBarrage[] tmp = this.GetComponentsInChildren<FEFriendBarrage> ();
		for (int i = 0; i < tmp.Length; i++) {
			tmp [i].Restart ();
		}
	}
}
