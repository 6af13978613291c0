/*
 * Positions an arcade camera by moving its parent transform in local space, based on where the
 * controlled character, rim and ball appear on screen. ArcadeCamera.Update picks one of four paths
 * each frame. While CameraMovement has focus it uses an x-only path. Otherwise it uses a "Use"
 * path that aims the view centre at a fixed point and adds shot-height lift and character focus, a
 * grid path driven by location areas, or an ordinary path that averages viewport offsets.
 * ArcadeTargetInfo does the position maths, and its static cameraMovement reference is shared with
 * ArcadeCamera. Game and character state callbacks toggle focus, snap the camera and weight the
 * averaging. Every public or Unity entry point first checks a static Lua m_Hook_ function, which
 * replaces the body, and a m_Fix_ function, which runs before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;

namespace FB

{
    /// <summary>
    /// Turns screen positions of gameplay points into a target local position for the camera's
    /// parent. A constructed instance overwrites the static fields, so the last constructed
    /// instance sets them for all users.
    /// </summary>
    public class ArcadeTargetInfo
    {
        private UnityEngine.Vector3 user2D;
        private UnityEngine.Vector2 rim2D;
        private UnityEngine.Vector2 ball2D;
        private UnityEngine.Vector2 dunker2D;

        /// <summary>
        /// Average of the viewport offsets gathered in one call. Each offset ranges from -0.5 to
        /// 0.5 about the screen centre.
        /// </summary>
        private UnityEngine.Vector2 target2D;
        private UnityEngine.Vector3 target3D;

        private UnityEngine.Transform transform;
        private UnityEngine.Camera cam;

        /// <summary>
        /// Scratch list filled and cleared within each position call. Points added more than once
        /// count more in the average.
        /// </summary>
        private System.Collections.Generic.List<UnityEngine.Vector2> targets = new System.Collections.Generic.List<UnityEngine.Vector2>();

        /// <summary>
        /// Static switch that selects DefaultTarget3D over CalcTarget3D in the ordinary path.
        /// </summary>
        public static bool cameraDefaultMode = false;
        public static ArcadeCamera m_ArcadeCamera;

        public static CameraMovement cameraMovement = null;
        /// <summary>
        /// When true, the user's offset is added twice and counts double in the average.
        /// OnGameStateChanged clears it during jump balls.
        /// </summary>
        public bool lookUserTwice = true;

        /// <summary>
        /// Subtracting this from a viewport point moves the screen centre to (0,0).
        /// </summary>
        private Vector3 centerOffset = new Vector3(0.5f, 0.5f, 0);

        public ArcadeTargetInfo(Camera _cam, Transform _transform, CameraMovement _cameraMovement, CameraDirectSwitch _cameraDirectSwitch, ArcadeCamera _arcadeCamera)
        {
            cam = _cam;
            transform = _transform;

            cameraMovement = _cameraMovement;
            m_ArcadeCamera = _arcadeCamera;
        }

        public Vector3 CalcArcadeCameraPosition(float sensitivity, float velocity, float xMin, float xMax, float zMin, float zMax, GameState gameState)
        {
            // The user offset is always added first, so CalcTarget2D never divides by an empty
            // list here.
            user2D = CalcUser2D(CameraManager.Instance.ViewTarget.position);
            targets.Add(user2D);

            if (lookUserTwice)
                targets.Add(user2D);

            rim2D = (UnityEngine.Vector2)(cam.WorldToViewportPoint(Stage.Instance.rim.position) - centerOffset);
            targets.Add(rim2D);

            if (Ball.Instance)
            {
                // Adds the view target's offset again while a ball exists. The cast to Vector2
                // drops viewport depth.
                dunker2D = (UnityEngine.Vector2)(cam.WorldToViewportPoint(CameraManager.Instance.ViewTarget.position) - centerOffset);
                targets.Add(dunker2D);
            }


            // The ball counts only while it is not under physics. Its position is flattened to
            // ground height before projection.
            if (Ball.Instance != null && Ball.Instance.state.behaviour != BallBehaviour.ID.PHYSICS)
            {
                ball2D = (UnityEngine.Vector2)CalcBall2D(Ball.Instance);

                targets.Add(ball2D);
            }

            CalcTarget2D();
            // Clearing after averaging keeps the next frame from counting old points.
            targets.Clear();

            if (cameraDefaultMode)
                DefaultTarget3D(sensitivity, xMin, xMax, zMin, zMax);
            else
                CalcTarget3D(sensitivity, xMin, xMax, zMin, zMax);

            // Steps from the current parent position toward target3D by at most velocity *
            // deltaTime units. With velocity 10 at 0.02 s, that is 0.2 units.
            return UnityEngine.Vector3.MoveTowards(transform.parent.localPosition, target3D, velocity * UnityEngine.Time.deltaTime);
        }
        /// <summary>
        /// X-only variant used while CameraMovement has focus. Only the user's offset is averaged,
        /// and z and y stay unchanged.
        /// </summary>
        public Vector3 CalcArcadeCameraPositionThreePoint(float sensitivity, float velocity, float xMin, float xMax, GameState gameState)
        {
            user2D = CalcUser2D(CameraManager.Instance.ViewTarget.position);
            targets.Add(user2D);

            CalcTarget2D();
            targets.Clear();

            CalcTarget3D(sensitivity, xMin, xMax);

            return UnityEngine.Vector3.MoveTowards(transform.parent.localPosition, target3D, velocity * UnityEngine.Time.deltaTime);
        }

        private Vector3 CalcUser2D(Vector3 userPosition)
        {
            return cam.WorldToViewportPoint(userPosition) - centerOffset;
        }

        private Vector3 CalcBall2D(Ball ball)
        {
            // Projects the owner's position when the ball is held, otherwise the ball's own
            // position. Either one is flattened with YZero first.
            return cam.WorldToViewportPoint(ball.owner == null ? ball.position.YZero() : ball.owner.transform.position.YZero()) - centerOffset;
        }

        private void CalcTarget2D()
        {
            target2D = Vector2.zero;

            for (int i = 0; i < targets.Count; i++)
                target2D += targets[i];

            // Example: user (0.2,-0.1) twice plus rim (0,0.3) gives (0.4,0.1)/3 = (0.133,0.033).
            target2D /= targets.Count;
        }

        private void CalcTarget3D(float sensitivity, float xMin, float xMax)
        {
            target3D = transform.parent.localPosition;

            // Horizontal screen offset moves x. With sensitivity 10 and offset 0.133 that is
            // +1.33, then clamped to [xMin, xMax].
            target3D.x += target2D.x * sensitivity;
            target3D.x = UnityEngine.Mathf.Clamp(target3D.x, xMin, xMax);
        }

        private void CalcTarget3D(float sensitivity, float xMin, float xMax, float zMin, float zMax)
        {
            target3D = transform.parent.localPosition;

            target3D.x += target2D.x * sensitivity;
            target3D.x = UnityEngine.Mathf.Clamp(target3D.x, xMin, xMax);

            // Vertical screen offset moves depth, so a point high on screen pushes the camera
            // forward, clamped to [zMin, zMax].
            target3D.z += target2D.y * sensitivity;
            target3D.z = UnityEngine.Mathf.Clamp(target3D.z, zMin, zMax);
        }


        private void DefaultTarget3D(float sensitivity, float xMin, float xMax, float zMin, float zMax)
        {
            target3D = transform.parent.localPosition;

            target3D.x += target2D.x * sensitivity;
            target3D.x = UnityEngine.Mathf.Clamp(target3D.x, xMin, xMax);

            // Default mode adds a fixed 1.5 to z and clamps to [-5, -1.5], ignoring zMin and zMax.
            // For example, parent z -4 with offset 0.033 * 10 becomes -2.17.
            target3D.z += target2D.y * sensitivity + 1.5f;
            if (target3D.z > -1.5f)
                target3D.z = -1.5f;
            else if (target3D.z < -5f)
                target3D.z = -5f;

        }

        /// <summary>
        /// "Use" path: slides the parent horizontally so the screen-centre ray meets
        /// Look_CenterPos, then shifts it part way toward the view target. Height is never changed.
        /// With reset true the result is returned directly; otherwise it is eased toward.
        /// </summary>
        public Vector3 CalcArcadeCameraPosition(Vector3 Look_CenterPos, float Move_Proportion, float Move_Second, bool reset)
        {
            // A point one unit in front of the camera through the screen centre; subtracting the
            // parent position gives the ray direction.
            Vector3 Far_End_Pos = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1.0f));
            Vector3 Norm_End_Pos = Far_End_Pos - transform.parent.localPosition;
            float Distance = 0f;
            if(Look_CenterPos.y != transform.parent.localPosition.y && Norm_End_Pos.y != 0)
            {
                // Ray parameter at which the centre ray reaches the height of Look_CenterPos. If
                // the direction is level while the heights differ, Distance stays 0 and Cross_Pos
                // is the parent position itself.
                Distance = (Look_CenterPos.y - transform.parent.localPosition.y) / Norm_End_Pos.y;
            }
            else if(Look_CenterPos.y == transform.parent.localPosition.y)
            {
                Distance = 0;
            }
            Vector3 Cross_Pos = transform.parent.localPosition + Norm_End_Pos * Distance;
            Vector3 Diff_length = Cross_Pos - Look_CenterPos;
            // Moving the parent by the horizontal miss puts the centre ray onto Look_CenterPos.
            Vector3 Target_World_Pos = new Vector3(transform.parent.localPosition.x - Diff_length.x, transform.parent.localPosition.y, transform.parent.localPosition.z - Diff_length.z);


            // Move_Proportion is a percentage. At 20, a view target 5 units right of
            // Look_CenterPos shifts the camera 1 unit right.
            Vector3 Char_Pos = (Look_CenterPos - CameraManager.Instance.ViewTarget.position) * (Move_Proportion / 100f);
            Vector3 Target_Light_World_Pos = new Vector3(Target_World_Pos.x - Char_Pos.x, transform.parent.localPosition.y, Target_World_Pos.z - Char_Pos.z);


            if(reset)
            {
                return Target_Light_World_Pos;
            }

            // Eases by Move_Second * deltaTime of the remaining gap per frame. With 1 and 0.02 s,
            // that is 2%.
            Vector3 Move_Pos = (transform.parent.localPosition - Target_Light_World_Pos) * Move_Second * Time.deltaTime;
        
            return new Vector3(transform.parent.localPosition.x - Move_Pos.x, transform.parent.localPosition.y, transform.parent.localPosition.z - Move_Pos.z);
        }
    } // public class ArcadeTargetInfo


    /// <summary>
    /// Unity component that runs the per-frame camera placement and reacts to game, character and
    /// focus events.
    /// </summary>
    public class ArcadeCamera : MonoBehaviour
    {
        /// <summary>
        /// A grid cell: while the view target's x/z lies in area, the parent eases toward
        /// destination.
        /// </summary>
        [Serializable]
        public struct LocationGroup
        {
            public Rect area;
            public Vector3 destination;
        }

        [Header("Grid Camera")]
        public LocationGroup[] locationGroups;
        /// <summary>
        /// When true, Update does no placement at all.
        /// </summary>
        public bool disableUpdate = false;
        public bool isGrid = false;

        [Header("Camera RoTation")]
        public float m_rotationXmin = 353;
        public float m_rotationXmax = 353;

        public float m_time = 0;
        public float t_tIME = 0;
        public float timeSpeed = 0.03f;
        public float camZoomTime = 0;
        public float camZoom = 30;

        [Header("Ordinary Camera")]
        public float velocity = 10;
        /// <summary>
        /// Bounds for parent local x and z in the ordinary and focus paths.
        /// </summary>
        public float xMin = -1;
        public float xMax = 1;
        public float zMin = -10;
        public float zMax = -3;
        /// <summary>
        /// Lowest parent z allowed in the "Use" path.
        /// </summary>
        public float zMinNew = -1.8f;
        /// <summary>
        /// Ball height above which a shot lifts the camera.
        /// </summary>
        public float yMinBall = 4;

        [Range(0.0f, 10.0f)]
        public float speed = 1;
        [Header("New Camera")]
        public bool Use = false;
        public Vector3 Look_CenterPos = new Vector3(0, 0.12f, 8.15f);
        [Range(0.0f, 100.0f)]
        public float Move_Proportion = 20.0f;
        public float Move_Second = 1.0f;
        /// <summary>
        /// Multiplier from averaged viewport offset to local units.
        /// </summary>
        public float sensitivity = 10;

        ArcadeTargetInfo arcadeTargetInfo;

        /// <summary>
        /// Last game state seen. Update does nothing until OnGameStateChanged has stored one.
        /// </summary>
        GameState prevState;

        private float lastBallY = 0f;
        /// <summary>
        /// Camera local y before a shot lifted it. A value of 0 means none has been recorded.
        /// </summary>
        private float originalCameraY = 0f;
        private Quaternion originalFocus;
        /// <summary>
        /// True while the two-phase character focus runs. elapsed counts its time.
        /// </summary>
        private bool focusChar = false;
        float elapsed = 0;

        private Vector3 originalCamera = Vector3.zero;
        /// <summary>
        /// Length in seconds of each focus phase, so the whole focus lasts twice this.
        /// </summary>
        private float focusDuration = 2.0f;
        public Vector3 initPosition;
        public CameraDirectSwitch m_cameraDirectSwith;

        private static LuaInterface.LuaFunction m_Hook_Awake = null;
        private static LuaInterface.LuaFunction m_Fix_Awake;
        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
        private static LuaInterface.LuaFunction m_Hook_OnGameStateChanged;
        private static LuaInterface.LuaFunction m_Fix_OnGameStateChanged;
        private static LuaInterface.LuaFunction m_Hook_ResetCameraPosition;
        private static LuaInterface.LuaFunction m_Fix_ResetCameraPosition;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterStateChanged;
        private static LuaInterface.LuaFunction m_Fix_OnCharacterStateChanged;
        private static LuaInterface.LuaFunction m_Hook_FocusChar;
        private static LuaInterface.LuaFunction m_Fix_FocusChar;
        private static LuaInterface.LuaFunction m_Hook_StopFocusChar;
        private static LuaInterface.LuaFunction m_Fix_StopFocusChar;

        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }

            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(this);
            }

            // Captures the parent's starting local position. The helper gets this camera's
            // components, so later placement acts on transform.parent.
            initPosition = transform.parent.localPosition;
            arcadeTargetInfo = new ArcadeTargetInfo(GetComponent<Camera>(), transform, GetComponent<CameraMovement>(), GetComponentInParent<CameraDirectSwitch>(), GetComponent<ArcadeCamera>());
        }

        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }

            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }

            if (disableUpdate || CameraManager.Instance.ViewTarget == null || Stage.Instance == null || prevState == null)
                return;

            // While CameraMovement has focus, only the x-only path runs, and a running character
            // focus is stopped.
            if (!ArcadeTargetInfo.cameraMovement.hasFocus)
            {
                if (Use)
                {
                    Vector3 Target_Pos = arcadeTargetInfo.CalcArcadeCameraPosition(Look_CenterPos, Move_Proportion, Move_Second, false);
                    // Keeps the camera from going below zMinNew in z.
                    if(Target_Pos.z < zMinNew)
                    {
                        Target_Pos.z = zMinNew;
                    }
                    transform.parent.localPosition = Target_Pos;

                    if (Ball.Instance != null && !Ball.Instance.IsRimHit())
                    {
                        if (Ball.Instance.state.behaviour == BallBehaviour.ID.SHOOT
                            && Ball.Instance.position.y > yMinBall)
                        {

                            // Records the resting y on the first frame the shot is above yMinBall.
                            if (originalCameraY == 0)
                            {
                                originalCameraY = transform.localPosition.y;
                            }

                            // Lifts by 0.4 per unit of ball height above yMinBall, capped at 4.
                            // For example, resting y 2 and ball y 6 with yMinBall 4 give 2 + 0.8 =
                            // 2.8.
                            float yDiff = originalCameraY + (Ball.Instance.position.y - yMinBall) * 0.4f;

                            if (yDiff > 4.0f)
                            {
                                yDiff = 4.0f;
                            }

                            transform.localPosition = new Vector3(transform.localPosition.x, yDiff, transform.localPosition.z);

                            lastBallY = Ball.Instance.position.y;
                        }
                        else if (Ball.Instance.state.behaviour == BallBehaviour.ID.SHOOT
                           && Ball.Instance.position.y < yMinBall
                           && originalCameraY != 0)
                        {
                            // Once the shot falls back below the threshold, the resting y is
                            // restored and the record cleared.
                            transform.localPosition = new Vector3(transform.localPosition.x, originalCameraY, transform.localPosition.z);
                            originalCameraY = 0;

                            lastBallY = 0;
                        }
                    }

                    if (focusChar)
                    {

                        // First phase: turns toward a point one unit above the view target, with x
                        // zeroed so only pitch changes. This happens only while the direction is
                        // within 30° of (0,-0.5,0.9). Because t grows each frame, the slerp closes
                        // in faster.
                        if (elapsed < this.focusDuration)
                        {
                            elapsed += Time.deltaTime;
                            Vector3 focusSpot = CameraManager.Instance.ViewTarget.position - this.transform.position;
                            focusSpot.x = 0;
                            focusSpot.y += 1;

                            Vector3 maxRot = new Vector3(0.0f, -0.5f, 0.9f);
                            if (Vector3.Angle(maxRot, focusSpot) < 30)
                            {
                                Quaternion tarRot = Quaternion.LookRotation(focusSpot);


                                float t = elapsed / focusDuration;
                                transform.rotation = Quaternion.Slerp(transform.rotation, tarRot, t);

                            }
                        }
                        else if (elapsed < this.focusDuration * 2)
                        {
                            elapsed += Time.deltaTime;

                            float t = 0.0f;
                            // For elapsed past focusDuration, t is the fraction of the return
                            // phase done.
                            if (elapsed != focusDuration && focusDuration > 0.0f)
                            {
                                t = (elapsed - focusDuration) / this.focusDuration;
                            }
                            else if (elapsed == focusDuration)
                            {
                                t = 0.0f;
                            }


                            transform.rotation = Quaternion.Slerp(transform.rotation, originalFocus, t);
                        }
                        else
                        {
                            // After twice focusDuration the focus ends and the local rotation is
                            // reset.
                            StopFocusChar();
                        }

                    }




                }
                else if (isGrid)
                {
                    arcadeTargetInfo.CalcArcadeCameraPosition(sensitivity, velocity, xMin, xMax, zMin, zMax, prevState);
                    // Checks each grid cell in order. When several contain the target, each one's
                    // lerp applies in turn within the same frame.
                    for (int i = 0; i < locationGroups.Length; i++)
                    {
                        UnityEngine.Vector2 vector2;
                        vector2.x = CameraManager.Instance.ViewTarget.position.x;
                        vector2.y = CameraManager.Instance.ViewTarget.position.z;

                        if (locationGroups[i].area.Contains(vector2))
                        {
                            arcadeTargetInfo.CalcArcadeCameraPosition(sensitivity, velocity, xMin, xMax, zMin, zMax, prevState);
                            transform.parent.localPosition = UnityEngine.Vector3.Lerp(transform.parent.localPosition, locationGroups[i].destination, UnityEngine.Time.deltaTime * speed);
                        }
                    }

                }
                else
                {

                    // Ordinary path: the averaged viewport offsets drive the parent directly.
                    transform.parent.localPosition =
                        arcadeTargetInfo.CalcArcadeCameraPosition(sensitivity, velocity, xMin, xMax, zMin, zMax, prevState);
                }
            }
            else
            {
                transform.parent.localPosition = arcadeTargetInfo.CalcArcadeCameraPositionThreePoint(sensitivity, velocity, xMin, xMax, prevState);
                if (Use && focusChar)
                {
                    StopFocusChar();
                }
            }
        }

        private void OnGameStateChanged(GameState state)
        {
            if (m_Hook_OnGameStateChanged != null)
            {
                m_Hook_OnGameStateChanged.Call(this, state);
                return;
            }

            if (m_Fix_OnGameStateChanged != null)
            {
                m_Fix_OnGameStateChanged.Call(this, state);
            }

            // During a jump ball the user's offset counts once instead of twice.
            if (state.behaviour == GameBehaviour.ID.Jumpball)
            {
                arcadeTargetInfo.lookUserTwice = false;
            }
            else
            {
                arcadeTargetInfo.lookUserTwice = true;
            }

            // Only the transition into AttackReady resets camera movement and, in "Use" mode,
            // snaps the camera without easing.
            if (prevState != null && state.behaviour == GameBehaviour.ID.AttackReady && prevState.behaviour != GameBehaviour.ID.AttackReady)
            {
                ArcadeTargetInfo.cameraMovement.Reset();

                if (Use)
                {
                    transform.parent.localPosition = arcadeTargetInfo.CalcArcadeCameraPosition(Look_CenterPos, Move_Proportion, Move_Second, true);
                }
            }

            if (state != null)
            {
                // Stores the state, which also lets Update start placing the camera.
                prevState = state;
            }
        }

        /// <summary>
        /// Snaps the camera to the "Use" path position without easing. It does nothing when Use is
        /// false.
        /// </summary>
        public void ResetCameraPosition()
        {
            if (m_Hook_ResetCameraPosition != null)
            {
                m_Hook_ResetCameraPosition.Call(this);
                return;
            }

            if (m_Fix_ResetCameraPosition != null)
            {
                m_Fix_ResetCameraPosition.Call(this);
            }

            if (Use)
            {
                transform.parent.localPosition = arcadeTargetInfo.CalcArcadeCameraPosition(Look_CenterPos, Move_Proportion, Move_Second, true);
            }
        }

        public void OnCharacterStateChanged(CharacterState characterState)
        {
            if (m_Hook_OnCharacterStateChanged != null)
            {
                m_Hook_OnCharacterStateChanged.Call(this, characterState);
                return;
            }

            if (m_Fix_OnCharacterStateChanged != null)
            {
                m_Fix_OnCharacterStateChanged.Call(this, characterState);
            }

            // For idle, keep, move and dribble states, focus is released so Update returns to
            // normal placement. This happens unless camera movement is in its default state or a
            // goal was just scored.
            switch (characterState.behaviour)
            {
                case CharacterBehaviour.ID.None:
                case CharacterBehaviour.ID.Keep:
                case CharacterBehaviour.ID.CharacterMove:
                case CharacterBehaviour.ID.Dribble:
                    if (!ArcadeTargetInfo.cameraMovement.IsDefault()
                        && GameManager.Instance.state.behaviour != GameBehaviour.ID.GoalIn)
                    
                        ArcadeTargetInfo.cameraMovement.hasFocus = false;
                    break;
            }
        }

        public void FocusChar()
        {

            if (m_Hook_FocusChar != null)
            {
                m_Hook_FocusChar.Call(this);
                return;
            }

            if (m_Fix_FocusChar != null)
            {
                m_Fix_FocusChar.Call(this);
            }


            // The first call saves the current rotation and restarts the timer. A call during a
            // running focus goes through StopFocusChar, which resets the rotation and timer, but
            // keeps the rotation saved by the first call.
            if (Use)
            {
                if (!focusChar)
                {
                    originalFocus = transform.rotation;
                    elapsed = 0.0f;
                }
                else
                {
                    StopFocusChar();
                }

                focusChar = true;
            }
        }

        public void StopFocusChar()
        {
            if (m_Hook_StopFocusChar != null)
            {
                m_Hook_StopFocusChar.Call(this);
                return;
            }

            if (m_Fix_StopFocusChar != null)
            {
                m_Fix_StopFocusChar.Call(this);
            }

            // Ends focus by resetting the local rotation to identity, not to the saved rotation,
            // and clearing the timer and flag.
            this.transform.localRotation = Quaternion.identity;
            elapsed = 0.0f;
            focusChar = false;
        }
    } // public class ArcadeCamera
} // namespace FB
