/*
 * Boots the lobby main screen. Awake registers this view for three PureMVC camera messages, starts
 * audio and preloads the match-ready popup and the in-game UI prefab; Start waits for the end of
 * the frame, marks login and matchmaking active, loads the TopMain prefab under FBGame_Main/TOP
 * and then pushes or restores the main UI context. The rest bridges to Lua: properties read flags
 * from the GameActivityCtrl table, and the Check*LuaFunction helpers call GameActivityMgr
 * functions and unwrap the first return value with a typed default. Guide_ methods give the
 * tutorial flow single-call entry points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PureMVC.Interfaces;
using LuaInterface;

public class FEGameMainUIStart : View {

    /// <summary>
    /// Set in Awake and again in Start, and cleared in OnDestroy.
    /// </summary>
    public static FEGameMainUIStart Instance = null;

    /// <summary>
    /// When this Lua function is set, Awake calls it with this view and skips its own C# body;
    /// m_Fix_OnAwake instead runs first and the body still follows.
    /// </summary>
    private static LuaFunction m_Hook_OnAwake;
    private static LuaFunction m_Fix_OnAwake;

	public FloatingEffectPool EffectPool;
	[HideInInspector]
	public GameObject
		root_topmain;

	public ToolTip ToolTip;

	public Camera EffectCamera;

	public Camera UICamera;
    //晒图新加
    [HideInInspector]
    public bool CheckIfAllNotShow
    {
        get
        {
            // Gives false when the Lua manager or the GameActivityCtrl table is missing; otherwise
            // the field is unboxed with a cast, so it must hold a boolean.
            if (LuaScriptMgr.Instance != null)
            {
                LuaTable t = LuaScriptMgr.Instance.GetLuaTable("GameActivityCtrl");
                if (t != null)
                    return (bool)t["CheckIfAllNotShow"];

            }
            return false;
        }

    }
    public bool IfProfitLoginAll
    {
        get
        {
            if (LuaScriptMgr.Instance != null)
            {
                LuaTable t = LuaScriptMgr.Instance.GetLuaTable("GameActivityCtrl");
                if (t != null)
                    return (bool)t["ifProfitLoginAll"];

            }
            return false;
        }

    }
    public bool ifFirstPay
    {
        get
        {
            if (LuaScriptMgr.Instance != null)
            {
                LuaTable t = LuaScriptMgr.Instance.GetLuaTable("GameActivityCtrl");
                if (t != null)
                    return (bool)t["ifFirstPay"];

            }
            return false;
        }

    }
    public bool ifReceivedFirstReward
    {
        get
        {
            if (LuaScriptMgr.Instance != null)
            {
                LuaTable t = LuaScriptMgr.Instance.GetLuaTable("GameActivityCtrl");
                if (t != null)
                    return (bool)t["ifReceivedFirstReward"];

            }
            return false;
        }
    }
    /// <summary>
    /// Writes the flag back into the Lua table, so the next ifFirstPay read returns it; without the
    /// manager or table nothing happens.
    /// </summary>
    public void SetFirstPay(bool pay)
    {
        if (LuaScriptMgr.Instance != null)
        {
            LuaTable t = LuaScriptMgr.Instance.GetLuaTable("GameActivityCtrl");
            if (t != null)
                t.Set("ifFirstPay", pay);
        }
    }

    public LuaTable PromotionTable;

    /// <summary>
    /// Prefixes the name with the GameActivityMgr table, so FunctionLuaCall("Foo") calls
    /// GameActivityMgr.Foo; returns null when LuaScriptMgr.Instance is null.
    /// </summary>
    public object[] FunctionLuaCall(string funName, params object[] paras)
    {

        if (LuaScriptMgr.Instance != null)
        {
            return LuaScriptMgr.Instance.CallLuaFunction(string.Format("GameActivityMgr.{0}", funName), paras);
        }
        return null;
    }

    public bool CheckBooleanLuaFunction(string function, params object[] paras)
    {
        object[] tem = FunctionLuaCall(function, paras);
        bool ifB = false;
        // A null result, an empty result array and a nil first value all give false; otherwise the
        // first value must be a boxed bool.
        if (tem != null && tem.Length > 0 && tem[0] != null)
        {
            ifB = (bool)tem[0];
        }
        return ifB;
    }

    public string CheckStringLuaFunction(string function, params object[] paras)
    {
        object[] tem = FunctionLuaCall(function, paras);
        string str = string.Empty;
        // Any non-null first value becomes text through ToString; a missing result gives an empty
        // string.
        if (tem != null && tem.Length > 0 && tem[0] != null)
        {
            str = tem[0].ToString();
        }
        return str;
    }
    public int CheckIntLuaFunction(string function, params object[] paras)
    {
        object[] tem = FunctionLuaCall(function, paras);
        int j = 0;
        if (tem != null && tem.Length > 0 && tem[0] != null)
        {
            // Converts any boxed numeric value, such as a Lua number boxed as double.
            j = System.Convert.ToInt32(tem[0]);
        }
        return j;
    }

    public object CheckObjectLuaFunction(string function, params object[] paras)
    {
        object[] tem = FunctionLuaCall(function, paras);
        object o = null;
        if (tem != null && tem.Length > 0 && tem[0] != null)
        {
            o = tem[0];
        }
        return o;
    }

    //PureMVC
    //存储属于这个界面的关键通知
    private List<string> MessageList {
        get {
            return new List<string> {
                    "SetEffectCameraActive",
                    "SetEffectCameraInactive",
                    "NewPlayerCameraActive"

            };
        }
    }
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        var name = message.Name;
        var body = message.Body;
        switch (name)
        {
            case "SetEffectCameraActive":
                {
                    // Repeated messages change nothing because the current active state is checked
                    // first.
                    if (EffectCamera != null && !EffectCamera.gameObject.activeSelf)
                        EffectCamera.gameObject.SetActive(true);
                    break;
                }
            case "SetEffectCameraInactive":
                {
                    if (EffectCamera != null && EffectCamera.gameObject.activeSelf)
                        EffectCamera.gameObject.SetActive(false);
                    break;
                }
            case "NewPlayerCameraActive":
                {
                    if (this.UICamera != null)
                    {
                        // The body must be a boxed bool giving the UI camera's new active state.
                        this.UICamera.gameObject.SetActive((bool)body);
                    }
                    break;
                }
        }
    }

    #region Start脚本周期
    public void Awake()

    {

        //验证m_Hook_OnAwake和m_Fix_OnAwake有没添加对象

        if (m_Hook_OnAwake != null)

        {

            // With the hook set, everything below is skipped, including setting Instance, message
            // registration and the preloads.
            m_Hook_OnAwake.Call(this);

            return;

        }

        if (m_Fix_OnAwake != null)

        {

            m_Fix_OnAwake.Call(this);

        }

        //TEMP############################
        Time.timeScale = 1;
        //TEMP############################

        //PureMVC
        //实例化关键通知脚本实例
        Instance = this;
        //清理关键通知
        RemoveMessage(this, MessageList);
        //添加关键通知
        RegisterMessage(this, MessageList);
        //初始化声音
        AudioManager.Instance.Initialize();

        //预加载

        FEPOPWINMgr.PreLoad(new MatchReadyPanelContext());

        // The in-game UI prefab is cached in the static FBGame_Main.g_UIGameAsset, so it loads
        // only once while that field holds it.
        PreloadUIGameAsset();
    }

    public void OnDestroy()
    {
        RemoveMessage(this, MessageList);
        Instance = null;
    }

    IEnumerator Start()
    {
        // Waiting for the end of the frame lets the other scene objects finish Awake and Start
        // before scene paths such as FBGame_Main/TOP are looked up.
        yield return Yielders.EndOfFrame;
        Instance = this;
        //对UI界面进行初始化
        GameUIFunInit();
        InitObj();
        // InitObj must run first: LoadTopMain parents the prefab under root_topmain and calls
        // LoadPanel only when that root was found.
        LoadTopMain(LoadPanel);
        // Falls back to the scene object named EffectPool only when no pool was assigned in the
        // Inspector.
        if (EffectPool == null)
        {
            EffectPool = GameObject.Find("EffectPool").GetComponent<FloatingEffectPool>();
        }
    }

    private void LoadPanel()
    {
        // An empty context stack gets the main context pushed with a callback that calls
        // PreTimeLoad for it; a non-empty stack goes to UIRecoverSite instead.
        if (UIContextMgr.IsEmpty())
        {
            UIContextMgr.Push(new FBGame_MainContext(), null, () =>
            {
                UIContextMgr.PreTimeLoad(new FBGame_MainContext());           
            });
        }
        else
        {
            UIContextMgr.UIRecoverSite(new FBGame_MainContext());
        }
    }

    #endregion

    #region init
    /// <summary>
    /// 更新其它功能信息
    /// </summary>
    void GameUIFunInit()
    {
        //初始化匹配信息
        PublicGameData.isLoginSuccess = true;
        MatchManager.SetIsActived(true);
       
		//共享战队不需要调用页面重置接口
        if (PublicGameData.teamId == 0)
        {
            //模拟主界面触发页面状态重置
            HttpModule.instance.ResetMatchStatus(1);
        }

        // Matchmaking is marked active before Init, and the status reset above runs only when
        // teamId is 0.
        MatchManager.Init();

        //初始化聊天模式
        CHChatSocket.instance.ChatInit();

        //每次重新进入到界面后会切到main明bgm。
        if (!AudioManager.Instance.gameObject.activeSelf)
        {
            AudioManager.Instance.gameObject.SetActive(true);
        }

        //播放主界面bgm
        LuaFramework.Util.CallMethod("Game", "PlayLobbySound");
    }

    /// <summary>
    /// 获取遮罩界面的Gameobject
    /// </summary>
    void InitObj()
    {
      
        // Found by scene path; a missing TOP object leaves root_topmain null, which stops both the
        // prefab parenting and LoadPanel in LoadTopMain.
        root_topmain = GameObject.Find("FBGame_Main/TOP");

    }
    #endregion

    /// <summary>
    /// 加载
    /// </summary>
    void LoadTopMain(System.Action LoadAfter)
    {
        AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/topmain/TopMain.prefab", delegate(UnityEngine.Object[] objs)
        {
            if (objs != null && objs.Length > 0)
            {
                GameObject t_obj = Instantiate(objs[0]) as GameObject;
                if (t_obj != null && root_topmain != null)
                {
                    t_obj.transform.SetParent(root_topmain.transform);
                    t_obj.transform.localPosition = Vector3.zero;
                    t_obj.transform.localScale = Vector3.one;
                    RectTransform uiTransform = t_obj.GetComponent<RectTransform>();
                    uiTransform.offsetMax = Vector2.zero;
                    uiTransform.offsetMin = Vector2.zero;
                }
            }

            // LoadAfter runs whenever the root exists, even if the prefab failed to load or
            // instantiate.
            if (LoadAfter != null && root_topmain != null && root_topmain.transform != null)
            {
                LoadAfter();
            }
        }, null, true);
    }

    /// <summary>
    /// 滑动提示
    /// </summary>
    public void ShowRewardInfo(object reward_, UnityEngine.EventSystems.PointerEventData eventData)
    {
        //返回的是对象，不是object[]
        RewardData reward = reward_ as RewardData;
        // The tooltip appears only when the screen point maps onto this rect's plane for the
        // camera that took the press; a null reward is still passed on to GetRewardInfo.
        Vector2 pointerPoint;

        //将屏幕坐标转换为相对Canvas坐标  
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pointerPoint))
        {
            //显示提示
            this.ToolTip.SetToolTip(PublicDataManager.instance.GetRewardInfo(reward), pointerPoint);
        }
    }

    /// <summary>
    /// 激活跟随相机
    /// </summary>
    /// 
    public void SetEffectCameraActive()
    {
    }

    #region Preload
    private void PreloadUIGameAsset()
    {
        // The outer check skips the load when the asset is already cached; the callback checks
        // again because another load may have filled the field first.
        if (FBGame_Main.g_UIGameAsset == null)
        {
            Debug.Log("Game UI Preload Start");
            AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/UIResources/Prefabs/GameUI.prefab", delegate(UnityEngine.Object[] objs)
            {
                if (FBGame_Main.g_UIGameAsset)
                    return;

                if (objs != null && objs.Length > 0)
                {
                    FBGame_Main.g_UIGameAsset = objs[0];
                    Debug.Log("Game UI Preload End");
                }
            }, null, false);
        }
    }
    #endregion

    #region 新手
    /// <summary>
    /// 因为有的spring message 不能直接带参数，所以使用函数包含Context对象
    /// </summary>
    public void Guide_GameRookieMode()
    {
        UIContextMgr.PreLoad(new FE_GameRookieModeContext());
    }


    /// <summary>
    /// 返回到主界面
    /// </summary>
    public void Guide_GotoGameMain()
    {
        UIContextMgr.GotoRoot();
    }


    public void Guide_HideAllWin()
    {
        FEPOPWINMgr.HideAllWin();
    }


    public void Guide_FIXRookie()
    {
        Debug.Log(" ---------- ");
        // Pushes the rookie-mode context only when the main context is on top; anywhere else the
        // call does nothing.
        if (UIContextMgr.GetCurrentUIContext() is FBGame_MainContext)
            UIContextMgr.Push(new FE_GameRookieModeContext(), null, null);
    }
    #endregion
}
