/*
 * Shows a popup, fills its texts and OK button from a PopUpDetails, and can lock the user
 * character's input while it is open. Pressing OK runs the stored close callback once and then
 * deactivates the object. OnDisable then hides the background and sets all six input flags back to
 * true, whether or not they were locked.
 */
using UnityEngine;
namespace FB{
public class UIPopUp : MonoBehaviour{
	[Header("Text")]
	public UnityEngine.UI.Text titleText;
	public UnityEngine.UI.Text contentText;
	[Header("Button")]
	public UnityEngine.UI.Text okButtonText;
	public UnityEngine.UI.Button okButton;
	[Header("Background")]
	public GameObject background;
	System.Action callbackOnClickClose;

	public void PopUp(bool isControlRestricted, PopUpDetails popUpDetails = null, bool isActive = true, System.Action cbOnClickClose = null){
		gameObject.SetActive(isActive);
		
		if (isActive)
		{
			// The close callback is replaced only when showing, so a hide call never installs one.
			callbackOnClickClose = cbOnClickClose;
		}

		if (isControlRestricted && isActive)
		{
			if (background != null)
			{
				background.SetActive(true);
			}
			if (Character.user != null)
			{
				Character.user.input.SetControlEnableWithoutRestting(false, false, false, false, false,false);
			}
		}

		if (popUpDetails != null){
			if (titleText != null && !string.IsNullOrEmpty(popUpDetails.textTitle)){
				titleText.text = popUpDetails.textTitle;
			}
			if (contentText != null && !string.IsNullOrEmpty(popUpDetails.textContent)){
				contentText.text = popUpDetails.textContent;
			}

			if (okButton != null) {
				// Clearing first keeps listeners from earlier popups from piling up. The detail
				// action is added before ClosePanel, so it runs before the panel closes. When
				// popUpDetails is null, the button keeps whatever listeners it already had.
				okButton.onClick.RemoveAllListeners();
				if (popUpDetails.unityAction != null) {
					okButton.onClick.AddListener (popUpDetails.unityAction);
				}
				okButton.onClick.AddListener (ClosePanel);
				if (okButtonText != null && !string.IsNullOrEmpty(popUpDetails.okButtonTitle)){
					okButtonText.text = popUpDetails.okButtonTitle;
				}
			}
		}
	}

	void ClosePanel () {
		if (callbackOnClickClose != null) {
			callbackOnClickClose ();
			callbackOnClickClose = null;
		}
		gameObject.SetActive (false);
	}

	void OnDisable(){
		callbackOnClickClose = null;
		if (background != null)
		{
			background.SetActive(false);
		}
		if (Character.user != null)
		{
			Character.user.input.SetControlEnableWithoutRestting(true, true, true, true, true, true);
		}
	}
}
}
