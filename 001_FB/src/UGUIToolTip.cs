/*
 * Shows a single shared tooltip. The first access to Instance loads the prefab from an asset
 * bundle, parents it under FBGame_Main/POP when that object exists, and hides it. Each ShowToolTip
 * overload fills the labels, positions the tip relative to a target and activates it, and OnClose
 * hides it again. The two overloads that take a title ask SetTipArea where the target lies within
 * a bounding rectangle. They then place the tip beside or below the target, and a tip placed below
 * is shifted sideways so it stays inside the bounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIToolTip : MonoBehaviour
{

	public float offset = -2;
	//文本x轴的偏移
	public float x_offset = 2.2f;
	//文本y轴的偏移
	public float y_offset = 0.9f;
	//顶端主节点左右提示信息的偏移
	public float x_topmain_offset = 2.2f;
	//顶端主节点上下信息的偏移
	public float y_topmain_offset = 0.6f;
	public Text toolTipLabel;
	public Text toolTipOutLabel;
	public Text toolTipTitleLabel;
	public Image toolTipImg;

	static UGUIToolTip _Instance;
	Vector3[] baseCornor;

	/// <summary>
	/// LEFT, RIGHT, TOP and BOTTOM fill baseCornor with this object's world corners, which needs an
	/// array of four: 0 is bottom-left, 1 top-left, 2 top-right.
	/// </summary>
	private float LEFT {
		get {
			transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);
			return baseCornor [0].x;
		}
	}
	private float RIGHT {
		get {
			transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);
			return baseCornor [2].x;
		}
	}
	private float TOP {
		get {
			transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);
			return baseCornor [1].y;
		}
	}
	private float BOTTOM {
		get {
			transform.GetComponent<RectTransform> ().GetWorldCorners (baseCornor);
			return baseCornor [0].y;
		}
	}

	/// <summary>
	/// The tooltip is created on first use and stays inactive until a ShowToolTip call turns it on.
	/// </summary>
	public static UGUIToolTip Instance {
		//获取实例对象
		get {
			if (_Instance == null) {
				var resToolTip = AssetBundleLoader.LoadAsset<GameObject> ("assets/fblobby/res2/prefabs/UGUIToolTip.prefab");
				var tipObj = GameObject.Instantiate (resToolTip);
				_Instance = tipObj.GetComponent<UGUIToolTip> ();
				var popAnchor = GameObject.Find ("FBGame_Main/POP");
				if (popAnchor != null) {
					tipObj.transform.SetParent (popAnchor.transform);
					tipObj.transform.localScale = Vector3.one;
					tipObj.transform.localPosition = Vector3.zero;
				}
				tipObj.SetActive (false);
			}
			return _Instance;
		}
	}

	public void ShowToolTip (string content, Vector2 local, Transform root, UGUIPovit uiPovit = UGUIPovit.BottomToTop, TextAnchor tAnchor = TextAnchor.MiddleCenter)
	{
		//显示提示信息
		transform.SetParent (root);
		// This local offset hides the field of the same name. BottomToTop pivots at the bottom
		// centre and lifts the tip by 50, and TopToBottom pivots at the top centre and lowers it
		// by 50. Any other value leaves the pivot at zero with no offset.
		float offset = 0f;
		Vector2 pivot = Vector2.zero;
		switch (uiPovit) {
		case UGUIPovit.BottomToTop:
			pivot = new Vector2 (0.5f, 0f);
			offset = 50;
			break;
		case UGUIPovit.TopToBottom:
			pivot = new Vector2 (0.5f, 1f);
			offset = -50;
			break;
		}
		if (toolTipLabel != null) {
			toolTipLabel.GetComponent<RectTransform> ().pivot = pivot;  
			toolTipLabel.alignment = tAnchor;
			toolTipLabel.text = content;
		}
		// Unlike toolTipLabel and toolTipImg, this label is not null-checked, so it must be
		// assigned.
		toolTipOutLabel.text = content;
		if (toolTipImg != null) {
			toolTipImg.GetComponent<RectTransform> ().pivot = pivot;
		}
		// The position is set while the tip is parented to root, so local is read in root's space.
		// SetParent then moves the tip under root.root and keeps its world position.
		transform.localPosition = new Vector3 (local.x, local.y + offset);
		transform.SetParent (root.root);
		gameObject.SetActive (true);
	}

	public void ShowToolTip (string title, string content, Transform _root, Vector3 world, Vector3[] corner)
	{
		//显示提示信息
		transform.SetParent (_root.root);   
		transform.localScale = Vector3.one;
		// The area comes from world, the target's world position, and corner, the bounding corners
		// in GetWorldCorners order.
		TIPAREA tipArea = SetTipArea (world, corner);
		toolTipLabel.text = content;
		toolTipOutLabel.text = content;
		toolTipTitleLabel.text = title;
		var corners = new Vector3[4];
		switch (tipArea) {
		case TIPAREA.TOP_MAIN_Right:
			_root.GetComponent<RectTransform> ().GetWorldCorners (corners);
			// With the default offsets of 2.2 and 0.6, the tip sits 2.2 left of the target and 0.9
			// below it.
			transform.position = new Vector3 (world.x - x_topmain_offset, world.y - y_topmain_offset * 1.5f, 0);
			break;
		case TIPAREA.TOP_MAIN_Left:
			_root.GetComponent<RectTransform> ().GetWorldCorners (corners);
			transform.position = new Vector3 (world.x + x_topmain_offset, world.y - y_topmain_offset * 1.5f, 0);
			break;
		case TIPAREA.TOP_LEFT:
			_root.GetComponent<RectTransform> ().GetWorldCorners (corners);
			// The horizontal position comes from the root's left edge and not from the target, and
			// the tip sits 0.4 below the target.
			transform.position = new Vector3 (corners [0].x + x_offset, world.y - 0.4f, 0);
			break;
		case TIPAREA.TOP_RIGHT:
			_root.GetComponent<RectTransform> ().GetWorldCorners (corners);
			transform.position = new Vector3 (corners [2].x - x_offset, world.y - 0.4f, 0);
			break;
		case TIPAREA.BOTTUON:
			// The tip is placed first so that its own world corners can be measured against the
			// bounds.
			transform.position = new Vector3 (world.x, world.y + y_offset, 0);
			transform.GetComponent<RectTransform> ().GetWorldCorners (corners);
			float moveX = 0;
			// When the tip's left edge is past the left bound, it moves right by the overflow plus
			// 0.2: a tip at −5.3 against a bound of −5.0 moves 0.5. A right-side overflow moves it
			// left by the same rule.
			if (corners [0].x < corner [0].x) {
				moveX = Mathf.Abs (corner [0].x - corners [0].x) + 0.2f;
			} else if (corners [2].x > corner [2].x) {
				moveX = -Mathf.Abs (corner [2].x - corners [2].x) - 0.2f;
			}
			transform.position = new Vector3 (world.x + moveX, world.y + y_offset, 0);
			break;
		}
		Debug.Log (": " + transform.position);
		gameObject.SetActive (true);
	}

	public void ShowToolTip (string title, string content, RectTransform parent)
	{
		//显示提示信息
		var corners = new Vector3[4];
		parent.GetWorldCorners (corners);
		// With worldPositionStays false the tip takes the parent's local frame, and the switch
		// below then sets its world position.
		transform.SetParent (parent, false);
		// Here the bounds are the parent's own corners, so the top test measures against the
		// parent's top edge.
		TIPAREA tipArea = SetTipArea (parent.position, corners);
		toolTipLabel.text = content;
		toolTipOutLabel.text = content;
		toolTipTitleLabel.text = title;
		switch (tipArea) {
		case TIPAREA.TOP_MAIN_Right:
			transform.position = new Vector3 (parent.position.x - x_topmain_offset, parent.position.y - y_topmain_offset * 1.5f, 0);
			break;
		case TIPAREA.TOP_MAIN_Left:
			transform.position = new Vector3 (parent.position.x + x_topmain_offset, parent.position.y - y_topmain_offset * 1.5f, 0);
			break;
		case TIPAREA.TOP_LEFT:
			// corners still holds the parent's world corners read at the start of the method.
			transform.position = new Vector3 (corners [0].x + x_offset, parent.position.y - 0.4f, 0);
			break;
		case TIPAREA.TOP_RIGHT:
			parent.GetWorldCorners (corners);
			transform.position = new Vector3 (corners [2].x - x_offset, parent.position.y - 0.4f, 0);
			break;
		case TIPAREA.BOTTUON:
			transform.position = new Vector3 (parent.position.x, parent.position.y + y_offset, 0);
			var tipCorners = new Vector3[4];
			transform.GetComponent<RectTransform> ().GetWorldCorners (tipCorners);
			float moveX = 0;
			// The tip is measured after the first placement, and it moves by the overflow plus 0.2
			// on whichever side it crosses the parent's edges.
			if (tipCorners [0].x < corners [0].x) {
				moveX = Mathf.Abs (corners [0].x - tipCorners [0].x) + 0.2f;
			} else if (tipCorners [2].x > corners [2].x) {
				moveX = -Mathf.Abs (corners [2].x - tipCorners [2].x) - 0.2f;
			}
			transform.position = new Vector3 (parent.position.x + moveX, parent.position.y + y_offset, 0);
			break;
		}
		gameObject.SetActive (true);
	}

	public void OnClose ()
	{
		if (gameObject != null && gameObject.activeSelf) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// A position within 0.5 of the top edge gives TOP_MAIN, right or left by the sign of x.
	/// Otherwise a y above a third of |top y| gives TOP_RIGHT or TOP_LEFT, and everything else
	/// gives BOTTUON. With top y 6, (3, 2.5) is not near the top and 2.5 &gt; 2.0, so the result is
	/// TOP_RIGHT. An x of exactly 0 falls to BOTTUON.
	/// </summary>
	TIPAREA SetTipArea (Vector3 worldPos, Vector3[] fourCorner)
	{
		TIPAREA tType = TIPAREA.BOTTUON;
		if (Mathf.Abs (fourCorner [1].y - worldPos.y) <= 0.5f) {
			if (worldPos.x > 0) {
				tType = TIPAREA.TOP_MAIN_Right;
			} else {
				tType = TIPAREA.TOP_MAIN_Left;
			}
		} else if (worldPos.x > 0 && worldPos.y > Mathf.Abs (fourCorner [1].y * 0.3333f)) {
			tType = TIPAREA.TOP_RIGHT;
		} else if (worldPos.x < 0 && worldPos.y > Mathf.Abs (fourCorner [1].y * 0.3333f)) {
			tType = TIPAREA.TOP_LEFT;
		} else {
			tType = TIPAREA.BOTTUON;
		}
		return tType;
	}
}
