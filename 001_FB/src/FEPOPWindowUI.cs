/*
 * Global message box with either an OK button or OK and Cancel buttons. The instance property
 * finds an existing component, or else instantiates the prefab with its camera hidden. Each Show
 * method returns at once while the camera is active, so only one message is on screen at a time.
 * Otherwise it fills the texts, chooses the buttons and stores handlers: C# Actions, method names
 * sent by SendMessage to a receiver, or Lua functions. The press handlers hide the box with a
 * tween and call whichever handler was stored. The method names LoadTitle and QuitGame are handled
 * here instead of being sent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;


public class FEPOPWindowUI :MonoBehaviour {

	static FEPOPWindowUI  instance_;
	public Camera rootCamera;
	public GameObject okButton;
	public GameObject OnlyOkButton;
	public GameObject cancelButton;
	public Text msgLabel;
	public Text okBtnText;
	public Text cancelBtnText;
	public Text titleText;
	GameObject eventReceiver_;
	string okMethodName_;
	string cancelMethodName_;
    Action OkCallBack;
    Action CancelCallBack;
	/// <summary>
	/// Resolved lazily; once OnDestroy clears instance_, the next access searches the scene again
	/// or builds a new box.
	/// </summary>
	public static FEPOPWindowUI instance{
		get{
			if(null == instance_){
				instance_ = FindObjectOfType(typeof(FEPOPWindowUI)) as FEPOPWindowUI;
				if(null == instance_){
					var prefab =  AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/PopWindowUI.prefab");
					GameObject go = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
					instance_ = go.GetComponent<FEPOPWindowUI>();
					instance_.rootCamera.gameObject.SetActive(false);
				}
			}
			return instance_;
		}
	}
	void Start () {
		
	}
	/// <summary>
	/// Starts the open tweens and hides all three buttons, so each Show method enables only the
	/// ones it needs.
	/// </summary>
	void CloseButton(){
		CommonFunc.HOTweenRestartById("PopWinIn",null,()=>{
			CommonFunc.HOTweenRestartById("ColWinIn",null);
		});
		cancelButton.gameObject.SetActive(false);
		okButton.gameObject.SetActive(false);
		OnlyOkButton.gameObject.SetActive(false);
	}
    void Update()
    {
        // Escape destroys the whole box; OnDestroy then clears the static reference, so the next
        // access rebuilds it.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Destroy(transform.gameObject);
            return;
        }
    }
    public void ShowOk(string msg, GameObject eventReceiver = null, string okMethodName = null, Action _okCall = null)
    {
		// An active camera means a box is already shown; a second request while it is open is
		// dropped, not queued.
		if(rootCamera.gameObject.activeSelf){
			return;
		}
		SingletonMono<AudioManager>.Instance.PlayClip("TipSound_WinOpen",false);
		CloseButton();
		msgLabel.text = msg;
		rootCamera.gameObject.SetActive(true);
		OnlyOkButton.gameObject.SetActive(true);
        eventReceiver_ = eventReceiver;
        okMethodName_ = okMethodName;
        OkCallBack = _okCall;
		titleText.text = I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_Title",true,0,true,false,null,null);
    }
	
	/// <summary>
	/// Custom title; OK and Cancel labels come from localization, and no Actions are stored.
	/// </summary>
	public void ShowOkCancel(string msg, GameObject eventReceiver, string okMethodName, string cancelMethodName,string titleName)
    {
		ShowOkCancel(msg,eventReceiver,okMethodName,cancelMethodName,null,null,I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_OKBtn",true,0,true,false,null,null),
		             I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_CancelBtn",true,0,true,false,null,null),titleName);
    }

    /// <summary>
    /// Localized default labels and title.
    /// </summary>
    public void ShowOkCancel(string msg, GameObject eventReceiver, string okMethodName, string cancelMethodName = null, Action _okCall = null, Action _cancelCall = null)
    {
		 ShowOkCancel(msg,eventReceiver,okMethodName,cancelMethodName,_okCall,_cancelCall,I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_OKBtn",true,0,true,false,null,null),
		                           I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_CancelBtn",true,0,true,false,null,null),
		                           I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_Title",true,0,true,false,null,null));
    }
	

    /// <summary>
    /// Lua callers: localized default labels and title, then the Lua-only overload.
    /// </summary>
    public void ShowOkCancel(string msg, LuaFunction _okCall = null, LuaFunction _cancelCall = null)
    {
		 ShowOkCancel(msg, _okCall, _cancelCall, I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_OKBtn", true, 0, true, false, null, null),
		                           I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_CancelBtn", true, 0, true, false, null, null),
		                           I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_Title", true, 0, true, false, null, null));
    }

    public void ShowOkCancel(string msg, GameObject eventReceiver, string okMethodName, string cancelMethodName,
        Action _okCall, Action _cancelCall, string okBtnName, string cancelBtnName)
    {
        ShowOkCancel(msg, eventReceiver, okMethodName, cancelMethodName, _okCall, _cancelCall, okBtnName, cancelBtnName, I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_Title", true, 0, true, false, null, null));
    }
	
    /// <summary>
    /// Stores both method names and Actions; at press time an Action runs only when its method name
    /// is empty.
    /// </summary>
    public void ShowOkCancel(string msg, GameObject eventReceiver, string okMethodName, string cancelMethodName,
        Action _okCall, Action _cancelCall, string okBtnName, string cancelBtnName,string titleName)
    {
		if(rootCamera.gameObject.activeSelf){
			return;
		}
		SingletonMono<AudioManager>.Instance.PlayClip("TipSound_WinOpen",false);
		CloseButton();
		msgLabel.text = msg;
		rootCamera.gameObject.SetActive(true);
		cancelButton.gameObject.SetActive(true);
		okButton.gameObject.SetActive(true);
        eventReceiver_ = eventReceiver;
        okMethodName_ = okMethodName;
        cancelMethodName_ = cancelMethodName;
        OkCallBack = _okCall;
        CancelCallBack = _cancelCall;
        okBtnText.text = okBtnName;
        cancelBtnText.text = cancelBtnName;
		titleText.text = titleName;
    }
	LuaFunction OkCallLuaBack;
	LuaFunction CancelCallLuaBack;
    /// <summary>
    /// Clears every C# handler and the receiver, so the press handlers reach only the Lua
    /// functions.
    /// </summary>
    public void ShowOkCancel(string msg, LuaFunction _okCall, LuaFunction _cancelCall,
       string okBtnName, string cancelBtnName, string titleName)
    {
        if (rootCamera.gameObject.activeSelf)
        {
            return;
        }
        SingletonMono<AudioManager>.Instance.PlayClip("TipSound_WinOpen", false);
        CloseButton();
        msgLabel.text = msg;
        rootCamera.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
        okButton.gameObject.SetActive(true);
        Debug.Log("Set Lua OK");
        eventReceiver_ = null;
        okMethodName_ = null;
        cancelMethodName_ = null;
        OkCallBack = null;
        CancelCallBack = null;
        OkCallLuaBack = _okCall;
        CancelCallLuaBack = _cancelCall;
        okBtnText.text = okBtnName;
        cancelBtnText.text = cancelBtnName;
        titleText.text = titleName;
    }

    /// <summary>
    /// Passes an empty method name so onPressOk calls _okCall, then replaces the localized title
    /// that ShowOk set.
    /// </summary>
    public void ShowOK(string msg, string title, Action _okCall = null)
    {
        ShowOk(msg, null, "", _okCall);
        if (titleText != null)
        {
            titleText.text = title;
        }
    }

    /// <summary>
    /// The camera is turned off only after the out tween ends, so the Show methods keep refusing
    /// new boxes until then.
    /// </summary>
    public void Hide(){
		CommonFunc.HOTweenRestartById("PopWinOut",null,()=>{
			CommonFunc.HOTweenRestartById("ColWinOut",null);
			if(rootCamera.gameObject.activeSelf){
				rootCamera.gameObject.SetActive(false);
			}
		});
       
    }
    
    public void onPressOk() {
		Hide();

        //need destory,important!
        if (OkCallLuaBack != null)
        {
            OkCallLuaBack.Call();
            OkCallLuaBack.Dispose();
            OkCallLuaBack = null;
            OkCallBack = null;
            if (CancelCallLuaBack != null)
            {
                CancelCallLuaBack.Dispose();
                CancelCallLuaBack = null;
            }
        }

        // The Action runs only when no method name was given; ShowOK passes an empty name so this
        // branch is taken.
        if (string.IsNullOrEmpty(okMethodName_) && OkCallBack != null)
        {
            OkCallBack();
        }

        // LoadTitle and QuitGame are handled locally; any other name is sent to the receiver, and
        // a receiver without that method raises no error.
        if (ProcessMethod(okMethodName_)) return;

        if (null != eventReceiver_)
        {
            eventReceiver_.SendMessage(okMethodName_, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void onPressCancel() {
		
		Hide();
        if (OkCallLuaBack != null)
        {
            OkCallLuaBack.Dispose();
            OkCallLuaBack = null;
        }
        if (CancelCallLuaBack != null)
        {
            CancelCallLuaBack.Call();
            CancelCallLuaBack.Dispose();
            CancelCallLuaBack = null;
            return;
        }
        // Without a cancel method name, only the Action runs, and the method stops.
        if (string.IsNullOrEmpty(cancelMethodName_))
        {
            if (CancelCallBack != null)
            {
                CancelCallBack();
            }
			return;
        }

        if (ProcessMethod(cancelMethodName_)) return;

        if (null != eventReceiver_)
        {
            eventReceiver_.SendMessage(cancelMethodName_, SendMessageOptions.DontRequireReceiver);
        }
	}

    /// <summary>
    /// Returns true when the name is handled here. LoadTitle tears down the socket, pools, loading
    /// UI, asset bundles, UI contexts, guide lists, cached window lists, SDK state and Lua message
    /// events, then loads the launch scene with OnCallGameTitle as its completion callback.
    /// </summary>
    bool ProcessMethod(string methodName)
    {
        if ("LoadTitle" == methodName)
        {
            MatchManager.SetIsActived(false);
            CHFuncSocket.instance.CloseAndDestory();
            AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager").Clear();
            LoadingUI.Instance.DestroySelf();
            AssetBundleLoader.UnloadAllAssetBundles(true);
            UIContextMgr.Clear();
            UsersDataManager.GuideIDList.Clear();
            UsersDataManager.GuideIDListServer.Clear();
            FENoScenceWinMgr.LoadedList.Clear();
            FEPOPWINMgr.winLoadedList.Clear();
            UsersDataManager.ClearSdk();
            LuaFramework.Util.CallMethod("Game", "ClearMessageEvery");
            UISceneMgr.instance.LoadSceneAsync("launch", SceneLoading.LoadingType.None, null, OnCallGameTitle);
            return true;
        }

        if ("QuitGame" == methodName)
        {
            Application.Quit();
            return true;
        }

        return false;
    }

    void OnCallGameTitle()
    {
        if (FBGame_Title.instance != null)
        {
            FBGame_Title.instance.OnHandleAfterReturnTitle();
        }
    }

    /// <summary>
    /// Clearing the static field keeps instance from returning a destroyed box.
    /// </summary>
    private void OnDestroy()
    {
        OkCallBack = null;
        CancelCallBack = null;
        instance_ = null;
    }
}
