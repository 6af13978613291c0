/*
 * Drives short, timed effects for the camera on this GameObject and for its parent pivot:
 * field-of-view zooms, pivot height changes, turning the pivot toward a character bone, and a
 * screen-overlay fade that splits rendering with a second character camera. Awake records the
 * starting FOV, culling mask, pivot height, pivot rotation and overlay intensity. The effect
 * methods animate toward targets and back toward those recorded values, and Reset and IsDefault
 * restore and check them. The public starters go through StartCoroutineReference or StartTracking,
 * which keep one coroutine handle per effect and replace a running one of the same kind. Every
 * method except the DefaultFOV property first checks a static Lua function pair: a set m_Hook_
 * function replaces the C# body, and a set m_Fix_ function runs before it.
 */
using UnityEngine;
using System.Collections;
using FB;
using LuaInterface;
using System;

/// <summary>
/// Expects a Camera on this GameObject whose parent transform is the pivot moved by zoom, elevate
/// and tracking; ScreenOverlay and ArcadeCamera are looked up on the same object.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    /// <summary>
    /// Pivot local Y recorded in Awake; StartElevateUp and Reset return the pivot to it.
    /// </summary>
    float defaultPositionY;
    /// <summary>
    /// Pivot local Euler angles recorded in Awake; only Reset restores them, so a rotation left by
    /// TrackingCoroutine stays until Reset.
    /// </summary>
    Vector3 defaultRotation;

    [Header("Zoom In Y value")]
    public float arcadePivotY = 7.0f;
    /// <summary>
    /// Pivot Y for every ZoomCoroutine case except a Dunk zoom-in; it is private and not
    /// serialized, so the inspector cannot change it.
    /// </summary>
    float defaultArcadePivotY = 6.0f;
    /// <summary>
    /// Awake overwrites this with the camera's own fieldOfView, so the inspector value is replaced
    /// at startup; zoom-outs, Reset and IsDefault use it.
    /// </summary>
    public float defaultFOV = 60f;

    /// <summary>
    /// targetFOV is the FOV that StartZoomIn() aims for; the inspector range keeps it within 0–60.
    /// </summary>
    [Header("Zoom In And Zoom Out")]
    [Range(0, 60)]
    public float targetFOV = 15f;
    public float defaultTargetFOV = 20f;
    /// <summary>
    /// Reassigned at the start of every ZoomCoroutine run from the four durations below.
    /// </summary>
    float zoomDuration = 1.5f;
   //使用非Jumpshot动作遛弯更加丝滑
    [Range(0.1f, 1000.0f)]
    public float zoomDurationIn = 1.5f;
    /// <summary>
    /// zoomDurationIn and zoomDurationOut apply only when the tracked character's action is Dunk;
    /// any other action uses the two Jumpshot durations.
    /// </summary>
    [Range(0.1f, 1000.0f)]
    public float zoomDurationOut = 1.5f;
	//使用Jumpshot动作遛弯更加丝滑
	[Range(0.1f, 1000.0f)]
    public float JumpshotZoomInDur = 5f;
    [Range(0.1f, 1000.0f)]
    public float JumpshotZoomOutDur = 15f;
	
    /// <summary>
    /// targetPositionY is the pivot Y that StartElevateDown moves to, and elevateDuration is how
    /// long ElevateCoroutine runs.
    /// </summary>
    [Header("Elevate Down & Elevate Up")]
    public float targetPositionY = 3f;
    [Range(0.1f, 10.0f)]
    public float elevateDuration = 3;

    /// <summary>
    /// targetString is a child path looked up under the view target's model; TrackingCoroutine
    /// turns the pivot toward the transform found there.
    /// </summary>
    [Header("Tracking")]
    public string targetString = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2";
    [Range(0.1f, 10.0f)]
    public float trackingDuration = 3;

    /// <summary>
    /// During a fade, characterCamera draws only its own layers while the arcade camera draws
    /// everything else; FadeCoroutine keeps its FOV matched to the arcade camera.
    /// </summary>
    [Header("Fade In & Fade Out")]
    public Camera characterCamera;
    [Range(0, 2)]
    public float targetRampOffset = 1f;
    /// <summary>
    /// Overlay intensity captured in Awake; StartFadeOut, Reset and IsDefault treat it as the
    /// resting intensity.
    /// </summary>
    float defaultRampOffeset;
    [Range(0.1f, 10.0f)]
    public float fadeDuration = 0.5f;

    /// <summary>
    /// Arcade camera culling mask at Awake; it is put back when a fade ends away from
    /// targetRampOffset and on Reset.
    /// </summary>
    int arcadeLayerMask;
    /// <summary>
    /// characterCamera's mask at Awake; its bitwise complement becomes the arcade camera's mask
    /// during a fade. Example: a character mask of 0b0100 leaves the arcade camera every layer
    /// except layer 2.
    /// </summary>
    int characterOnlyLayerMask;

    /// <summary>
    /// One handle per effect; each is null while that effect is idle, is set when the effect
    /// starts, and is cleared when its coroutine runs to the end or Reset runs. IsDefault reads all
    /// four.
    /// </summary>
    public Coroutine zoomCoroutine;
    public Coroutine elevateCoroutine;
    public Coroutine fadeCoroutine;
    public Coroutine trackingCoroutine;
    [HideInInspector]
    public bool hasFocus;

    //initialize value
    Transform arcadeCameraPivot;
    public Camera arcadeCamera;
    FB.ArcadeCamera arcadeCameraCom;
    FB.CameraDirectSwitch cameraDirectswitch;
    [HideInInspector]
    public UnityStandardAssets.ImageEffects.ScreenOverlay screenOverlay;
    /// <summary>
    /// Set true by StartZoomIn() and false by StartZoomOut(); ZoomCoroutine reads it to choose the
    /// duration and pivot height. StartZoomIn(float) and NewStartZoomOut leave it unchanged.
    /// </summary>
    public bool zoominCamera;

    //相机的Y方向移动距离
    public float characterPosY;

    /// <summary>
    /// Static, so shared by every instance. When a method's m_Hook_ function is set, the method
    /// calls it with this and its arguments and returns without running its C# body. Otherwise a
    /// set m_Fix_ function is called first and the body then runs.
    /// </summary>
    private static LuaFunction m_Hook_Awake = null;
    private static LuaFunction m_Fix_Awake;
    private static LuaFunction m_Hook_StartCoroutineReference;
    private static LuaFunction m_Fix_StartCoroutineReference;
    private static LuaFunction m_Hook_StartZoomIn;
    private static LuaFunction m_Fix_StartZoomIn;
    private static LuaFunction m_Hook_StartZoomIn_1;
    private static LuaFunction m_Fix_StartZoomIn_1;
    private static LuaFunction m_Hook_StartZoomOut;
    private static LuaFunction m_Fix_StartZoomOut;
    private static LuaFunction m_Hook_StopZoomOut;
    private static LuaFunction m_Fix_StopZoomOut;
    private static LuaFunction m_Hook_NewStartZoomOut;
    private static LuaFunction m_Fix_NewStartZoomOut;
    private static LuaFunction m_Hook_ZoomCoroutine;
    private static LuaFunction m_Fix_ZoomCoroutine;
    private static LuaFunction m_Hook_NewZoomCoroutine;
    private static LuaFunction m_Fix_NewZoomCoroutine;
    private static LuaFunction m_Hook_StartZoomFocus;
    private static LuaFunction m_Fix_StartZoomFocus;
    private static LuaFunction m_Hook_StartElevateDown;
    private static LuaFunction m_Fix_StartElevateDown;
    private static LuaFunction m_Hook_StartElevateUp;
    private static LuaFunction m_Fix_StartElevateUp;
    private static LuaFunction m_Hook_ElevateCoroutine;
    private static LuaFunction m_Fix_ElevateCoroutine;
    private static LuaFunction m_Hook_StartTracking;
    private static LuaFunction m_Fix_StartTracking;
    private static LuaFunction m_Hook_TrackingCoroutine;
    private static LuaFunction m_Fix_TrackingCoroutine;
    private static LuaFunction m_Hook_StartFadeIn;
    private static LuaFunction m_Fix_StartFadeIn;
    private static LuaFunction m_Hook_StartFadeOut;
    private static LuaFunction m_Fix_StartFadeOut;
    private static LuaFunction m_Hook_FadeCoroutine;
    private static LuaFunction m_Fix_FadeCoroutine;
    private static LuaFunction m_Hook_SetLayerMaskAndEnable;
    private static LuaFunction m_Fix_SetLayerMaskAndEnable;
    private static LuaFunction m_Hook_IsDefault;
    private static LuaFunction m_Fix_IsDefault;
    private static LuaFunction m_Hook_Reset;
    private static LuaFunction m_Fix_Reset;

    /// <summary>
    /// Setting this changes the FOV that zoom-outs, Reset and IsDefault use, but not the camera's
    /// current FOV.
    /// </summary>
    public float DefaultFOV
    {
        get { return defaultFOV; }
        set
        {
            defaultFOV = value;
        }
    }

	//Obtain local coordinate information of camera
    private void Awake()
    {
        // With a hook set, none of the defaults below are captured.
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(new object[] { this });
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(new object[] { this });
        }
        // arcadeCamera is the Camera on this GameObject, so its parent is the same
        // transform.parent that ZoomCoroutine moves.
        arcadeCamera = GetComponent<Camera>();
        arcadeCameraCom = GetComponent<FB.ArcadeCamera>();
        screenOverlay = GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>();
        cameraDirectswitch = GetComponentInParent<FB.CameraDirectSwitch>();
        arcadeCameraPivot = arcadeCamera.transform.parent.transform;
        if (arcadeCamera != null)
        {
            defaultFOV = arcadeCamera.fieldOfView;
            arcadeLayerMask = arcadeCamera.cullingMask;
            if (arcadeCameraPivot != null)
            {
                defaultPositionY = arcadeCameraPivot.localPosition.y;
                defaultRotation = arcadeCameraPivot.localEulerAngles;
            }
            // The overlay starts disabled so that IsDefault can report true; its intensity at this
            // moment becomes the resting intensity.
            if (screenOverlay != null)
            {
                if(screenOverlay.enabled){
                    screenOverlay.enabled = false;
                }
                defaultRampOffeset = screenOverlay.intensity;
            }
        }

        // If characterCamera is unset, the character-only mask stays 0, and its complement lets
        // the arcade camera draw all layers.
        if (characterCamera != null)
        {
            characterOnlyLayerMask = characterCamera.cullingMask;
        }
    }

    #region Start Coroutine
    /// <summary>
    /// Stops the coroutine held in the ref slot, starts methodName by name with one float argument,
    /// and stores the new handle back in the slot. While the camera's GameObject is inactive in the
    /// hierarchy, nothing starts and the slot is left unchanged.
    /// </summary>
    void StartCoroutineReference(ref Coroutine coroutine, string methodName, float value)//开启相机的协程
    {
        if (m_Hook_StartCoroutineReference != null)
        {
            // The hook's first return value becomes the handle; a result that is not a Coroutine
            // leaves the slot null.
            coroutine = m_Hook_StartCoroutineReference.Call(new object[] { this, methodName, value })[0] as Coroutine;
            return;
        }
        if (m_Fix_StartCoroutineReference != null)
        {
            m_Fix_StartCoroutineReference.Call(new object[] { this, methodName, value });
        }
        if (arcadeCamera != null && arcadeCamera.gameObject.activeInHierarchy)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            // Starting by name is what lets StartZoomOut and StopZoomOut stop ZoomCoroutine with
            // StopCoroutine(string).
            coroutine = StartCoroutine(methodName, value);
        }
    }
    #endregion

    #region Functions for BehaviourSequenceInfo
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// 设置running view(zoominCamera != false)
    /// </summary>
    public void StartZoomIn()
    {
        if (m_Hook_StartZoomIn != null)
        {
            m_Hook_StartZoomIn.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartZoomIn != null)
        {
            m_Fix_StartZoomIn.Call(new object[] { this });
        }
        // Set before the coroutine starts because ZoomCoroutine reads it on its first frame to
        // choose the duration and pivot height.
        zoominCamera = true;
        StartCoroutineReference(ref zoomCoroutine, "ZoomCoroutine", targetFOV);
    }

    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// 设置自定义的zoom view(zoominCamera != true)
    /// </summary>
    public void StartZoomIn(float value)
    {
        if (m_Hook_StartZoomIn_1 != null)
        {
            m_Hook_StartZoomIn_1.Call(new object[] { this, value });
            return;
        }
        if (m_Fix_StartZoomIn_1 != null)
        {
            m_Fix_StartZoomIn_1.Call(new object[] { this, value });
        }
        // NewZoomCoroutine changes only the FOV; it does not touch the pivot or zoominCamera.
        StartCoroutineReference(ref zoomCoroutine, "NewZoomCoroutine", value);
    }

    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// </summary>
    public void StartZoomOut()//在camera舞台表中设置相机的DefaultFOV为参数
    {
        if (m_Hook_StartZoomOut != null)
        {
            m_Hook_StartZoomOut.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartZoomOut != null)
        {
            m_Fix_StartZoomOut.Call(new object[] { this });
        }
        zoominCamera = false;
        // Stops every ZoomCoroutine that was started by name; a NewZoomCoroutine held in the slot
        // is then stopped by StartCoroutineReference.
        StopCoroutine("ZoomCoroutine");
        StartCoroutineReference(ref zoomCoroutine, "ZoomCoroutine", defaultFOV);
    }

    /// <summary>
    /// 此方法意义不明，zanshi
    /// </summary>
    public void StopZoomOut()
    {
        if (m_Hook_StopZoomOut != null)
        {
            m_Hook_StopZoomOut.Call(new object[] { this });
            return;
        }
        if (m_Fix_StopZoomOut != null)
        {
            m_Fix_StopZoomOut.Call(new object[] { this });
        }
        // Stops running ZoomCoroutine instances but does not stop NewZoomCoroutine. zoomCoroutine
        // keeps its handle, so IsDefault stays false until Reset runs or another zoom in that slot
        // completes.
        StopCoroutine("ZoomCoroutine");
    }
    /// <summary>
    /// 防止ZoomOut的时候考察lastzoom的停止时间
    ///  [For BehaviourSequenceInfo]
    /// </summary>
    public void NewStartZoomOut()
    {
        if (m_Hook_NewStartZoomOut != null)
        {
            m_Hook_NewStartZoomOut.Call(new object[] { this });
            return;
        }
        if (m_Fix_NewStartZoomOut != null)
        {
            m_Fix_NewStartZoomOut.Call(new object[] { this });
        }
        // Returns to defaultFOV over camZoomTime instead of the Dunk or Jumpshot durations, and
        // leaves pivot height and zoominCamera as they are.
        StartCoroutineReference(ref zoomCoroutine, "NewZoomCoroutine", defaultFOV);
    }

    /// <summary>
    /// 相机的镜头拉进拉出
    /// </summary>
    private IEnumerator ZoomCoroutine(float value)//相机跳起后镜头拉进，下滑后拉出
    {
        if (m_Hook_ZoomCoroutine != null)
        {
            m_Hook_ZoomCoroutine.Call(new object[] { this, value });
            yield break;
        }
        if (m_Fix_ZoomCoroutine != null)
        {
            m_Fix_ZoomCoroutine.Call(new object[] { this, value });
        }
        float elapsed = 0;
        FB.CharacterState.ActionType TargetActionType = FB.CharacterState.ActionType.Default; //设置默认的运动类型为默认值
        // In observer mode the action comes from the observed character, otherwise from the local
        // user. An observer target that cannot be found leaves the action at Default, which
        // selects the Jumpshot durations.
        if (Singleton<FB.GameManager>.Instance.m_bMyObserverMode == true)
        {
            FB.Character TargetChar = FB.Character.GetByID(Singleton<FB.CharacterManager>.Instance.m_uObserverTargetID);
            if (TargetChar != null)
            {
                TargetActionType = TargetChar.state.behaviour.GetActionType();
            }
        }
        else
        {
            TargetActionType = FB.Character.user.state.behaviour.GetActionType();
        }
        // Example with the inspector defaults: a Dunk zoom-in or zoom-out takes 1.5 s, any other
        // zoom-in 5 s, and any other zoom-out 15 s.
        if (TargetActionType == FB.CharacterState.ActionType.Dunk && zoominCamera)
        {
            zoomDuration = zoomDurationIn;
        }


        else if (TargetActionType == FB.CharacterState.ActionType.Dunk && !zoominCamera)
        {
            zoomDuration = zoomDurationOut;
        }
		//区分非Jump动作与Jump动作
		else if (zoominCamera){
			zoomDuration = JumpshotZoomInDur;
		}else if (!zoominCamera){
			zoomDuration = JumpshotZoomOutDur;
		}
        // Clamping elapsed gives the last frame t = 1, so the lerp lands on the target and the
        // loop ends.
        while (elapsed < zoomDuration)
        {
            elapsed += Time.deltaTime;
            if (elapsed > zoomDuration)
            {
                elapsed = zoomDuration;
            }
            float t = elapsed / zoomDuration;
            // Lerping from the current value with a growing t eases out. Example: FOV 60 to 15
            // over 1.5 s with 0.5 s frames gives t = 1/3 → 45, t = 2/3 → 25, then t = 1 → 15.
            arcadeCamera.fieldOfView = Mathf.Lerp(arcadeCamera.fieldOfView, value, t);
            if (zoominCamera)//相机(非相机中心)跳起后，相机X方向镜头拉近
            {
                if (TargetActionType == FB.CharacterState.ActionType.Dunk)
                {
                    // The pivot height follows the same eased path: toward 7 for a Dunk zoom-in,
                    // toward 6 otherwise.
                    characterPosY = Mathf.Lerp(transform.parent.localPosition.y, arcadePivotY, t);
                }
                else 
                {
                    characterPosY = Mathf.Lerp(transform.parent.localPosition.y, defaultArcadePivotY, t);
                }
            }
            else//下滑后拉远
            {
                characterPosY = Mathf.Lerp(transform.parent.localPosition.y, defaultArcadePivotY, t);
            }
            // Only the pivot's Y changes; its X and Z are kept.
            transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, characterPosY, transform.parent.localPosition.z);
            yield return new WaitForEndOfFrame();
        }
        // Reached only when the loop completes. A coroutine that is stopped never clears its
        // handle here, which is why Reset clears the handles itself.
        zoomCoroutine = null;
    }

    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// running view的权重计算
    /// </summary>
    /// <param name="value"></param>
    private IEnumerator NewZoomCoroutine(float value)
    {
        if (m_Hook_NewZoomCoroutine != null)
        {
            m_Hook_NewZoomCoroutine.Call(new object[] { this, value });
            yield break;
        }
        if (m_Fix_NewZoomCoroutine != null)
        {
            m_Fix_NewZoomCoroutine.Call(new object[] { this, value });
        }
        float elapsed = 0;

        // camZoomTime is read from shared ArcadeTargetInfo state on every iteration, so a change
        // during the zoom alters both the end time and t.
        while (elapsed < FB.ArcadeTargetInfo.m_ArcadeCamera.camZoomTime)
        {
            elapsed += Time.deltaTime;
            if (elapsed > FB.ArcadeTargetInfo.m_ArcadeCamera.camZoomTime)
            {
                elapsed = FB.ArcadeTargetInfo.m_ArcadeCamera.camZoomTime;
            }
            float t = elapsed / FB.ArcadeTargetInfo.m_ArcadeCamera.camZoomTime;
            this.arcadeCamera.fieldOfView = Mathf.Lerp(arcadeCamera.fieldOfView, value, t);
            yield return new WaitForEndOfFrame();
        }
        zoomCoroutine = null;
    }

    /// <summary>
    /// [For BehaviourSequenceInfo]
    ///  不明，切换镜头使用
    /// </summary>
    public void StartZoomFocus()
    {
        if (m_Hook_StartZoomFocus != null)
        {
            m_Hook_StartZoomFocus.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartZoomFocus != null)
        {
            m_Fix_StartZoomFocus.Call(new object[] { this });
        }
        // Calls FocusChar on the ArcadeCamera component directly; no coroutine or handle is
        // involved.
        arcadeCameraCom.FocusChar();
    }

    #endregion

    #region Functions for Elevate
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// arcadeCameraPivot的3_0f两个动画的一个
    /// </summary>
    public void StartElevateDown()
    {
        if (m_Hook_StartElevateDown != null)
        {
            m_Hook_StartElevateDown.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartElevateDown != null)
        {
            m_Fix_StartElevateDown.Call(new object[] { this });
        }
        // StopAllCoroutines also ends any running zoom, tracking or fade but leaves their handle
        // fields set, so IsDefault returns false until Reset clears them.
        StopAllCoroutines();
        StartCoroutineReference(ref elevateCoroutine, "ElevateCoroutine", targetPositionY);
    }
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// arcadeCameraPivot的3_0f两个动画的一个
    /// </summary>
    public void StartElevateUp()
    {
        if (m_Hook_StartElevateUp != null)
        {
            m_Hook_StartElevateUp.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartElevateUp != null)
        {
            m_Fix_StartElevateUp.Call(new object[] { this });
        }
        StopAllCoroutines();
        // Returns the pivot to the Y recorded in Awake.
        StartCoroutineReference(ref elevateCoroutine, "ElevateCoroutine", defaultPositionY);
    }
    /// <summary>
    /// 作用不明,zanshi
    /// </summary>
    private IEnumerator ElevateCoroutine(float value)
    {
        if (m_Hook_ElevateCoroutine != null)
        {
            m_Hook_ElevateCoroutine.Call(new object[] { this, value });
            yield break;
        }
        if (m_Fix_ElevateCoroutine != null)
        {
            m_Fix_ElevateCoroutine.Call(new object[] { this, value });
        }
        float elapsed = 0;

        while (elapsed < elevateDuration)
        {
            elapsed += Time.deltaTime;
            if (elapsed > elevateDuration)
            {
                elapsed = elevateDuration;
            }
            float t = elapsed / elevateDuration;
            // Reads the pivot's current Y each frame, giving the same eased approach as the zoom;
            // X and Z are left unchanged.
            Vector3 position = arcadeCameraPivot.localPosition;
            position.y = Mathf.Lerp(position.y, value, t);
            arcadeCameraPivot.localPosition = position;
            yield return new WaitForEndOfFrame();
        }
        elevateCoroutine = null;
    }
    #endregion

    #region Functions for Tracking

    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// </summary>
    public void StartTracking()
    {
        if (m_Hook_StartTracking != null)
        {
            m_Hook_StartTracking.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartTracking != null)
        {
            m_Fix_StartTracking.Call(new object[] { this });
        }
        if (arcadeCamera != null && arcadeCamera.gameObject.activeInHierarchy)
        {
            if (trackingCoroutine != null)
            {
                StopCoroutine(trackingCoroutine);
            }
            trackingCoroutine = StartCoroutine(TrackingCoroutine());
        }
    }
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// 3_0f动画Focus的作用
    /// </summary>
    /// <returns></returns>
    private IEnumerator TrackingCoroutine()
    {
        if (m_Hook_TrackingCoroutine != null)
        {
            m_Hook_TrackingCoroutine.Call(new object[] { this });
            yield break;
        }
        if (m_Fix_TrackingCoroutine != null)
        {
            m_Fix_TrackingCoroutine.Call(new object[] { this });
        }
        // The bone is looked up once, so tracking follows the model that is present when tracking
        // starts.
        Transform spine2 = Singleton<FB.CameraManager>.Instance.ViewTarget.model.transform.FindChild(targetString);

        float elapsed = 0;
        while (elapsed < trackingDuration)
        {
            elapsed += Time.deltaTime;
            if (elapsed > trackingDuration)
            {
                elapsed = trackingDuration;
            }

            // Turns the pivot toward the bone every frame for trackingDuration seconds. elapsed is
            // used only to end the loop, and the rotation is not undone when the loop finishes.
            arcadeCameraPivot.LookAt(spine2);
            yield return new WaitForEndOfFrame();
        }
        trackingCoroutine = null;
    }
    #endregion

    #region Functions for Fade
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// 效果不明，camera没反应(﹁"﹁)
    /// </summary>
    public void StartFadeIn()
    {
        if (m_Hook_StartFadeIn != null)
        {
            m_Hook_StartFadeIn.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartFadeIn != null)
        {
            m_Fix_StartFadeIn.Call(new object[] { this });
        }
        // Fades the overlay up to targetRampOffset; reaching that value keeps split rendering on
        // after the fade.
        StartCoroutineReference(ref fadeCoroutine, "FadeCoroutine", targetRampOffset);
    }
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// </summary>
    public void StartFadeOut()//升级表STAGE_script_camera，扣篮开始beginthelook之后
    {
        if (m_Hook_StartFadeOut != null)
        {
            m_Hook_StartFadeOut.Call(new object[] { this });
            return;
        }
        if (m_Fix_StartFadeOut != null)
        {
            m_Fix_StartFadeOut.Call(new object[] { this });
        }
        // Fades back to the intensity from Awake. Ending away from targetRampOffset restores the
        // arcade mask and turns the overlay and the character camera off.
        StartCoroutineReference(ref fadeCoroutine, "FadeCoroutine", defaultRampOffeset);
    }
    /// <summary>
    /// [For BehaviourSequenceInfo]
    /// </summary>
    //不知道做什么，没反应，camera中无此组件，升级表STAGE_script_camera，扣篮开始beginthelook之后
    private IEnumerator FadeCoroutine(float value)
    {
        if (m_Hook_FadeCoroutine != null)
        {
            m_Hook_FadeCoroutine.Call(new object[] { this, value });
            yield break;
        }
        if (m_Fix_FadeCoroutine != null)
        {
            m_Fix_FadeCoroutine.Call(new object[] { this, value });
        }
        screenOverlay.enabled = true;
        // Both fade directions first switch to split rendering: the arcade camera drops the
        // character layers, and characterCamera is activated to draw them.
        SetLayerMaskAndEnable(~characterOnlyLayerMask, true);
        float elapsed = 0;
        while (elapsed < fadeDuration)
        {
            // elapsed is not clamped here; Mathf.Lerp clamps t to 0–1, so a final t above 1 still
            // gives value.
            elapsed += Time.deltaTime;
            float t = elapsed / fadeDuration;
            // Copied every frame so the characters drawn by the second camera keep the arcade
            // camera's framing during a zoom.
            characterCamera.fieldOfView = arcadeCamera.fieldOfView;
            screenOverlay.intensity = Mathf.Lerp(screenOverlay.intensity, value, t);
            yield return new WaitForEndOfFrame();
        }
        // The end state depends on the intensity reached, not on which fade was requested:
        // targetRampOffset keeps the split, and any other value restores normal rendering.
        if (screenOverlay.intensity == targetRampOffset)
        {
            SetLayerMaskAndEnable(~characterOnlyLayerMask, true);
        }
        else
        {
            SetLayerMaskAndEnable(arcadeLayerMask, false);
        }
        fadeCoroutine = null;
    }
    #endregion

    /// <summary>
    /// 相机层级的作用不明,zanshi
    /// </summary>
    private void SetLayerMaskAndEnable(int layerMask, bool value)
    {
        if (m_Hook_SetLayerMaskAndEnable != null)
        {
            m_Hook_SetLayerMaskAndEnable.Call(new object[] { this, layerMask, value });
            return;
        }
        if (m_Fix_SetLayerMaskAndEnable != null)
        {
            m_Fix_SetLayerMaskAndEnable.Call(new object[] { this, layerMask, value });
        }
        // When a CameraResolution component is present, it receives the mask through its
        // CullingMask property instead of the camera directly.
        CameraResolution cameraResolution = arcadeCamera.GetComponent<CameraResolution>();
        if (null != cameraResolution)
        {
            cameraResolution.CullingMask = layerMask;
        }
        else
        {
            arcadeCamera.cullingMask = layerMask;
        }
        // value turns the overlay and the whole character camera GameObject on or off together.
        screenOverlay.enabled = value;
        characterCamera.gameObject.SetActive(value);
    }

    public bool IsDefault()
    {
        if (m_Hook_IsDefault != null)
        {
            // The hook result goes through Convert.ToBoolean, so a Lua boolean or number is
            // accepted.
            return Convert.ToBoolean(m_Hook_IsDefault.Call(new object[] { this })[0]);
        }
        if (m_Fix_IsDefault != null)
        {
            m_Fix_IsDefault.Call(new object[] { this });
        }
        // Any stored handle counts as busy, including one left set by StopAllCoroutines or
        // StopZoomOut.
        if (zoomCoroutine != null || elevateCoroutine != null || trackingCoroutine != null || fadeCoroutine != null)
        {
            return false;
        }
        if (screenOverlay.enabled || screenOverlay.intensity != defaultRampOffeset)
        {
            return false;
        }

        // Exact float comparison with defaultFOV; pivot height and rotation are not checked.
        if (arcadeCamera.fieldOfView != defaultFOV)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 重置相机的所有动作，player performguard中可以调用
    /// </summary>
    public void Reset()
    {
        if (m_Hook_Reset != null)
        {
            m_Hook_Reset.Call(new object[] { this });
            return;
        }
        if (m_Fix_Reset != null)
        {
            m_Fix_Reset.Call(new object[] { this });
        }
        // Camera animation events are stopped only when there is a view target.
        if (Singleton<FB.CameraManager>.Instance.ViewTarget != null)
        {
            Singleton<FB.CameraManager>.Instance.ViewTarget.skill.StopAllCameraAnimEvents();//播放完成后移除所有的animation events
        }
        
        // Coroutines are stopped before the handles are nulled because a stopped coroutine never
        // reaches its own line that clears its handle.
        StopAllCoroutines();
        Singleton<FB.CameraManager>.Instance.StopChangeCamera();
        zoomCoroutine = null;
        elevateCoroutine = null;
        trackingCoroutine = null;
        fadeCoroutine = null;
        hasFocus = false;
        // SetLayerMaskAndEnable below also disables the overlay, deactivates the character camera
        // and restores the arcade mask.
        screenOverlay.intensity = defaultRampOffeset;
        screenOverlay.enabled = false;
        SetLayerMaskAndEnable(arcadeLayerMask, false);
        // Restores the FOV, pivot rotation and pivot Y to the values recorded in Awake.
        arcadeCamera.fieldOfView = defaultFOV;
        arcadeCameraPivot.localEulerAngles = defaultRotation;
        Vector3 position = arcadeCameraPivot.localPosition;
        position.y = defaultPositionY;
        arcadeCameraPivot.localPosition = position;
    }
}
