using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopWindow2UI : MonoBehaviour {

	public Camera 		rootCamera;

	public Text 		txt_Message;
	public Text 		txt_title;

	public GameObject 	btn_OK;
	public GameObject	btn_Cancel;
	public GameObject	btn_Close;
	
	public GameObject 	msg_icon;
	public GameObject 	anounce_icon;
	public GameObject 	obj_NormalWin;
	public GameObject 	obj_ChangeWin;
	public GameObject 	obj_ChangOK;
	public GameObject 	obj_ChangCancel;
	public InputField 	infd_nameField;

	private static PopWindow2UI instance_;
	/// <summary>
	/// Same lazy singleton as the other popups. The prefab's camera is hidden on creation, so
	/// nothing shows until one of the Show methods runs.
	/// </summary>
	public static PopWindow2UI instance 
	{
		get
		{
			if(null == instance_)
			{
				instance_ = FindObjectOfType(typeof(PopWindow2UI)) as PopWindow2UI;
				if(null == instance_)
				{
					GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/PopWindow2UI.prefab");
					GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
					instance_ = go.GetComponent<PopWindow2UI>();
					instance_.rootCamera.gameObject.SetActive(false);
				}
			}
			return instance_;
		}
	}

	// do action
	private System.Action 	OK;
	private System.Action 	Cancel;
	private System.Action 	Close;
	private System.Action 	ChangeNameOK;
	private System.Action 	ChangeNameCancel;

	/// <summary>
	/// Show the specified message, title, OKAction and CancelAction.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="OKAction">OK action.</param>
	/// <param name="CancelAction">Cancel action.</param>
	public void Show(string message, string title , System.Action OKAction ,System.Action CancelAction)
	{
		txt_Message.text = message;
		txt_title.text = title;
		rootCamera.gameObject.SetActive(true);
		OK = OKAction;
		Cancel = CancelAction;
		btn_Cancel.SetActive(true);
		btn_OK.SetActive(true);
		btn_Close.SetActive(false);
	
		msg_icon.SetActive(true);
		anounce_icon.SetActive(false);
		obj_NormalWin.SetActive(true);
		obj_ChangeWin.SetActive(false);
	}

	/// <summary>
	/// Shows the announce.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="Close">Close.</param>
	public void ShowAnnounce(string message, string title , System.Action Close = null) {
		txt_Message.text = message;
		txt_title.text = title;
		rootCamera.gameObject.SetActive(true);
		this.Close = Close;
		btn_Cancel.SetActive(false);
		btn_OK.SetActive(false);
		btn_Close.SetActive(true);

		msg_icon.SetActive(false);
		anounce_icon.SetActive(true);
		obj_NormalWin.SetActive(true);
		obj_ChangeWin.SetActive(false);
	}
	
	/// <summary>
	/// Shows the name of the change.
	/// </summary>
	public void ShowChangeName(System.Action changeNameAction, System.Action closeAction)
	{
		ChangeNameOK = changeNameAction;
		ChangeNameCancel = closeAction;
		rootCamera.gameObject.SetActive(true);
		obj_ChangOK.SetActive(true);
		obj_ChangCancel.SetActive(true);
		btn_Close.SetActive(false);
		
		msg_icon.SetActive(false);
		anounce_icon.SetActive(false);
		obj_NormalWin.SetActive(false);
		obj_ChangeWin.SetActive(true);
	}

	// call back

	public void OnClickOK()
	{
		// The camera is hidden before the callback runs. Each callback is cleared as it is used, so it
		// fires at most once per Show.
		rootCamera.gameObject.SetActive(false);
		System.Action ok = OK;
		OK = null;
		if (ok != null)
		{
			ok();
		}
	}
	public void OnClickCancel()
	{
		rootCamera.gameObject.SetActive(false);
		if (Cancel != null)
		{
			Cancel();
		}
		Cancel = null;
	}
	public void OnClickClose()
	{
		rootCamera.gameObject.SetActive(false);
		if (Close != null)
		{
			Close();
		}
		Close = null;
	}
	
	/// <summary>
	/// Raises the click change name ok event.
	/// </summary>
	public void OnClickChangeNameOK()
	{
		// An empty name shows a floating hint and keeps the dialog open. If FEGameMainUIStart has
		// no instance, nothing is shown.
		if (string.IsNullOrEmpty(instance.GetInputText()))
		{
			if (null != FEGameMainUIStart.Instance)
				FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(LocalizationManager.GetTranslation("inputyouname"));
			return;
		}
		
		string newName = instance.GetInputText();

		// On success the popup switches to an announcement. ShowAnnounce turns obj_ChangeWin off
		// and keeps the camera on.
		HttpModule.instance.ChangeUserName(UsersDataManager.instance.playUserData.sid, newName, null, UsersDataManager.OnSuccessChangeUserName,() =>{
			ShowAnnounce(LocalizationManager.GetTranslation("modifySuccess"),string.Empty, null);
			if (ChangeNameOK != null)
			{
				ChangeNameOK();
			}
		});
	}

	/// <summary>
	/// Raises the click change name close event.
	/// </summary>
	public void OnClickChangeNameClose()
	{
		rootCamera.gameObject.SetActive(false);
		if (ChangeNameCancel != null)
		{
			ChangeNameCancel();
		}
		ChangeNameCancel = null;
	}

	/// <summary>
	/// Last text that passed the length check. The field reverts to it when an edit goes over the
	/// limit.
	/// </summary>
	private string inputValue = string.Empty;
	
	/// <summary>
	/// Gets the input text.
	/// </summary>
	/// <returns>The input text.</returns>
	public string GetInputText()
	{
		return infd_nameField.text;
	}
	/// <summary>
	/// Sets the input text.
	/// </summary>
	/// <param name="text">Text.</param>
	public void SetInputText(string text)
	{
		infd_nameField.text = text;
	}
	
	/// <summary>
	/// Raises the check name input event.
	/// </summary>
	public void OnCheckNameInput()
	{
		// 名字字数限制为12
		if (CommonFunc.CheckStringLength(infd_nameField.text) <= 12)
		{
			inputValue = infd_nameField.text;
		}
		infd_nameField.text = inputValue;
	}
}
