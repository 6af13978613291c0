/*
 * Turns on-screen buttons, joypad buttons, arrow keys and the joystick into input for the
 * Character on the same object, once per frame. Update samples the button states into cur. Each
 * Update* method then skips the value while a popup is open or that input is disabled, records
 * real changes when a Recorder is assigned, and passes them to the matching Feed* method. The
 * Feed* methods write the state into the character's input and raise its change and press
 * callbacks. They also derive combos such as double presses and cancels from the press and release
 * times kept here, and they are the targets the Recorder calls during playback.
 */
using LitJson;
using UnityEngine;

namespace FB
{
    public class UserControl : MonoBehaviour
    {
        private Character user;
        private AIDataCollector aiDataCollector;
        /// <summary>
        /// Button slots by index: 0 triangle, 1 circle, 2 cross, 3 rectangle, 4 fever, 5 control
        /// change; buff is what ShowControlInputsIfDiff compares cur against.
        /// </summary>
        private bool[] buff = new bool[6];
        private bool[] cur = new bool[6];
        /// <summary>
        /// Handed to ToXZDir when the camera-relative move vector is converted; the constructor
        /// sets it.
        /// </summary>
        public uint directions;
        private Recorder recorder;
        /// <summary>
        /// Stamped on every triangle or control-change state change, pressed or released; a circle
        /// press within DOUBLE_PRESS_TIME of it raises a post-up shoot.
        /// </summary>
        private float lastPostupUpdatedTime;
        /// <summary>
        /// Despite the name, this is stamped when the circle button is released; later circle and
        /// cross presses are timed against it.
        /// </summary>
        private float lastShootPressedTime;
        /// <summary>
        /// Stamped on each cross press; used for the double-pass check on the next press and the
        /// pass-cancel check on release.
        /// </summary>
        private float lastPassPressedTime;
        private const float INPUTQUEUE_LIFETIME = 0.5f;
        private const float SHOOT_CANCEL_TIME = 0.15f;
        private const float PASS_CANCEL_TIME = 0.15f;
        /// <summary>
        /// Combo window in real seconds: a circle release at 10.00 followed by a circle press at
        /// 10.10 gives 0.10 &lt; 0.15, so a double shoot is raised.
        /// </summary>
        private const float DOUBLE_PRESS_TIME = 0.15f;

        public enum SpinDirection
        {
            None,
            Left,
            Right
        }

        public UserControl()
        {
            this.directions = 0x10;
        }

        /// <summary>
        /// An AI data collector is created only when the mode reports six characters and an AI
        /// count of zero.
        /// </summary>
        private void Awake()
        {
            this.user = base.GetComponent<Character>();
            if (GameModeHelper.GetCharacterCount() == 6 && GameModeHelper.GetAICount() == 0)
            {
                this.aiDataCollector = new AIDataCollector();
                Debug.Log("Create AI Data Creator");
            }
        }

        /// <summary>
        /// Must be called before SubscribeFeeds, which uses the recorder without a null check.
        /// </summary>
        public void AssignRecorder(Recorder _recorder)
        {
            this.recorder = _recorder;
        }

        /// <summary>
        /// A press raises the circle callbacks plus the double-shoot and post-up combos. A release
        /// stamps the release time and may raise a shoot cancel based on how long ago shooting
        /// started.
        /// </summary>
        private void FeedCircleInput(bool value)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            this.user.input.circle = value;
            if ((this.recorder != null) && (this.recorder.mode == Recorder.Mode.Play))
            {
                // During playback the on-screen button is forced to show the replayed state.
                UIControlButton.circleButton.forceTouch = value;
            }
            this.user.input.OnCircleInputChaged(value);
            if (value)
            {
                this.user.input.OnCircleInput();
                if ((realtimeSinceStartup - this.lastShootPressedTime) < DOUBLE_PRESS_TIME)
                {
                    this.user.input.OnDoubleShootInput();
                }
                if ((realtimeSinceStartup - this.lastPostupUpdatedTime) < DOUBLE_PRESS_TIME)
                {
                    this.user.input.OnPostupShootInput();
                }
            }
            else
            {
                // Measured in game time, not real time. For example, shooting started at 5.00 and
                // released at 5.15 gives 0.15 <= 0.2, so a cancel is raised, but only while this
                // component is enabled.
                float shootElapsed = GameTime.local - this.user.m_fStartShootingTime;
                this.lastShootPressedTime = realtimeSinceStartup;
                if (base.enabled && (shootElapsed <= 0.2f))
                {
                    this.user.input.OnShootCancelInput();
                }
            }
        }

        /// <summary>
        /// Each change, press or release, stamps the time used by the post-up shoot check in
        /// FeedCircleInput.
        /// </summary>
        private void FeedControlChangeInput(bool value)
        {
            this.user.input.controlChange = value;
            this.user.input.OnControlChangeInputChanged(value);
            this.lastPostupUpdatedTime = Time.realtimeSinceStartup;
            if (value)
            {
                this.user.input.OnControlChangeInput();
            }
        }

        /// <summary>
        /// A press within 0.15 s of the previous cross press raises a double pass, and within 0.15
        /// s of the last circle release raises a shoot-pass. Releasing less than 0.15 s after the
        /// press raises a pass cancel.
        /// </summary>
        private void FeedCrossInput(bool value)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            this.user.input.cross = value;
            if ((this.recorder != null) && (this.recorder.mode == Recorder.Mode.Play))
            {
                UIControlButton.crossButton.forceTouch = value;
            }
            this.user.input.OnCrossInputChanged(value);
            if (value)
            {
                this.user.input.OnCrossInput();
                if ((realtimeSinceStartup - this.lastPassPressedTime) < DOUBLE_PRESS_TIME)
                {
                    this.user.input.OnDoublePassInput();
                }
                if ((realtimeSinceStartup - this.lastShootPressedTime) < DOUBLE_PRESS_TIME)
                {
                    this.user.input.OnShootPassInput();
                }
                // Stamped after both checks, so the double-pass test compares with the previous
                // press rather than this one.
                this.lastPassPressedTime = realtimeSinceStartup;
            }
            else
            {
                // Example: pressed at 3.00 and released at 3.10 gives 0.10 < 0.15, so a pass
                // cancel is raised; a release at 3.20 raises none.
                float passElapsed = realtimeSinceStartup - this.lastPassPressedTime;
                if (base.enabled && (passElapsed < PASS_CANCEL_TIME))
                {
                    this.user.input.OnPassCancelInput();
                }
            }
        }

        /// <summary>
        /// Only a press acts, moving the ball to the free-throw position; a release does nothing.
        /// </summary>
        private void FeedEscKeyInput(bool value)
        {
            if (value)
            {
                Ball.Reset(Define.POS_FREETHROW);
            }
        }

        private void FeedFeverInput(bool value)
        {
            this.user.input.fever = value;
            this.user.input.OnFeverInputChanged(value);
            if (value)
            {
                this.user.input.OnFeverInput();
            }
        }

        /// <summary>
        /// Writes the vector to both input.move and m_vInput, and forwards it to the current
        /// behaviour when one exists.
        /// </summary>
        private void FeedMoveInput(Vec3 value)
        {
            this.user.input.move = value;
            this.user.m_vInput = value;
            if ((this.recorder != null) && (this.recorder.mode == Recorder.Mode.Play))
            {
                Singleton<UIJoystick>.Instance.SetThumbPositionByModifiedValue(value);
            }
            if (this.user.currentBehaviour)
            {
                this.user.currentBehaviour.OnMoveInputChanged(this.user.input.move);
            }
        }

        private void FeedRectangleInput(bool value)
        {
            this.user.input.rectangle = value;
            if ((this.recorder != null) && (this.recorder.mode == Recorder.Mode.Play))
            {
                UIControlButton.rectangleButton.forceTouch = value;
            }
            this.user.input.OnRectangleInputChanged(value);
            if (value)
            {
                this.user.input.OnRectangleInput();
            }
        }

        /// <summary>
        /// Like control change, any triangle change stamps lastPostupUpdatedTime.
        /// </summary>
        private void FeedTriangleInput(bool value)
        {
            this.user.input.triangle = value;
            if ((this.recorder != null) && (this.recorder.mode == Recorder.Mode.Play))
            {
                UIControlButton.triangleButton.forceTouch = value;
            }
            this.user.input.OnTriangleInputChanged(value);
            this.lastPostupUpdatedTime = Time.realtimeSinceStartup;
            if (value)
            {
                this.user.input.OnTriangleInput();
            }
        }

        /// <summary>
        /// Arrow keys override the joystick axes with ±1; when opposite keys are both held, Right
        /// and Down win because they are checked last. The camera forward is flattened to the XZ
        /// plane and normalized, so a camera looking down at 45° still gives full forward movement;
        /// without a main camera, world axes are used.
        /// </summary>
        private Vector3 GetModifiedMoveFromInput(Vector2 value)
        {
            Vector2 v = value;
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                v.x = -1.0f;
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                v.x = 1.0f;
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                v.y = 1.0f;
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                v.y = -1.0f;
            }
            Vector3 direction = Vector3.zero;
            if (Camera.main != null)
            {
                Transform cameraTransform = Camera.main.transform;
                Vector3 flatForward = Vector3.Scale(cameraTransform.forward, new Vector3(1.0f, 0.0f, 1.0f)).normalized;
                direction = (v.y * flatForward) + (v.x * cameraTransform.right);
            }
            else
            {
                direction = (v.y * Vector3.forward) + (v.x * Vector3.right);
            }
            return direction.ToXZDir(this.directions);
        }

        /// <summary>
        /// Copies each button, joypad and enable state into the joystick's debug flags; Joypad_F is
        /// set when any of the four shoulder buttons is held.
        /// </summary>
        private void InjectDebugFlag()
        {
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Popup, Singleton<GameManager>.Instance.ui.popUp.isPopUpActive);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Circle, this.user.input.circle);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Cross, this.user.input.cross);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Rectangle, this.user.input.rectangle);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Triangle, this.user.input.triangle);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Fever, this.user.input.fever);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Fever_Touch, UIFeverButton.isPressed);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Joypad_A, JoypadManager.A);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Joypad_B, JoypadManager.B);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Joypad_X, JoypadManager.X);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Joypad_Y, JoypadManager.Y);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Joypad_F, JoypadManager.L1 || JoypadManager.L2 || JoypadManager.R1 || JoypadManager.R2);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Circle_Enable, this.user.input.circleEnable);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Cross_Enable, this.user.input.crossEnable);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Rectangle_Enable, this.user.input.rectangleEnable);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Triangle_Enable, this.user.input.triangleEnable);
            Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag(DebugButtonFlag.Fever_Enable, this.user.input.feverEnable);
        }

        private void ShowControlInputsIfDiff(bool[] inputs)
        {
            bool changed = false;
            for (int i = 0; i < inputs.Length; i++)
            {
                if (inputs[i] != this.buff[i])
                {
                    changed = true;
                    break;
                }
            }
            if (changed)
            {
            }
        }

        /// <summary>
        /// Binds each recorded channel name to its Feed* method, so playback drives the character
        /// through the same path as live input; the names must match those passed to Record.
        /// </summary>
        public void SubscribeFeeds()
        {
            this.recorder.Subscribe_v("Move", new Recorder.RecordDataList.Del_v(this.FeedMoveInput));
            this.recorder.Subscribe_b("Triangle", new Recorder.RecordDataList.Del_b(this.FeedTriangleInput));
            this.recorder.Subscribe_b("Rectangle", new Recorder.RecordDataList.Del_b(this.FeedRectangleInput));
            this.recorder.Subscribe_b("Circle", new Recorder.RecordDataList.Del_b(this.FeedCircleInput));
            this.recorder.Subscribe_b("Cross", new Recorder.RecordDataList.Del_b(this.FeedCrossInput));
            this.recorder.Subscribe_b("Fever", new Recorder.RecordDataList.Del_b(this.FeedFeverInput));
            this.recorder.Subscribe_b("esc", new Recorder.RecordDataList.Del_b(this.FeedEscKeyInput));
        }

        private void Update()
        {
            if (user == null)
				return;
            // Returns while the triangle button is missing (Unity null check); the other buttons
            // are then read without checks.
            if (!UIControlButton.triangleButton)
                return;
            bool triangleInput = UIControlButton.triangleButton.IsPressed();
            bool joypadY = JoypadManager.Y;
            // Each slot is true when either the on-screen button or the listed joypad button is
            // held.
            this.cur[0] = UIControlButton.triangleButton.IsPressed() || JoypadManager.B;
            this.cur[1] = UIControlButton.circleButton.IsPressed() || JoypadManager.A;
            this.cur[2] = UIControlButton.crossButton.IsPressed() || JoypadManager.X;
            this.cur[3] = UIControlButton.rectangleButton.IsPressed() || JoypadManager.Y;
            // Outside team control, all four shoulder buttons trigger fever. In team control, L2
            // goes to control change instead, and only this branch writes cur[5].
            if (!GameModeHelper.isTeamControl())
            {
                this.cur[4] = UIFeverButton.isPressed || JoypadManager.L1 || JoypadManager.L2 || JoypadManager.R1 || JoypadManager.R2;
            }
            else
            {
                this.cur[4] = UIFeverButton.isPressed || JoypadManager.L1 || JoypadManager.R1 || JoypadManager.R2;
                this.cur[5] = UIControlButton.controlChangeButton.IsPressed() || JoypadManager.L2;
            }

            //AI데이터 수집 시작
            if (this.aiDataCollector != null)
                if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchResult)
                {
                    // Saved once when the match reaches its result state; clearing the reference
                    // stops both further collection and further saves.
                    this.aiDataCollector.Save();
                    this.aiDataCollector = null;
                }
            if (this.aiDataCollector != null)
                this.aiDataCollector.Collect(this.user, this.cur, Singleton<UIJoystick>.Instance.GetMoveAmount());
            //AI데이터 수집 끝

            this.ShowControlInputsIfDiff(this.cur);
            // The move vector is handled first, then the buttons, then the keys; each Update* call
            // returns early while a popup is open.
            this.UpdateMoveInput(Singleton<UIJoystick>.Instance.GetMoveAmount());
            this.UpdateTriangleInput(this.cur[0]);
            this.UpdateCircleInput(this.cur[1]);
            this.UpdateCrossInput(this.cur[2]);
            this.UpdateRectangleInput(this.cur[3]);
            this.UpdateFeverInput(this.cur[4]);
            this.UpdateControlChangeInput(this.cur[5]);
            this.UpdateKeyInput();
            this.buff = this.cur;
        }

        /// <summary>
        /// Changes of 0.1 or less are ignored: a current move of (0.5,0,0) and a new one of
        /// (0.55,0,0) are 0.05 apart, so nothing is recorded or fed.
        /// </summary>
        private void UpdateMoveInput(Vector2 value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.moveEnable)
            {
                return;
            }
            Vector3 fromInput = this.GetModifiedMoveFromInput(value);
            if (Vector3.Distance(fromInput, this.user.input.move) > 0.1f && fromInput != this.user.input.move)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Move", new Vec3(fromInput.x, fromInput.y, fromInput.z), true);
                }
                this.FeedMoveInput((Vec3)fromInput);
            }
        }

        /// <summary>
        /// Escape is handled only when a recorder is assigned; the press is recorded and then
        /// applied.
        /// </summary>
        private void UpdateKeyInput()
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.Escape) && this.recorder != null)
            {
                this.recorder.Record("esc", true, false);
                this.FeedEscKeyInput(true);
            }
        }

        /// <summary>
        /// While a popup is open or the input is disabled, the new value is dropped and the input
        /// keeps its last state. Otherwise only a real change is recorded and fed, so held buttons
        /// produce no repeated events.
        /// </summary>
        private void UpdateFeverInput(bool value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.feverEnable)
            {
                return;
            }
            if (this.user.input.fever != value)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Fever", value, false);
                }
                this.FeedFeverInput(value);
            }
        }

        private void UpdateRectangleInput(bool value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.rectangleEnable)
            {
                return;
            }
            if (this.user.input.rectangle != value)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Rectangle", value, false);
                }
                this.FeedRectangleInput(value);
            }
        }

        private void UpdateTriangleInput(bool value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.triangleEnable)
            {
                return;
            }
            if (this.user.input.triangle != value)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Triangle", value, false);
                }
                this.FeedTriangleInput(value);
            }
        }

        private void UpdateCircleInput(bool value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.circleEnable)
            {
                return;
            }
            if (this.user.input.circle != value)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Circle", value, false);
                }
                this.FeedCircleInput(value);
            }
        }

        /// <summary>
        /// Besides the usual feed, releasing cross clears giveMeTheBall_Pass.
        /// </summary>
        private void UpdateCrossInput(bool value)
        {
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (!this.user.input.crossEnable)
            {
                return;
            }
            if (this.user.input.cross != value)
            {
                if (this.recorder != null)
                {
                    this.recorder.Record("Cross", value, false);
                }
                this.FeedCrossInput(value);
                if (!value)
                {
                    this.user.giveMeTheBall_Pass = false;
                }
            }
        }

        /// <summary>
        /// Active only in team control; unlike the other buttons, it has no enable flag and is
        /// never recorded.
        /// </summary>
        private void UpdateControlChangeInput(bool value)
        {
            if (!GameModeHelper.isTeamControl())
            {
                return;
            }
            if (GameManager.Instance.ui.popUp.isPopUpActive)
            {
                return;
            }
            if (this.user.input.controlChange != value)
            {
                this.FeedControlChangeInput(value);
            }
        }
    }
}
