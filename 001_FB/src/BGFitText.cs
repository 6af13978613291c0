/*
 * Sizes a background Image to fit a uGUI Text and places an arrow at one of its sides. Each frame
 * it reads the text's preferred width and height and rebuilds only when either has changed since
 * the previous frame. The rebuild scales both sizes by 1 / times, caps the width at limited_X and
 * sets the background size. For text on the right it also resizes the Text, then moves the arrow
 * and passes the height to a Lua target through MSG. OnEnable zeroes the stored sizes, so the
 * first frame after enabling rebuilds whenever the text has any size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGFitText: MonoBehaviour {
	public float limited_X = 1200;
	public float times = 1f / 4f;
	public bool IsTextLeft = false;
	public bool IsUpdateSetting = false;
	Vector3[] baseCornor = new Vector3[4];
	public float offset_X;
	public float offset_Y;
	private Image image;
	public Text text;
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
		hight_text = text.preferredHeight;
		width_text = text.preferredWidth;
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
		float MyY = 0f;
		if (IsTextLeft) {
			//图片的高度伸长
			float MyX = (width_text / times) + offset_X;
			// The cap applies before offset_X is added again below, so a capped background is
			// limited_X + offset_X wide.
			if (MyX > limited_X) {
				MyX = limited_X;
			}

			if (!IsPassHeight) {
				// With times 1/4 and offset_Y 20, a text 30 high gives 30 / 0.25 + 20 = 140.
				MyY = (hight_text / times) + offset_Y;
			} else {
				// IsPassHeight fixes the background height at 34 whatever the text height.
				MyY = 34;
			}
			image.rectTransform.sizeDelta = new Vector2 (MyX + offset_X, MyY);
			//2. text的size就是比background少一个偏移量
			height = (float)(hight_text / times) + offset_Y;      
			text.rectTransform.sizeDelta = new Vector2 (text.rectTransform.sizeDelta.x, text.rectTransform.sizeDelta.y);

			image.transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);  
			float angleWidthWorldX = baseCornor [2].x;
			SetFragPosition (new Vector3 (angleWidthWorldX + offset_frag, image.transform.position.y, 0f));   
		} else {
			//图片的高度伸长
			float MyX = (width_text / times) + offset_X;
			if (MyX > limited_X) {
				MyX = limited_X;
			}

			if (!IsPassHeight) {
				MyY = (hight_text / times) + offset_Y;
			} else {
				MyY = 34;
			}

			image.rectTransform.sizeDelta = new Vector2 (MyX + offset_X, MyY );
			//2. text的size就是比background少一个偏移量
			height = (float)(hight_text / times) + offset_Y;  
			// The text width is derived from the background: (width − offset_X) × times. A
			// background 420 wide with offset_X 10 and times 0.25 gives 105 − 2.5 = 102.5.
			text.rectTransform.sizeDelta = new Vector2 (((image.rectTransform.sizeDelta.x) * times) - (offset_X * times), text.rectTransform.sizeDelta.y);
			image.transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);  
			// World corner 1 is the top-left one, and the arrow goes offset_frag to the left of
			// it.
			float angleWidthWorldX = baseCornor [1].x;   
			SetFragPosition (new Vector3 (angleWidthWorldX - offset_frag, image.transform.position.y, 0f)); 
		}  
		SendMessage (height);
	}

	public void SendMessage (float height)
	{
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
