/*
 * Drives an on-screen thumbstick by turning pointer drags, touches on a circle collider and joypad
 * axes into a thumb position and a move vector. The UI event handlers only record whether a
 * contact is being tracked and where it last was. Update reads that state every frame to place the
 * base and thumb and to resize the collider, and GetMoveAmount reads the same state to report
 * movement. Every method first checks a static Lua hook that replaces its body, then an optional
 * Lua fix that runs before the body.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FB
{
    /// <summary>
    /// Unity's EventSystem calls the handler interfaces below. OnPointerDown and OnPointerUp
    /// forward to OnBeginDrag and OnEndDrag, so a plain press starts and ends tracking the same way
    /// a drag does.
    /// </summary>
    public class UIJoystick : Singleton<UIJoystick>, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, ICancelHandler
    {
        /// <summary>
        /// Knob transform, placed at originPos plus a clamped offset.
        /// </summary>
        public Transform thumb;

        /// <summary>
        /// Joystick base; its position becomes originPos every frame while input is active.
        /// </summary>
        public Transform m_obj;

        /// <summary>
        /// Stays null when Awake returns early in observer mode.
        /// </summary>
        private CircleCollider2D touchCollider;

        /// <summary>
        /// Set once the base has been moved under the first touch of a contact, so the base stays
        /// put until the rest branch of Update clears it.
        /// </summary>
        public bool fist_touch;

        /// <summary>
        /// Distance from the current touch to the thumb, refreshed in Update's touch branch.
        /// </summary>
        public float distance;

        /// <summary>
        /// Limit on the thumb's distance from the base while touching; both touch paths set it to
        /// 100.
        /// </summary>
        public float offset_distance;

        public Text textDebugButtonState;

        /// <summary>
        /// Bitmask with one bit per DebugButtonFlag value.
        /// </summary>
        private uint debugButtonFlag;

        private uint lastDebugButtonFlag;

        /// <summary>
        /// True from OnBeginDrag until OnEndDrag, OnCancel or OnDisable, and the second guard
        /// against double-starting tracking.
        /// </summary>
        private bool everTouchDown;

        /// <summary>
        /// Last pointer position from OnBeginDrag or OnDrag, used in place of the collider hit
        /// while a drag is tracked.
        /// </summary>
        private Vector2 currentTouchPos;

        /// <summary>
        /// Pixel radius that maps to a move of 1 in GetMoveAmount and
        /// SetThumbPositionByModifiedValue.
        /// </summary>
        private int MovementRange = 100;

        public bool m_bAttackReadyOnClick;

        /// <summary>
        /// Current base centre; Update overwrites it with m_obj's position after computing the
        /// thumb offset.
        /// </summary>
        private Vector2 originPos = Vector2.zero;

        /// <summary>
        /// Resting position recorded in Start, where the thumb and base return when input stops.
        /// </summary>
        private Vector2 firstPos = Vector2.zero;

        /// <summary>
        /// Factors that scale pixel offsets onto a 1024 by 578 reference; for a 2048 by 1156 screen
        /// both are 0.5.
        /// </summary>
        private Vector2 ScreenRatio = Vector2.zero;
        /// <summary>
        /// Hook/Fix pairs: a non-null m_Hook_ replaces the C# body completely, while a m_Fix_ is
        /// called first and the body still runs after it.
        /// </summary>
        private static LuaFunction m_Fix_Awake;
        private static LuaFunction m_Hook_Start;
        private static LuaFunction m_Fix_Start;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_OnBeginDrag;
        private static LuaFunction m_Fix_OnBeginDrag;
        private static LuaFunction m_Hook_OnPointerDown;
        private static LuaFunction m_Fix_OnPointerDown;
        private static LuaFunction m_Hook_OnDrag;
        private static LuaFunction m_Fix_OnDrag;
        private static LuaFunction m_Hook_OnEndDrag;
        private static LuaFunction m_Fix_OnEndDrag;
        private static LuaFunction m_Hook_OnPointerUp;
        private static LuaFunction m_Fix_OnPointerUp;
        private static LuaFunction m_Hook_OnCancel;
        private static LuaFunction m_Fix_OnCancel;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        private static LuaFunction m_Hook_GetMoveAmount;
        private static LuaFunction m_Fix_GetMoveAmount;
        private static LuaFunction m_Hook_SetThumbPositionByModifiedValue;
        private static LuaFunction m_Fix_SetThumbPositionByModifiedValue;
        private static LuaFunction m_Hook_GetModifiedMoveFromInput;
        private static LuaFunction m_Fix_GetModifiedMoveFromInput;
        private static LuaFunction m_Hook_SetJoysticActive;
        private static LuaFunction m_Fix_SetJoysticActive;
        private const string DIRECT_PASS_PREFAB_PATH = "Assets/FBGame/Res/UIResources/DirectPass/Prefabs/directPass_Jogpad.prefab";

        /// <summary>
        /// Guards InitializeDirectPass so only one jogpad instance exists at a time.
        /// </summary>
        private bool isDirectPassInitialized;

        private GameObject directPassJogpad;
        private static LuaFunction m_Hook_InitializeDirectPass;
        private static LuaFunction m_Fix_InitializeDirectPass;
        private static LuaFunction m_Hook_DestroyDirectPass;
        private static LuaFunction m_Fix_DestroyDirectPass;
        private static LuaFunction m_Hook_UpdateDebugButtonFlag;
        private static LuaFunction m_Fix_UpdateDebugButtonFlag;
        private static LuaFunction m_Hook_Awake;

        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
            }
            else
            {
                if (m_Fix_Awake != null)
                {
                    m_Fix_Awake.Call(this);
                }
                // Observer mode leaves touchCollider unset; Update and OnBeginDrag return early in
                // that mode before using it.
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    return;
                }
                this.touchCollider = base.GetComponent<CircleCollider2D>();
                if (this.textDebugButtonState != null)
                {
                    // The debug label is visible only with both debug defines on or when Unity
                    // logging is enabled.
                    this.textDebugButtonState.enabled = ((Define.IN_TYPE_DEBUG && Define.OUT_TYPE_DEBUG) || Debug.logger.logEnabled);
                }
            }
        }

        private void Start()
        {
            if (m_Hook_Start != null)
            {
                m_Hook_Start.Call(this);
            }
            else
            {
                if (m_Fix_Start != null)
                {
                    m_Fix_Start.Call(this);
                }
                if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    this.originPos = this.thumb.position;
                    this.firstPos = this.thumb.position;
                    // Ratios of reference to actual screen size, applied to the collider offset in
                    // Update.
                    this.ScreenRatio = new Vector2(1024f / Screen.width, 578f / Screen.height);
                    // Floating-joystick mode is the opposite of the SET_JOYSTICK setting; Update
                    // and OnBeginDrag check it.
                    Character.user.m_joystick = !GlobalConfigureManager.SET_JOYSTICK;
                }
            }
        }

        private void OnDisable()
        {
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(this);
            }
            else
            {
                if (m_Fix_OnDisable != null)
                {
                    m_Fix_OnDisable.Call(this);
                }
                this.everTouchDown = false;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (m_Hook_OnBeginDrag != null)
            {
                m_Hook_OnBeginDrag.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnBeginDrag != null)
                {
                    m_Fix_OnBeginDrag.Call(this, eventData);
                }
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    return;
                }
                // Tracking is refused in training, in fixed-joystick mode or while
                // SetJoysticActive has disabled the collider.
                if (GameModeHelper.isTraining || !Character.user.m_joystick || !this.touchCollider.enabled)
                {
                    return;
                }
                // Ignoring a second begin keeps the first contact's position when OnPointerDown
                // and a real drag both arrive.
                if (this.everTouchDown)
                {
                    return;
                }
                this.everTouchDown = true;
                this.currentTouchPos = eventData.position;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (m_Hook_OnPointerDown != null)
            {
                m_Hook_OnPointerDown.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnPointerDown != null)
                {
                    m_Fix_OnPointerDown.Call(this, eventData);
                }
                // A press during AttackReady, unless a reset is pending, raises the click flag
                // that OnPointerUp clears.
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady && !Singleton<GameManager>.Instance.m_bReset)
                {
                    this.m_bAttackReadyOnClick = true;
                }
                // Forwarding lets a press with no drag motion still start tracking.
                this.OnBeginDrag(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (m_Hook_OnDrag != null)
            {
                m_Hook_OnDrag.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnDrag != null)
                {
                    m_Fix_OnDrag.Call(this, eventData);
                }
                // Only the position is refreshed; whether tracking is on is decided by
                // OnBeginDrag.
                this.currentTouchPos = eventData.position;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (m_Hook_OnEndDrag != null)
            {
                m_Hook_OnEndDrag.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnEndDrag != null)
                {
                    m_Fix_OnEndDrag.Call(this, eventData);
                }
                // An end without a tracked begin changes nothing.
                if (!this.everTouchDown)
                {
                    return;
                }
                this.everTouchDown = false;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (m_Hook_OnPointerUp != null)
            {
                m_Hook_OnPointerUp.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnPointerUp != null)
                {
                    m_Fix_OnPointerUp.Call(this, eventData);
                }
                this.m_bAttackReadyOnClick = false;
                // The flag is cleared before tracking ends so a release always drops a pending
                // attack click.
                this.OnEndDrag(eventData);
            }
        }

        public void OnCancel(BaseEventData eventData)
        {
            if (m_Hook_OnCancel != null)
            {
                m_Hook_OnCancel.Call(this, eventData);
            }
            else
            {
                if (m_Fix_OnCancel != null)
                {
                    m_Fix_OnCancel.Call(this, eventData);
                }
                this.everTouchDown = false;
            }
        }

        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
            }
            else
            {
                if (m_Fix_Update != null)
                {
                    m_Fix_Update.Call(this);
                }
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    return;
                }
                // Input stops while the user's movement is disabled or a popup is open, leaving
                // thumb and base where they were.
                if (Character.user != null && !Character.user.input.moveEnable)
                {
                    return;
                }
                if (Singleton<GameManager>.Instance.ui.popUp.isPopUpActive)
                {
                    return;
                }
                // Starts at the base centre and is passed by ref so IsTouched can replace it; a
                // tracked drag then overrides it with currentTouchPos.
                Vector2 vector = this.originPos;
                if (InputEx.IsTouched(this.touchCollider, ref vector) || this.everTouchDown)
                {
                    if (this.everTouchDown)
                    {
                        vector = this.currentTouchPos;
                    }
                    this.distance = Vector2.Distance(vector, this.thumb.position);
                    Vector2 baseJump = vector - this.originPos;
                    // The base may jump at most 150 pixels toward the first touch.
                    baseJump = Vector2.ClampMagnitude(baseJump, 150f);
                    if (!GameModeHelper.isTraining && Character.user.m_joystick)
                    {
                        this.offset_distance = 100f;
                        if (!this.fist_touch)
                        {
                            this.fist_touch = true;
                            Vector2 basePos = this.originPos + baseJump;
                            Vector3[] array = new Vector3[4];
                            // World corners come bottom-left first and top-right third, so corner
                            // 2 minus corner 0 is the base's world size.
                            this.m_obj.GetComponent<RectTransform>().GetWorldCorners(array);
                            Vector2 objSize = array[2] - array[0];
                            // Keeps the base between half and one and a half of its own size from
                            // the screen origin; for a 200 by 200 base, x is clamped to 100..300.
                            basePos.x = Mathf.Clamp(basePos.x, 0.5f * objSize.x, 1.5f * objSize.x);
                            basePos.y = Mathf.Clamp(basePos.y, 0.5f * objSize.y, 1.5f * objSize.y);
                            this.m_obj.position = basePos;
                        }
                    }
                    else
                    {
                        this.offset_distance = 100f;
                    }
                    // The offset is taken from the previous originPos, before it is refreshed from
                    // m_obj on the next line.
                    Vector2 thumbOffset = vector - this.originPos;
                    thumbOffset = Vector2.ClampMagnitude(thumbOffset, this.offset_distance);
                    this.originPos = new Vector2(this.m_obj.position.x, this.m_obj.position.y);
                    this.thumb.position = this.originPos + thumbOffset;
                    Vector2 touchOffset = vector - (Vector2)this.touchCollider.transform.position;
                    // Moves the hit circle toward the touch, scaled by ScreenRatio.
                    this.touchCollider.offset = new Vector2(touchOffset.x * this.ScreenRatio.x, touchOffset.y * this.ScreenRatio.y);
                    // Shrinks the circle as the touch moves right: with Screen.width 1000, an x
                    // offset of 400 gives 150 and 700 gives 75, raised to the 100 floor; a
                    // negative offset makes it larger than 250.
                    this.touchCollider.radius = 250f * (1f - touchOffset.x / Screen.width);
                    if (this.touchCollider.radius < 100f)
                    {
                        this.touchCollider.radius = 100f;
                    }
                }
                else if (InputEx.IsTouched(this.touchCollider, ref vector) || JoypadManager.AxisX == 0f && JoypadManager.AxisY == 0f)
                {
                    // With no touch tracked and both joypad axes at zero, base, thumb, collider
                    // and the first-touch flag all return to rest.
                    this.m_bAttackReadyOnClick = false;
                    this.touchCollider.offset = Vector3.zero;
                    this.thumb.position = this.firstPos;
                    this.m_obj.position = this.firstPos;
                    this.touchCollider.radius = 250f;
                    this.fist_touch = false;
                }
                else
                {
                    if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn)
                    {
                        this.m_bAttackReadyOnClick = true;
                    }
                    float axisX = JoypadManager.AxisX;
                    float axisY = JoypadManager.AxisY;
                    // Axis values scale to pixels; (1, 1) gives (100, 100), which the clamp
                    // shortens to about (70.7, 70.7).
                    Vector2 thumbOffset = new Vector2(axisX * 100f, axisY * 100f);
                    thumbOffset = Vector2.ClampMagnitude(thumbOffset, this.MovementRange);
                    this.originPos = new Vector2(this.m_obj.position.x, this.m_obj.position.y);
                    this.thumb.position = this.originPos + thumbOffset;
                }
            }
        }

        public Vector2 GetMoveAmount()
        {
            if (m_Hook_GetMoveAmount != null)
            {
                return (Vector2)m_Hook_GetMoveAmount.Call(this)[0];
            }
            if (m_Fix_GetMoveAmount != null)
            {
                m_Fix_GetMoveAmount.Call(this);
            }
            Vector2 vector = this.originPos;
            if (InputEx.IsTouched(this.touchCollider, ref vector) || this.everTouchDown)
            {
                if (this.everTouchDown)
                {
                    vector = this.currentTouchPos;
                }
                // Not clamped, so a tracked touch 150 pixels right of the base returns (1.5, 0).
                return (vector - this.originPos) / this.MovementRange;
            }
            // Without touch the raw joypad axes are returned unscaled.
            return new Vector2(JoypadManager.AxisX, JoypadManager.AxisY);
        }

        public void SetThumbPositionByModifiedValue(Vector3 value)
        {
            if (m_Hook_SetThumbPositionByModifiedValue != null)
            {
                m_Hook_SetThumbPositionByModifiedValue.Call(this, value);
            }
            else
            {
                if (m_Fix_SetThumbPositionByModifiedValue != null)
                {
                    m_Fix_SetThumbPositionByModifiedValue.Call(this, value);
                }
                // Takes the ground-plane x and z of a world move and maps them to screen x and y
                // around the base.
                Vector2 vector = new Vector2(value.x, value.z);
                vector *= this.MovementRange;
                // (0.5, 0, 0.5) scales to (50, 50), about 70.7 long, so the clamp leaves it as is;
                // (1, 0, 1) would be shortened to 100.
                vector = Vector2.ClampMagnitude(vector, this.MovementRange);
                this.thumb.position = this.originPos + vector;
            }
        }

        private Vector3 GetModifiedMoveFromInput(Vector2 value)
        {
            if (m_Hook_GetModifiedMoveFromInput != null)
            {
                return (Vector3)m_Hook_GetModifiedMoveFromInput.Call(this, value)[0];
            }
            if (m_Fix_GetModifiedMoveFromInput != null)
            {
                m_Fix_GetModifiedMoveFromInput.Call(this, value);
            }
            float moveX = value.x;
            float moveY = value.y;
            // Arrow keys override the given value; when opposite keys are both held, the later
            // check wins, so right and down take priority.
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                moveX = -1f;
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                moveX = 1f;
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                moveY = 1f;
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                moveY = -1f;
            }
            float axisX = JoypadManager.AxisX;
            float axisY = JoypadManager.AxisY;
            // Joypad axes fill only the components that keys and input left at exactly zero.
            if (moveX == 0f)
            {
                moveX = axisX;
            }
            if (moveY == 0f)
            {
                moveY = axisY;
            }
            Vector3 zero = Vector3.zero;
            if (Camera.main != null)
            {
                Transform transform = Camera.main.transform;
                // The camera's forward is flattened onto the ground and normalized so the camera's
                // pitch does not shorten forward movement.
                Vector3 normalized = Vector3.Scale(transform.forward, new Vector3(1f, 0f, 1f)).normalized;
                zero = moveY * normalized + moveX * transform.right;
            }
            else
            {
                // Without a main camera, moves map straight onto world forward and right.
                zero = moveY * Vector3.forward + moveX * Vector3.right;
            }
            return zero.To8Dir();
        }

        public void SetJoysticActive(bool value)
        {
            if (m_Hook_SetJoysticActive != null)
            {
                m_Hook_SetJoysticActive.Call(this, value);
            }
            else
            {
                if (m_Fix_SetJoysticActive != null)
                {
                    m_Fix_SetJoysticActive.Call(this, value);
                }
                // Disabling the collider also blocks new tracking in OnBeginDrag; a drag already
                // tracked is not stopped.
                this.touchCollider.enabled = value;
            }
        }

        public void InitializeDirectPass()
        {
            if (m_Hook_InitializeDirectPass != null)
            {
                m_Hook_InitializeDirectPass.Call(this);
            }
            else
            {
                if (m_Fix_InitializeDirectPass != null)
                {
                    m_Fix_InitializeDirectPass.Call(this);
                }
                if (!this.isDirectPassInitialized)
                {
                    // Loads the prefab from the asset bundle by the same path as
                    // DIRECT_PASS_PREFAB_PATH and instantiates it.
                    this.directPassJogpad = Object.Instantiate<GameObject>(AssetBundleLoader.LoadAsset<GameObject>("Assets/FBGame/Res/UIResources/DirectPass/Prefabs/directPass_Jogpad.prefab"));
                    // Parenting under the base makes the jogpad follow it when Update moves m_obj.
                    this.directPassJogpad.transform.SetParent(this.m_obj.transform);
                    this.directPassJogpad.transform.Reset();
                    this.isDirectPassInitialized = true;
                }
            }
        }

        public void DestroyDirectPass()
        {
            if (m_Hook_DestroyDirectPass != null)
            {
                m_Hook_DestroyDirectPass.Call(this);
            }
            else
            {
                if (m_Fix_DestroyDirectPass != null)
                {
                    m_Fix_DestroyDirectPass.Call(this);
                }
                if (this.isDirectPassInitialized)
                {
                    // The flag is cleared even when the instance is already gone, so a later
                    // InitializeDirectPass creates a new one.
                    this.isDirectPassInitialized = false;
                    if (this.directPassJogpad != null)
                    {
                        // Unity destroys the object at the end of the frame, so it still exists
                        // until then.
                        Object.Destroy(this.directPassJogpad);
                    }
                }
            }
        }

        public void UpdateDebugButtonFlag(DebugButtonFlag flag, bool value)
        {
            if (m_Hook_UpdateDebugButtonFlag != null)
            {
                m_Hook_UpdateDebugButtonFlag.Call(this, flag, value);
            }
            else
            {
                if (m_Fix_UpdateDebugButtonFlag != null)
                {
                    m_Fix_UpdateDebugButtonFlag.Call(this, flag, value);
                }
                if (value)
                {
                    // The flag's enum value is the bit index; a value of 3 sets mask 8.
                    this.debugButtonFlag |= (uint)(1 << (int)flag);
                }
                else
                {
                    // Clearing uses the inverted mask, so other bits are untouched and clearing an
                    // unset bit changes nothing.
                    this.debugButtonFlag &= ~(uint)(1 << (int)flag);
                }
            }
        }
    }
}
