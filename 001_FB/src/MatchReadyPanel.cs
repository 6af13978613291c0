/*
 * Describes and drives the ready popup for a match. MatchReadyPanelContext points the window
 * system at a prefab on the "FBGame_Main/POP2" layer, and can optionally carry the ready-user slot
 * array. MatchReadyPanel subscribes to six message names in Awake and unsubscribes in OnDestroy.
 * Each message it receives is passed on to the Lua "Game" module's EventSendMessage under the same
 * name. Opening the panel may vibrate the device and, in the main game scene, play a match-success
 * sound.
 */
using System.Collections.Generic;
using LuaFramework;
public class MatchReadyPanelContext : WUIContext
{
    /// <summary>
    /// Filled only by the one-argument constructor; the parameterless constructor leaves it null.
    /// </summary>
    public MatchManager.ReadyUserInfo[] slotDatas;
    public MatchReadyPanelContext() : base("assets/fblobby/res/prefab/popwin/popwinii/Match3V3Panel.prefab",
        new string[] { "FBGame_Main/POP2" })
    {
    }
    public MatchReadyPanelContext(MatchManager.ReadyUserInfo[] _slotdatas) : base("assets/fblobby/res/prefab/popwin/popwinii/Match3V3Panel.prefab",
        new string[] { "FBGame_Main/POP2" })
    {
        this.slotDatas = _slotdatas;
    }
}

public class MatchReadyPanel : FEWINUIBehaviour
{
    /// <summary>
    /// Static handle to the live panel, set in Awake and cleared in OnDestroy, so it is null
    /// whenever no panel exists.
    /// </summary>
    public static MatchReadyPanel instance;
    /// <summary>
    /// Builds a fresh list on every read, so the register and remove calls each receive their own
    /// copy of the same six names.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>()
            {
                "Match_Panel_StartGame",
                "Match_Panel_IEnumerator_Slider_Down",
                "Match_Panel_Hiding_Slider",
                "Match_Panel_Init_3V3Guide_Panel",
                "Match_Panel_Init_3V3Guide_ChangBtnListen",
                "Match_Panel_Init_3V3Guide_RevertBtnListen"
            };
        }
    }
    public override void OnMessage(IMessage message)
    {
        string name = message.Name;
        object body = message.Body;
        switch (name)
        {
            case "Match_Panel_StartGame":
                {
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_StartGame");
                }
                break;
            case "Match_Panel_IEnumerator_Slider_Down":
                {
                    // Only this message carries a payload; its body must be a boxed float, or the
                    // cast throws before the Lua call is made.
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_IEnumerator_Slider_Down", (float)body);
                }
                break;
            case "Match_Panel_Hiding_Slider":
                {
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_Hiding_Slider");
                }
                break;
            case "Match_Panel_Init_3V3Guide_Panel":
                {
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_Init_3V3Guide_Panel");
                }
                break;
            case "Match_Panel_Init_3V3Guide_ChangBtnListen":
                {
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_Init_3V3Guide_ChangBtnListen");
                }
                break;
            case "Match_Panel_Init_3V3Guide_RevertBtnListen":
                {
                    Util.CallMethod("Game", "EventSendMessage", "Match_Panel_Init_3V3Guide_RevertBtnListen");
                }
                break;
            // Names outside the six in MessageList are ignored.
            default:
                break;
        }
    }
    public override void UIAwake()
    {
        base.UIAwake();
    }
    public override void Open()
    {
        base.Open();
        // Vibration happens only when the global switch is on; the argument 2 is passed through to
        // NativeUtility unchanged.
        if (GlobalConfigureManager.OPEN_VIBRATION)
        {
            NativeUtility.instance.Vibrate(2);
        }
        UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        // Both casings of the scene name are accepted; in any other scene the sound is skipped.
        if (currentScene.name == "gamemain" || currentScene.name == "gameMain")
        {
            SingletonMono<AudioManager>.Instance.PlayClip("MatchSuccess");
        }
    }
    public override void Close()
    {
        base.Close();
    }
    void Awake()
    {
        instance = this;

        // The remove call runs first, so the register that follows starts with none of these names
        // subscribed for this object.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing the static before unsubscribing keeps other code from reaching a destroyed
        // panel through instance.
        instance = null;
        RemoveMessage(this, MessageList);
    }

    void OnEnable()
    {

    }
}
