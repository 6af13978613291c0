/*
 * Two public methods switch the assigned content object on and off.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour
{
	public GameObject contentObj;

	public void ShowHelpObj()
	{
		this.contentObj.SetActive(true);
	}

	public void CloseObj()
	{
		this.contentObj.SetActive(false);
	}
}
