/*
 * Sizes a chat bubble's background Image to fit an FBChatText and moves the bubble's arrow to one
 * side of it. Each frame it reads the text's real width and height, and it rebuilds the bubble
 * only when either has changed since the previous frame. The rebuild sets the background width,
 * places the arrow just outside the right or left edge, and notifies a Lua target through MSG.
 * OnEnable zeroes the stored sizes, so the first frame after enabling rebuilds whenever the text
 * has any size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGFitChatText: MonoBehaviour {
	public float limited_X = 1200;
	/// <summary>
	/// Text sizes are divided by this factor, so 1/4 makes the background four times the text size.
	/// </summary>
	public float times = 1f / 4f;
	public bool IsTextLeft = false;
	public bool IsUpdateSetting = false;
	Vector3[] baseCornor = new Vector3[4];
	public float offset_X;
	public float offset_Y;
	private Image image;
	public FBChatText text;
	private float old_width_text;
	private float width_text;
	private float old_high_text;
	private float hight_text;
	public GameObject m_Receiver;//接收者
	public string m_Method;
	public bool IsPassHeight = false;
	public LuaTarget luaTarget;
	public string MSG;
	//message信息

	public RectTransform rect_frag;//锥形箭头的引用
	public float offset_frag = 0f;

	void Awake ()
	{
		image = GetComponent<Image> ();
	}

	void OnEnable ()
	{
		old_high_text = 0;
		old_width_text = 0;
		hight_text = 0;
		width_text = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		GetData ();
		ChangeImageSize ();
	}

	void GetData ()
	{
		old_high_text = hight_text;
		old_width_text = width_text;
		//取文字的高和宽
		hight_text = text.RealHeight;
		width_text = text.RealWidth;
	}

	void ChangeImageSize ()
	{
		if (old_width_text != width_text || old_high_text != hight_text) {
			SetBG ();
		}

	}

	public void SetBG ()
	{
		float height = 0f;
		if (IsTextLeft) {
			float MyX = (width_text / times) + offset_X;
			if (MyX > limited_X) {
				MyX = limited_X;
			}

			// The width is offset_X + RealWidth / times, so 10 + 50 / 0.25 gives 210. The current
			// height is kept.
			image.rectTransform.sizeDelta = new Vector2 (offset_X + (text.RealWidth / times), image.rectTransform.sizeDelta.y);   
			image.transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);  
			// World corner 2 is the top-right one, so text on the left puts the arrow offset_frag
			// beyond the bubble's right edge, at the bubble's vertical position.
			float angleWidthWorldX = baseCornor [2].x;
			SetFragPosition (new Vector3 (angleWidthWorldX + offset_frag, image.transform.position.y, 0f));
		} else {
			float MyX = (width_text / times) + offset_X;
			if (MyX > limited_X) {
				MyX = limited_X;
			}
			image.rectTransform.sizeDelta = new Vector2 (offset_X + (text.RealWidth / times), image.rectTransform.sizeDelta.y);
			image.transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);  
			// World corner 1 is the top-left one, and the arrow goes offset_frag to the left of
			// it.
			float angleWidthWorldX = baseCornor [1].x;   
			SetFragPosition (new Vector3 (angleWidthWorldX - offset_frag, image.transform.position.y, 0f));
		} 
		// The height passed on here is always 0.
		SendMessage (height);
	}

	public void SendMessage (float height)
	{
		// With no MSG nothing is sent. Otherwise the Lua method named MSG receives this component
		// and the height.
		if (string.IsNullOrEmpty (MSG)) {
			return;
		}

		if (luaTarget) {
			luaTarget.InvokeLuaMethod (MSG, new object[] { this, height });
		}
	}

	public void SetFragPosition (Vector3 pos)
	{
		if (null != rect_frag) {
			rect_frag.position = pos;
		}
	}
}
