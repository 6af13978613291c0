/*
 * Merges several controller sources into static axis and button properties that game code polls.
 * Setup runs once per process. It builds a persistent GameObject holding this component and an
 * FB.JoystickManager, points that manager's delegates at the OnIOS handlers that cache stick and
 * button values, starts the GamesirInput and FDGamepadSDK controllers, and forces a first connect.
 * Update refreshes Gamesir keys and caches the FD connection flag each frame. Each getter returns
 * the first non-zero or true value from the cached callbacks, Gamesir, FD, a Lua fix, then Unity's
 * Input. Methods check a Lua _Hook that replaces their body and call a _Fix afterwards; in the
 * getters the fix is one more source in the chain.
 */
using FB;
using UnityEngine;
using Gamesir;
using LuaInterface;
using System;

public class JoypadManager : MonoBehaviour {
    public static JoypadManager instance;
    /// <summary>
    /// Static, so it outlives the component: once Setup has run, later calls return early even
    /// after OnDestroy.
    /// </summary>
    private static bool everInit = false;
    private int connectCount = 0;
    private bool everConnected = false;
    public bool connected {
        get { return connectCount > 0; }
    }

    /// <summary>
    /// Static so the static getters can reach it; OnDestroy and OnApplicationQuit release it and
    /// set it to null.
    /// </summary>
    private static FDGamepadSDK fdGamePad;
    /// <summary>
    /// Refreshed once per frame by Update, so getters read a flag instead of asking the SDK; it is
    /// false whenever fdGamePad is null.
    /// </summary>
    private static bool fdGamePadConnect = false;
    
    public static void Setup() {
		// The hook runs on every call, before the everInit check, and replaces the rest of Setup.
		if (Setup_Hook != null) {   Setup_Hook.Call(); return;  }
        if (everInit) return;
        everInit = true;
        Debug.Log("Joypad Manager Setup.....");
        GameObject go = new GameObject("JoypadManager");
        DontDestroyOnLoad(go);
        // Adding the FB.JoystickManager runs its Awake, which passes this GameObject's name
        // "JoypadManager" to SetCallbackModule; the delegates are wired right after and bound to
        // this instance.
        instance = go.AddComponent<JoypadManager>();
        go.AddComponent<FB.JoystickManager>();
        FB.JoystickManager.OnJoystickStateChange = instance.OnIOSStateChange;
        FB.JoystickManager.OnJoystickButtonOperation = instance.OnIOSButtonState;
        FB.JoystickManager.OnJoystickRockerOperation = instance.OnIOSJoystickEvent;
        a = b = x = y = false;
        l1 = l2 = r1 = r2 = false;
        axisX = axisY = 0;
        GamesirInput.Instance().setHiddenConnectIcon(true);
        GamesirInput.Instance().onStart();
        fdGamePad = new FDGamepadSDK();
        fdGamePad.InitGamepad();
        // Forced, so the 15-second throttle in Connect does not apply; fdGamePad is created just
        // above, so the FD connect step can run.
        instance.Connect(true);
        if (Setup_Fix != null) {   Setup_Fix.Call();   }
    }

    /// <summary>
    /// Starts far in the past so the first non-forced Connect passes the throttle: -1000 + 15 is
    /// below any Time.time.
    /// </summary>
    private float lastConnectTime = -1000;
    private void OnApplicationFocus(bool focusStatus) {
        if (OnApplicationFocus_Hook != null) { OnApplicationFocus_Hook.Call(this, focusStatus);  return;  }
        // Regaining focus retries the connection, subject to the 15-second throttle in Connect.
        if (focusStatus) {
            Connect(false);
        }
        if (OnApplicationFocus_Fix != null) {   OnApplicationFocus_Fix.Call(this, focusStatus);   }
    }

    private void Update() {	
		if (Update_Hook != null) {   Update_Hook.Call(this);   return;  }
        GamesirInput.Instance().OnRefreshKeys();
        // The null check covers the time after OnDestroy or OnApplicationQuit, when fdGamePad is
        // null.
        fdGamePadConnect = fdGamePad != null && fdGamePad.IsConnected;
        if (Update_Fix != null) {   Update_Fix.Call(this);  }
    }

    public void Connect(bool forceConnect = true) {
		if (Connect_Hook != null) { Connect_Hook.Call(this, forceConnect);   return;  }
        // Non-forced calls within 15 seconds of the last attempt return here, which also skips
        // Connect_Fix. Example: last attempt at 20 s and refocus at 30 s gives 35 > 30, so it is
        // skipped; at 40 s it proceeds.
        if (!forceConnect && lastConnectTime + 15 > Time.time) return;
        lastConnectTime = Time.time;
        JoystickManager.Connect(15);
        // A Gamesir state of 0 counts as not connected, the same test the getters use, so
        // auto-connect is requested only then.
        if (GamesirInput.Instance().GetGameSirState() == 0) {
            GamesirInput.Instance().AutoConnectToGCM();
        }
        // An FD connect is attempted only when the SDK exists and reports no connection.
        if (fdGamePad != null && !fdGamePad.IsConnected) {
            fdGamePad.ConnectGamepad();
        }
        if (Connect_Fix != null) {   Connect_Fix.Call(this, forceConnect);  }
    }

    ////手柄摇杆的X轴 值区间：-1.0～1.0
    public static float AxisX {
        get {
			// The hook's first result is converted to float and returned as is, bypassing every
			// other source.
			if (get_AxisX_Hook != null) {	return Convert.ToSingle(get_AxisX_Hook.Call()[0]);	}
            // Zero means no input, so the chain moves on; a source that really reads 0 cannot be
            // told apart, and the next one decides. Example: cached axisX 0 and Gamesir 0.4 give
            // 0.4.
            if (axisX != 0) {
                return axisX;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                float ax = GamesirInput.Instance().GetAxis(GamesirInput.AXIS_X);
                if (ax != 0) {
                    return ax;
                }
            }
            if (fdGamePadConnect) {
                float ax = fdGamePad.LeftStickX();
                if (ax != 0) {  return ax;  }
            }
            // Unlike the button getters, the Lua fix value here is used only when non-zero, so
            // Unity's Input is still read after it.
            if (get_AxisX_Fix != null) {
                float ax = Convert.ToSingle(get_AxisX_Fix.Call()[0]);
                if (ax != 0) {  return ax;  }
            }
            // Unity's "Horizontal" axis comes first; "Joystick X" is returned even when it is 0.
            float inputX = Input.GetAxis("Horizontal"); if (inputX != 0) return inputX;
            return Input.GetAxis("Joystick X"); ///ios  左右
        }
    }

    ////手柄摇杆的Y轴 值区间：-1.0～1.0
    public static float AxisY {
        get {
			if (get_AxisY_Hook != null) {	return Convert.ToSingle(get_AxisY_Hook.Call()[0]);	}
            if (axisY != 0) {
                return axisY;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                float ax = GamesirInput.Instance().GetAxis(GamesirInput.AXIS_Y);
                if (ax != 0) {
                    return ax;
                }
            }
            if (fdGamePadConnect) {
                float ax = fdGamePad.LeftStickY();
                if (ax != 0) {  return ax;  }
            }
            if (get_AxisY_Fix != null) {
                float ax = Convert.ToSingle(get_AxisY_Fix.Call()[0]);
                if (ax != 0) {  return ax;  }
            }
            float inputY = Input.GetAxis("Vertical"); if (inputY != 0) return inputY;
            // The "Joystick Y" reading is negated, so its sign is the reverse of the raw axis,
            // while "Vertical" is used as is.
            return -Input.GetAxis("Joystick Y"); ///ios  上下
        }
    }
    

    ////手柄按键A
    public static bool A {
        get {
			// One hook serves all eight buttons and is called with the button's name; its first
			// result is cast to Boolean.
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("A")[0];	}
            if (a) {
                return a;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _a = GamesirInput.Instance().GetButton(GamesirInput.BTN_A);
                if (_a) {
                    return _a;
                }
            }
            if (fdGamePadConnect) {
                bool _a = fdGamePad.ButtonA();
                if (_a) {   return _a;  }
            }            
            // When the fix is set, its result is returned even if false, so the Unity Input button
            // below is not read.
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("A")[0];
            }
            return Input.GetButton("A Button");///ios
        }
    }
    ////手柄按键B
    public static bool B {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("B")[0];	}
            if (b) {
                return b;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _b = GamesirInput.Instance().GetButton(GamesirInput.BTN_B);
                if (_b) {
                    return _b;
                }
            }
            if (fdGamePadConnect) {
                bool _b = fdGamePad.ButtonB();
                if (_b) {   return _b;  }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("B")[0];
            }
            return Input.GetButton("B Button");///ios
        }
    }
    ////手柄按键X
    public static bool X {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("X")[0];	}
            if (x) {
                return x;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _x = GamesirInput.Instance().GetButton(GamesirInput.BTN_X);
                if (_x) {
                    return _x;
                }
            }
            if (fdGamePadConnect) {
                bool _x = fdGamePad.ButtonX();
                if (_x) {   return _x;  }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("X")[0];
            }
            return Input.GetButton("X Button");///ios
        }
    }
    ////手柄按键Y
    public static bool Y {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("Y")[0];	}
            if (y) {
                return y;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _y = GamesirInput.Instance().GetButton(GamesirInput.BTN_Y);
                if (_y) {
                    return _y;
                }
            }
            if (fdGamePadConnect) {
                bool _y = fdGamePad.ButtonY();
                if (_y) {   return _y;  }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("Y")[0];
            }
            return Input.GetButton("Y Button");///ios
        }
    }
    ////手柄L1（L扳机）
    public static bool L1 {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("L1")[0];	}
            if (l1) {
                return l1;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _l1 = GamesirInput.Instance().GetButton(GamesirInput.BTN_L1);
                if (_l1) {
                    return _l1;
                }
            }
            if (fdGamePadConnect) {
                // FD's LT button feeds L1 and LB feeds L2; R1 and R2 likewise use RT and RB.
                bool _l1 = fdGamePad.ButtonLT();
                if (_l1) {  return _l1; }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("L1")[0];
            }
            // L1 has no Unity Input fallback and is false when no earlier source reports it, the
            // same as R2.
            return false;
        }
    }
    ////手柄L2（手柄肩键L）
    public static bool L2 {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("L2")[0];	}
            if (l2) {
                return l2;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _l2 = GamesirInput.Instance().GetButton(GamesirInput.BTN_L2);
                if (_l2) {
                    return _l2;
                }
            }
            if (fdGamePadConnect) {
                bool _l2 = fdGamePad.ButtonLB();
                if (_l2) {  return _l2; }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("L2")[0];
            }
            return Input.GetButton("L2");///ios
        }
    }
    ////手柄R1（R扳机）
    public static bool R1 {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("R1")[0];	}
            if (r1) {
                return r1;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _r1 = GamesirInput.Instance().GetButton(GamesirInput.BTN_R1);
                if (_r1) {
                    return _r1;
                }
            }
            if (fdGamePadConnect) {
                bool _r1 = fdGamePad.ButtonRT();
                if (_r1) {  return _r1; }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("R1")[0];
            }
            return Input.GetButton("Right Trigger");///ios
        }
    }
    ////手柄R2（手柄肩键R）
    public static bool R2 {
        get {
			if (get_Button_Hook != null) {	return (Boolean)get_Button_Hook.Call("R2")[0];	}
            if (r2) {
                return r2;
            }
            if (GamesirInput.Instance().GetGameSirState() != 0) {///已连接
                bool _r2 = GamesirInput.Instance().GetButton(GamesirInput.BTN_R2);
                if (_r2) {
                    return _r2;
                }
            }
            if (fdGamePadConnect) {
                bool _r2 = fdGamePad.ButtonRB();
                if (_r2) {  return _r2; }
            }
            if (get_Button_Fix != null) {
                return (Boolean)get_Button_Fix.Call("R2")[0];
            }
            return false;
        }
    }
    ////手柄摇杆的X轴 值区间：-1.0～1.0
    private static float axisX = 0;
    ////手柄摇杆的Y轴 值区间：-1.0～1.0
    private static float axisY = 0;
    ////手柄按键A
    private static bool a = false;
    ////手柄按键B
    private static bool b = false;
    ////手柄按键X
    private static bool x = false;
    ////手柄按键Y
    private static bool y = false;
    ////手柄L1（L扳机）
    private static bool l1 = false;
    ////手柄L2（手柄肩键L）
    private static bool l2 = false;
    ////手柄R1（R扳机）
    private static bool r1 = false;
    ////手柄R2（手柄肩键R）
    private static bool r2 = false;
    private void OnIOSStateChange(string name, string state) {
		if (OnIOSStateChange_Hook != null) {   OnIOSStateChange_Hook.Call(this, name, state); return;  }
        // Only a connect or a disconnect resets the axes and all buttons. Any other state string
        // leaves the cached values as they are.
        if (state == "Disconnected") {
            axisX = axisY = 0;
            a = b = x = y = false;
            l1 = l2 = r1 = r2 = false;
            // everConnected records whether the most recent state event was a connect.
            everConnected = false;
        } else if (state == "Connected") {
            axisX = axisY = 0;
            a = b = x = y = false;
            l1 = l2 = r1 = r2 = false;
            everConnected = true;
        }
        if (OnIOSStateChange_Fix != null) {   OnIOSStateChange_Fix.Call(this, name, state);  }
    }

    private void OnIOSButtonState(string name, string eventName) {
        if (OnIOSButtonState_Hook != null) {   OnIOSButtonState_Hook.Call(this, name, eventName);  return;  }
        // Any event string other than "Down" counts as released, so an unknown event clears the
        // button; unknown names change nothing.
        bool isDown = eventName == "Down";
        switch (name) {
            case "KEY_A":
                a = isDown; break;
            case "KEY_B":
                b = isDown; break;
            case "KEY_X":
                x = isDown; break;
            case "KEY_Y":
                y = isDown; break;
            case "KEY_L1":
                l1 = isDown; break;
            case "KEY_L2":
                l2 = isDown; break;
            case "KEY_R1":
                r1 = isDown; break;
            case "KEY_R2":
                r2 = isDown; break;
            default:
                break;
        }
        if (OnIOSButtonState_Fix != null) {   OnIOSButtonState_Fix.Call(this, name, eventName);  }
    }

    /// <summary>
    /// Inside this method the parameters x and y hide the static button fields of the same names,
    /// so only axisX and axisY are written.
    /// </summary>
    private void OnIOSJoystickEvent(string name, string state, float x, float y) {
        if (OnIOSJoystickEvent_Hook != null) {   OnIOSJoystickEvent_Hook.Call(this, name, state, x, y);  return;  }
        ///在实际使用中发现即使手柄松开依旧可能会获得一段事件为state == Move 且值特别小的数，这些数造成了两个主要问题
        ///1. 我们通过getAxis可能会认为一直有数据，触发jump这里的处理，试要松开数据然后返回0
        ///2. 粒子效果长时间存在并不断跟着账号移动
        ///
        ///信息采集样本
        ///JOY_ - (JoystickLeft,   State - Move,   x - 1.2020686860066E-05,   y - -1.84637583015013E-05)
        ///JOY_ - (JoystickLeft,   State - Move,   x - 1.2020686860066E-05,   y - -1.84637583015013E-05)
        ///JOY_ - (JoystickLeft,   State - End,    x --- 0.0,              y --- 0.0)
        if (state == "End") {
            // An End event returns here, so OnIOSJoystickEvent_Fix is not called for it.
            axisX = axisY = 0; return;
        }
        // Clamping keeps direction and analog magnitude, limiting only lengths above 1.
        // Example: (0.3, 0.4) is stored as (0.3, 0.4).
        Vector2 v = Vector2.ClampMagnitude(new Vector2(x, y), 1f);
        // Tiny drift values such as 1.2e-5 from a Move event are stored as is, and only End zeroes
        // the axes. Example: (3, 4) has length 5 and is stored as (0.6, 0.8).
        axisX = v.x; axisY = v.y;
        if (OnIOSJoystickEvent_Fix != null) {   OnIOSJoystickEvent_Fix.Call(this, name, state, x, y);  }
    }

    private void OnDestroy() {
		if (OnDestroy_Hook != null) {   OnDestroy_Hook.Call(this);  return;  }
        // OnDestroy and OnApplicationQuit do the same FD teardown but call different Gamesir
        // methods. Both leave everInit true, so Setup will not rebuild the object.
        GamesirInput.Instance().OnDestory();
        if (fdGamePad != null) {   fdGamePad.Destroy(); }
        // Nulling the static reference makes Update and Connect skip FD, and the getters then see
        // fdGamePadConnect false.
        fdGamePad = null;
        fdGamePadConnect = false;
        if (OnDestroy_Fix != null) {   OnDestroy_Fix.Call(this);  }
    }

    private void OnApplicationQuit() {
        if (OnApplicationQuit_Hook != null) {   OnApplicationQuit_Hook.Call(this);  return;  }
        GamesirInput.Instance().OnQuit();
        if (fdGamePad != null) {   fdGamePad.Destroy(); }
        fdGamePad = null;
        fdGamePadConnect = false;
        if (OnApplicationQuit_Fix != null) {  OnApplicationQuit_Fix.Call(this);   }
    }





	/// <summary>
	/// A _Hook that is set is called with the instance and the method's arguments and replaces the
	/// method's body; the matching _Fix runs after the body with the same arguments. Static members
	/// such as Setup pass no instance.
	/// </summary>
	private static  LuaInterface.LuaFunction Setup_Hook = null;
	private static  LuaInterface.LuaFunction Setup_Fix = null;
	
	private static  LuaInterface.LuaFunction OnApplicationFocus_Hook = null;
	private static  LuaInterface.LuaFunction OnApplicationFocus_Fix = null;
	
	private static  LuaInterface.LuaFunction Update_Hook = null;
	private static  LuaInterface.LuaFunction Update_Fix = null;
	
	private static  LuaInterface.LuaFunction Connect_Hook = null;
	private static  LuaInterface.LuaFunction Connect_Fix = null;
	
	private static  LuaInterface.LuaFunction get_AxisX_Hook = null;
	private static  LuaInterface.LuaFunction get_AxisX_Fix = null;
	
	private static  LuaInterface.LuaFunction get_AxisY_Hook = null;
	private static  LuaInterface.LuaFunction get_AxisY_Fix = null;
	
	private static  LuaInterface.LuaFunction get_Button_Hook = null;
	private static  LuaInterface.LuaFunction get_Button_Fix = null;
	
	
	
	
	private static  LuaInterface.LuaFunction OnIOSStateChange_Hook = null;
	private static  LuaInterface.LuaFunction OnIOSStateChange_Fix = null;
	
	private static  LuaInterface.LuaFunction OnIOSButtonState_Hook = null;
	private static  LuaInterface.LuaFunction OnIOSButtonState_Fix = null;
	
	private static  LuaInterface.LuaFunction OnIOSJoystickEvent_Hook = null;
	private static  LuaInterface.LuaFunction OnIOSJoystickEvent_Fix = null;
	
	private static  LuaInterface.LuaFunction OnDestroy_Hook = null;
	private static  LuaInterface.LuaFunction OnDestroy_Fix = null;
	
	private static  LuaInterface.LuaFunction OnApplicationQuit_Hook = null;
	private static  LuaInterface.LuaFunction OnApplicationQuit_Fix = null;
	

	private static System.Collections.Generic.Dictionary<string, int> cbm = null;
}
