/*
 * Runs a single in-game popup with an OK button or an OK/Cancel pair and a message line. The
 * instance property finds an existing popup in the scene or creates one from an asset-bundle
 * prefab. ShowOk and ShowOkCancel hide all buttons, enable the ones they need, and remember a
 * receiver object and method names. The press handlers play a sound, hide the popup, then call the
 * remembered method on the receiver through SendMessage. Escape destroys the popup without calling
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class POPWindowUI_InGame : MonoBehaviour
{
    public GameObject okButton;
    public GameObject OnlyOkButton;
    public GameObject cancelButton;
    public Text msgLabel;
    public FE.LocalizedText localizedLable;
    private static LuaFunction m_Hook_Start;
    private static LuaFunction m_Fix_Start;
    private static LuaFunction m_Hook_CloseButton;
    private static LuaFunction m_Fix_CloseButton;
    private static LuaFunction m_Hook_Update;
    private static LuaFunction m_Fix_Update;
    private static LuaFunction m_Hook_ShowOk;
    private static LuaFunction m_Fix_ShowOk;
    private static LuaFunction m_Hook_ShowOkCancel;
    private static LuaFunction m_Fix_ShowOkCancel;
    private static LuaFunction m_Hook_Hide;
    private static LuaFunction m_Fix_Hide;
    private static LuaFunction m_Hook_onPressOk;
    private static LuaFunction m_Fix_onPressOk;
    private static LuaFunction m_Hook_onPressCancel;
    private static LuaFunction m_Fix_onPressCancel;
    /// <summary>
    /// Cached popup. A destroyed popup compares equal to null through Unity's overloaded operator,
    /// so the next access searches again or makes a new one.
    /// </summary>
    private static POPWindowUI_InGame instance_ = null;
    public static POPWindowUI_InGame instance
    {
        get
        {
            if (null == instance_)
            {
                instance_ = FindObjectOfType(typeof(POPWindowUI_InGame)) as POPWindowUI_InGame;
                if (null == instance_)
                {
                    // Reached only when no popup exists in the scene. The prefab must have a
                    // POPWindowUI_InGame component, or instance_ stays null.
                    GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fbgame/res/uiresources/prefabs/popwindowui_ingame.prefab");
                    GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                    instance_ = obj.GetComponent<POPWindowUI_InGame>();
                }
            }
            return instance_;
        }
    }
    void Start()
    {
        if (m_Hook_Start != null)
        {
            m_Hook_Start.Call(new object[] { this });
            return;
        }
        if (m_Fix_Start != null)
        {
            m_Fix_Start.Call(new object[] { this });
        }
    }
    /// <summary>
    /// Turns off all three buttons so each Show method starts from a blank layout and enables only
    /// its own set.
    /// </summary>
    void CloseButton()
    {
        if (m_Hook_CloseButton != null)
        {
            m_Hook_CloseButton.Call(new object[] { this });
            return;
        }
        if (m_Fix_CloseButton != null)
        {
            m_Fix_CloseButton.Call(new object[] { this });
        }
        cancelButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(false);
        OnlyOkButton.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(new object[] { this });
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(new object[] { this });
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Removes the whole popup rather than hiding it, and neither callback is sent to the
            // receiver.
            Destroy(transform.gameObject);
        }
    }
    /// <summary>
    /// Set by the Show methods and read by the press handlers. They are not cleared after a press,
    /// so a later press reuses the last values.
    /// </summary>
    GameObject eventReceiver_;
    string okMethodName_;
    string cancelMethodName_;
    public void ShowOk(string msgID, GameObject eventReceiver, string okMethodName)
    {
        if (m_Hook_ShowOk != null)
        {
            m_Hook_ShowOk.Call(new object[] { this, msgID, eventReceiver, okMethodName });
            return;
        }
        if (m_Fix_ShowOk != null)
        {
            m_Fix_ShowOk.Call(new object[] { this, msgID, eventReceiver, okMethodName });
        }
        gameObject.SetActive(true);
        SingletonMono<AudioManager>.Instance.PlayClip("03PanelOpen", false, null);
        localizedLable.enabled = false;
        CloseButton();
        // ShowOk treats its text as a localization key, while ShowOkCancel shows msg as given.
        msgLabel.text = Localization.Localize(msgID);
        OnlyOkButton.gameObject.SetActive(true);

        eventReceiver_ = eventReceiver;
        // cancelMethodName_ is left as before here. The cancel button stays hidden, so it is not
        // used.
        okMethodName_ = okMethodName;

    }
    public void ShowOkCancel(string msg, GameObject eventReceiver, string okMethodName, string cancelMethodName)
    {
        if (m_Hook_ShowOkCancel != null)
        {
            m_Hook_ShowOkCancel.Call(new object[] { this, msg, eventReceiver, okMethodName, cancelMethodName });
            return;
        }
        if (m_Fix_ShowOkCancel != null)
        {
            m_Fix_ShowOkCancel.Call(new object[] { this, msg, eventReceiver, okMethodName, cancelMethodName });
        }
        gameObject.SetActive(true);
        SingletonMono<AudioManager>.Instance.PlayClip("03PanelOpen", false, null);
        localizedLable.enabled = false;
        CloseButton();
        msgLabel.text = msg;
        cancelButton.gameObject.SetActive(true);
        okButton.gameObject.SetActive(true);
        eventReceiver_ = eventReceiver;
        okMethodName_ = okMethodName;
        cancelMethodName_ = cancelMethodName;
    }

    public void Hide()
    {
        if (m_Hook_Hide != null)
        {
            m_Hook_Hide.Call(new object[] { this });
            return;
        }
        if (m_Fix_Hide != null)
        {
            m_Fix_Hide.Call(new object[] { this });
        }
        gameObject.SetActive(false);
    }

    public void onPressOk()
    {
        if (m_Hook_onPressOk != null)
        {
            m_Hook_onPressOk.Call(new object[] { this });
            return;
        }
        if (m_Fix_onPressOk != null)
        {
            m_Fix_onPressOk.Call(new object[] { this });
        }
        SingletonMono<AudioManager>.Instance.PlayClip("05ButtonClickOK", false, null);
        // The popup is hidden before the callback, so a receiver that opens the popup again from
        // its handler leaves it visible.
        Hide();
        if (null != eventReceiver_)
        {
            // With DontRequireReceiver, a missing method on the receiver is skipped silently
            // instead of logging an error.
            eventReceiver_.SendMessage(okMethodName_, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void onPressCancel()
    {
        if (m_Hook_onPressCancel != null)
        {
            m_Hook_onPressCancel.Call(new object[] { this });
            return;
        }
        if (m_Fix_onPressCancel != null)
        {
            m_Fix_onPressCancel.Call(new object[] { this });
        }
        SingletonMono<AudioManager>.Instance.PlayClip("06ButtonClickCancel", false, null);
        Hide();
        if (null != eventReceiver_)
        {
            eventReceiver_.SendMessage(cancelMethodName_, SendMessageOptions.DontRequireReceiver);
        }
    }
}
