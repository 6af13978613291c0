/*
 * UI row whose Set writes num into txt_attributeNum with a leading plus sign: 5 becomes "+5".
 */
using UnityEngine;
using UnityEngine.UI;
public class shopCharacterBuyAttribute : MonoBehaviour {
	public Text txt_attributeName;
	public Text txt_attributeNum;
	public shopCharacterBuyAttribute ()
	{
	}

	public void Set(int type,int num)
	{
		this.txt_attributeNum.text = string.Format("+{0}",num);
		
	}
}
