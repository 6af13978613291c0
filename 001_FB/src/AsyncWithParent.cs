/*
 * Each frame, keeps this RectTransform's width equal to the linked Text's preferred width and
 * leaves its height as it is; it does nothing while no Text is linked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AsyncWithParent : MonoBehaviour
{
	public Text parent;

	private RectTransform thisRect;

	private void Start()
	{
		this.thisRect = base.GetComponent<RectTransform>();
	}

	private void Update()
	{
		if (this.parent == null)
		{
			return;
		}
		if (this.thisRect)
		{
			if (this.thisRect.sizeDelta.x != this.parent.preferredWidth)
			{
				this.thisRect.sizeDelta = new Vector2(this.parent.preferredWidth, this.thisRect.sizeDelta.y);
			}
		}
	}
}
