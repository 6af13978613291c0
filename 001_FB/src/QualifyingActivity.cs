/*
 * Shows a qualifying activity panel. ShowQualifyingInfo fills the localized description, activates
 * the object and starts a CommonFunc tween on moveTarget; the buttons open the shop's Frag tab or
 * the ladder, and OnClose hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class QualifyingActivity : MonoBehaviour 
{
	public Transform moveTarget;
	public Text contentLabel;


	public void ShowQualifyingInfo()
	{
		UpdateUI();
		gameObject.SetActive(true);
		CommonFunc.AddTweenAnimation(moveTarget, 1500f, moveTarget.localPosition.y);
	}

	void UpdateUI()
	{
		contentLabel.text = CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("ActivityDesc12"));
	}


	public void OnExchange()
	{
		Utile.OpenShop(FE_GameShop.ShopTab.Frag);
	}

	public void OnGoQualify()
	{
		Utile.OpenLadder();
	
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
