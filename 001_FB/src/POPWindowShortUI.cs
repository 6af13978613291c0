/*
 * Short toast: ShowOk activates the object with the message, and the position tween's completion
 * callback, set in Awake, hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class POPWindowShortUI : MonoBehaviour {
	static POPWindowShortUI instance_;
	public Text txt_msg;
	
	/// <summary>
	/// Fetched from PopWindowShort on every access; the field holds only the last result.
	/// </summary>
	public static POPWindowShortUI instance{
		get{
			 instance_ = PopWindowShort.instance.GetShortUI();
			return instance_;
		}
	}
	public HoTweenPosition htpotion;
	public bool isActive = false;
	
	
	public void ShowOk(string msg,bool isAbleClick = false)
	{	
		Debug.Log("shorUI: "+msg);
		isActive = true;
		gameObject.SetActive(true);
		txt_msg.text = msg;
	}
	
	
	public void Close()
	{
		isActive = false;
		gameObject.SetActive(false);
	}
	
	void Awake()
	{
		htpotion.SetOnComplet(Close);
	}
}
