/*
 * Stores a reward with SetData, which then calls UpdateUI. SetAssistAttrColorByType tints a given
 * text according to a type code.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardAssist : MonoBehaviour
{
	public Text txt_assistName;

	public Image img_assistIcon;

	public GUIGradeImage assistGrade;

	public Text txt_attrLabel;

	public Text txt_countLabel;

	public Image img_borderImg;

	public Image img_typeImg;

	private RewardData Rdata;

	public void SetData(RewardData _data)
	{
		Rdata = _data;
		UpdateUI();
	}

	public void UpdateUI()
	{
	}

	public void SetAssistAttrColorByType(Text text, int type)
	{
		// Only codes 1 to 5 set a color, and any other code leaves the text's color unchanged.
		// Channels are written as n/255 to map 0–255 values into Unity's 0–1 range, so 1f stands
		// for 255.
		switch (type)
		{
		case 1:
			text.color = new Color(71f / 255f, 214f / 255f, 0f / 255f);
			break;
		case 2:
			text.color = new Color(53f / 255f, 142f / 255f, 233f / 255f);
			break;
		case 3:
			text.color = new Color(231f / 255f, 42f / 255f, 42f / 255f);
			break;
		case 4:
			text.color = new Color(1f, 178f / 255f, 54f / 255f);
			break;
		case 5:
			text.color = new Color(170f / 255f, 61f / 255f, 236f / 255f);
			break;
		}
	}
}
