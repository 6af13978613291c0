using UnityEngine;

using I2.Loc;
/// <summary>
/// Wrapper over the Java gamepad class through JNI. Most queries call static methods on that class,
/// and the calls only work on an Android device.
/// </summary>
public class FDGamepadSDK
{
	//游戏中的Activity
    private AndroidJavaObject m_unityinstance;
    public AndroidJavaObject unityContext {
        get {
            // The activity is fetched once and cached. Destroy clears it, so the next access
            // fetches it again.
            if (m_unityinstance == null)
            {
                using (AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
                {
                    m_unityinstance = unity.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            return m_unityinstance;
        }
    }  

    //静态类SDK。
    public AndroidJavaClass m_FDGamepadClass;
    public AndroidJavaClass FDGamepadClass {
        get
        {
            // Created on first use. Setting null makes the next read create a new handle.
            if (m_FDGamepadClass == null) {
                m_FDGamepadClass = new AndroidJavaClass("com.zenvalor.fdgamepadsdk.FDGamepadSDK");
            }
            return m_FDGamepadClass;
        }
        set
        {
            m_FDGamepadClass = value;
        }
    }
    //实例sdk.GetGamepad()返回FDGamepadSDK的Gamepad实例。如果当前没有支持按键或设备取消了连接，可能会返回空。
    public AndroidJavaObject m_FDGamepad;
    public AndroidJavaObject FDGamepad {
        get
        {
            // A null result is not cached, so each read calls GetGamepad again until an instance
            // comes back.
            if (m_FDGamepad == null)
            {
                m_FDGamepad = FDGamepadClass.CallStatic<AndroidJavaObject>("GetGamepad");
            }
            return m_FDGamepad;
        }
        set
        {
            m_FDGamepad = value;
        }
    }
    /// <summary>
    /// runOnUiThread queues the call, so the gamepad may not be initialized yet when this returns.
    /// </summary>
    public void InitGamepad()
    {
        //Unity主线程只能执行UiThread的回调
        unityContext.Call ("runOnUiThread",new AndroidJavaRunnable(InitGamepadInternal));
    }
    //手柄初始化
    public void InitGamepadInternal()
    {
        FDGamepadClass.CallStatic("InitGamepad");
    }
    

    //通过按键名字检测对应按键上的状态，参考FDGamePad公共变量中预设的按键字符串类型Button
    public bool ButtonPress(string key)
    {
        // key is used as the name of a static Java method returning a boolean. The JavaButton
        // names match the method names used below, so their ToString() values can be passed.
        return FDGamepadClass.CallStatic<bool>(key);
    }
    public float StickValue(string key)
    {
        // Same as ButtonPress, but for methods returning a float, such as the four stick axes.
        return FDGamepadClass.CallStatic<float>(key);
    }
    //Unity常用按键判定
    public bool ButtonA()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonA");
    }
    public bool ButtonB()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonB");
    }
    public bool ButtonX()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonX");
    }
    public bool ButtonY()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonY");
    }
    public bool ButtonLT()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonLT");
    }
    public bool ButtonRT()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonRT");
    }
    public bool ButtonLB()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonLB");
    }
    public bool ButtonRB()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonRB");
    }
    public bool ButtonThumbL()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonThumbL");
    }
    public bool ButtonThumbR()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonThumbR");
    }
    public bool ButtonSelect()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonSelect");
    }
    public bool ButtonStart()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonStart");
    }
    public bool ButtonBack()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonBack");
    }
    public bool ButtonHome()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonHome");
    }
    public bool ButtonMenu()
    {
        return FDGamepadClass.CallStatic<bool>("ButtonMenu");
    }
    public bool DpadUp()
    {
        return FDGamepadClass.CallStatic<bool>("DpadUp");
    }
    public bool DpadDown()
    {
        return FDGamepadClass.CallStatic<bool>("DpadDown");
    }
    public bool DpadLeft()
    {
        return FDGamepadClass.CallStatic<bool>("DpadLeft");
    }
    public bool DpadRight()
    {
        return FDGamepadClass.CallStatic<bool>("DpadRight");
    }
    public float LeftStickX()
    {
        return FDGamepadClass.CallStatic<float>("LeftStickX");
    }
    public float LeftStickY()
    {
        return FDGamepadClass.CallStatic<float>("LeftStickY");
    }
    public float RightStickX()
    {
        return FDGamepadClass.CallStatic<float>("RightStickX");
    }
    public float RightStickY()
    {
        return FDGamepadClass.CallStatic<float>("RightStickY");
    }
    //返回手柄是否已经链接。//手柄连接状态
    public bool IsConnected
    {
        get
        {
            // Reads the Java field directly; only the value 1 counts as connected. If FDGamepad is
            // null, this returns false.
            AndroidJavaObject gamepad = FDGamepad;
            if (gamepad == null)
            {
                return false;
            }
            int conn = gamepad.Get<int>("mConnectionState");
            return conn == 1;
        }
    }

    //手柄连接
    public void ConnectGamepad()
    {
        FDGamepadClass.CallStatic("Connect");
    }
    //手柄断开连接
    public void DisconnectGamepad()
    {
        FDGamepadClass.CallStatic("Disconnect");
    }
    public void Destroy()
    {
        // Reading FDGamepad here may call GetGamepad once more. Only the gamepad instance and the
        // activity are released; the static class handle is kept.
        if (FDGamepad != null)
        {
            FDGamepad.Call("onDestroy");
            m_FDGamepad = null;
        }
        m_unityinstance = null;
    }
    /// <summary>
    /// Each name equals a Java static method name, for use with ButtonPress and StickValue.
    /// </summary>
    public enum JavaButton
    {
        /// <summary>
        ///  A
        /// </summary>
        ButtonA,
        /// <summary>
        /// B
        /// </summary>
        ButtonB,
        /// <summary>
        /// X
        /// </summary>
        ButtonX,
        /// <summary>
        /// Y
        /// </summary>
        ButtonY,
        /// <summary>
        /// The button l t.
        /// </summary>
        ButtonLT,
        /// <summary>
        /// The button RT.
        /// </summary>
        ButtonRT,
        /// <summary>
        /// The button lb.
        /// </summary>
        ButtonLB,
        /// <summary>
        /// The button rb.
        /// </summary>
        ButtonRB,
        /// <summary>
        /// The button thumb l.
        /// </summary>
        ButtonThumbL,
        /// <summary>
        /// The button thumb r.
        /// </summary>
        ButtonThumbR,
        /// <summary>
        /// The button select.
        /// </summary>
        ButtonSelect,
        /// <summary>
        /// The button start.
        /// </summary>
        ButtonStart,
        /// <summary>
        /// The button back.
        /// </summary>
        ButtonBack,
        /// <summary>
        /// The button home.
        /// </summary>
        ButtonHome,
        /// <summary>
        /// The button menu.
        /// </summary>
        ButtonMenu,
        /// <summary>
        /// The dpad up.
        /// </summary>
        DpadUp,
        /// <summary>
        /// The dpad down.
        /// </summary>
        DpadDown,
        /// <summary>
        /// The dpad left.
        /// </summary>
        DpadLeft,
        /// <summary>
        /// The dpad right.
        /// </summary>
        DpadRight,
        /// <summary>
        /// The left stick x.
        /// </summary>
        LeftStickX,
        /// <summary>
        /// The left stick y.
        /// </summary>
        LeftStickY,
        /// <summary>
        /// The right stick x.
        /// </summary>
        RightStickX,
        /// <summary>
        /// The right stick y.
        /// </summary>
        RightStickY,
    }
    /// <summary>
    /// Nested type: inside this class the name KeyCode refers to this enum, not to
    /// UnityEngine.KeyCode.
    /// </summary>
    public enum KeyCode
    {
        /// <summary>
        /// A按键
        /// </summary>
        BTN_A,
        /// <summary>
        /// B按键
        /// </summary>
        BTN_B,
        /// <summary>
        /// X按键
        /// </summary>
        BTN_X,
        /// <summary>
        /// Y按键
        /// </summary>
        BTN_Y,
        /// <summary>
        /// 左扳机
        /// </summary>
        BTN_LT,
        /// <summary>
        /// 右扳机
        /// </summary>
        BTN_RT,
        /// <summary>
        /// 左肩膀按键
        /// </summary>
        BTN_LB,
        /// <summary>
        /// 右肩膀按键
        /// </summary>
        BTN_RB,
        /// <summary>
        /// Select按键
        /// </summary>
        BTN_SELECT,
        /// <summary>
        /// start按键
        /// </summary>
        BTN_START,
        /// <summary>
        /// 左3D按键
        /// </summary>
        BTN_THUMBL,
        /// <summary>
        /// 右3D按键
        /// </summary>
        BTN_THUMBR,
        /// <summary>
        /// D-pad上
        /// </summary>
        DPAD_UP,
        /// <summary>
        /// D-pad下
        /// </summary>
        DPAD_DOWN,
        /// <summary>
        /// D-pad左
        /// </summary>
        DPAD_LEFT,
        /// <summary>
        /// D-pad右
        /// </summary>
        DPAD_RIGHT,
        /// <summary>
        /// 返回按键
        /// </summary>
        BTN_BACK,

        /// <summary>
        /// Home键
        /// </summary>
        BTN_HOME,

        /// <summary>
        /// 菜单按键，不是全部的遥感器都有这个按键
        /// </summary>
        BTN_MENU,
        /// <summary>
        /// C按键
        /// </summary>
        BTN_C,
        /// <summary>
        /// Z按键
        /// </summary>
        BTN_Z,
        /// <summary>
        /// 自定义按键1
        /// </summary>
        BTN_M1,
        /// <summary>
        /// 自定义按键2
        /// </summary>
        BTN_M2,
        /// <summary>
        /// 自定义按键3
        /// </summary>
        BTN_M3,
        /// <summary>
        /// 自定义按键4
        /// </summary>
        BTN_M4,
        /// <summary>
        /// 游戏手柄X方向
        /// </summary>
        AXIS_X,
        /// <summary>
        /// 游戏手柄Y方向
        /// </summary>
        AXIS_Y,
        /// <summary>
        /// 游戏手柄Z方向
        /// </summary>
        AXIS_Z,
        /// <summary>
        /// 游戏手柄RZ方向
        /// </summary>
        AXIS_RZ,

        /// <summary>
        /// 左摇杆
        /// </summary>
        DPAD_THUMBSTICK_L,
        /// <summary>
        /// 右摇杆
        /// </summary>
        DPAD_THUMBSTICK_R,
        /// <summary>
        /// 十字键
        /// </summary>
        DPAD_CROSS_KEY,
    }

}
