/*
 * Controls which scene camera is active and routes game events to it. Initialize turns every child
 * camera off, then turns the default, effect and skybox cameras on and indexes the highlight
 * cameras by object name. During replays, StartHighlightCamera picks a row from
 * HighlightCameraTable for the action, switches to that row's first camera, and stores the row's
 * Index in highlightLastCamRowIndex. A coroutine later reads that field to switch to the row's
 * second camera. A separate timed path lets autoCam take over by toggling the enabled flags of the
 * other cameras, then reverts after a duration.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace FB
{
    public class CameraManager : Singleton<CameraManager>
    {
        public Camera defaultCamera;
        public Camera effectCamera;
        public Camera current;
        public Camera skyboxCamera;
        private Character _viewTarget;
        public Character ViewTarget
        {
            get
            {
                // A null view target falls back to Character.user, so callers never need to set
                // one.
                return _viewTarget == null ? Character.user : _viewTarget;
            }
            set { _viewTarget = value; }
        }

        [Tooltip("The name of Parent Transform of cameras are should be the same as FeverSkill in the PlayersTable.")]
        public GameObject highlightCameraRoot;
        private Dictionary<CharacterState.ActionType, Camera[]> highlightCamerasList = new Dictionary<CharacterState.ActionType, Camera[]>(new FastEnumIntEqualityComparer<CharacterState.ActionType>());
        /// <summary>
        /// Keyed by camera GameObject name, so all highlight camera names under the root must be
        /// unique; Dictionary.Add throws on a duplicate, including when Initialize runs twice.
        /// </summary>
        private Dictionary<string, Camera> highlightCamList = new Dictionary<string, Camera>();

        /// <summary>
        /// Maps each highlight type string to the camera row position last chosen for it, so the
        /// next highlight of that type can pick a different one.
        /// </summary>
        public Dictionary<string, int> highlightLastCamIndexList = new Dictionary<string, int>();
        /// <summary>
        /// The Index field of the row last chosen; the delayed second-camera switch reads it when
        /// it fires.
        /// </summary>
        public int highlightLastCamRowIndex;

        public bool Initialize()
        {
            // The true argument includes inactive cameras, so every child camera starts switched
            // off.
            Camera[] cams = GetComponentsInChildren<Camera>(true);
            for (int index = 0; index < cams.Length; ++index)
                cams[index].gameObject.SetActive(false);
            // Assigned directly instead of through SetCurrent, because every camera was already
            // deactivated above.
            current = defaultCamera;
            if (current)
                current.gameObject.SetActive(true);
            if (effectCamera)
                effectCamera.gameObject.SetActive(true);
            if (skyboxCamera)
                skyboxCamera.gameObject.SetActive(true);
            if (highlightCameraRoot != null)
            {
                // Walks only the direct children of the root, registering each child's cameras
                // under their own names.
                IEnumerator highlightRootIE = highlightCameraRoot.transform.GetEnumerator();
                while (highlightRootIE.MoveNext())
                {
                    Transform item = highlightRootIE.Current as Transform;
                    Camera[] itemCams = item.GetComponentsInChildren<Camera>(true);
                    foreach (Camera itemCam in itemCams)
                    {
                        highlightCamList.Add(itemCam.transform.name, itemCam);
                    }
                }
            }
            Singleton<GameManager>.Instance.ui.loading.UpdateInfo("Camera Setting Complete");

            // In observer mode, the observed character becomes the view target if it is found;
            // otherwise the getter keeps falling back to Character.user.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character target = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if (target != null)
                {
                    this.SetViewTarget(target);
                }
            }

            return true;
        }

        public void OnGameStateChanged(GameState state)
        {
            if (current == null)
                return;
            // DontRequireReceiver keeps this call from failing when no component on the current
            // camera handles the message.
            current.SendMessage("OnGameStateChanged", state, SendMessageOptions.DontRequireReceiver);
        }

        public void OnBallStateChanged(BallState state)
        {
        }

        public void OnBallNextStateChanged(BallState state)
        {
        }

        public void OnCharacterStateChanged(CharacterState characterState)
        {
            // Only cameras carrying an ArcadeCamera receive character state changes.
            ArcadeCamera arcadeCamera = current.GetComponent<ArcadeCamera>();
            if (arcadeCamera != null)
                arcadeCamera.OnCharacterStateChanged(characterState);
        }

        public void SetViewTarget(Character target)
        {
            ViewTarget = target;
        }

        public void ResetCameraPosition()
        {
            var arcadeCamera = current.GetComponent<ArcadeCamera>();
            if (arcadeCamera != null)
            {
                arcadeCamera.ResetCameraPosition();
            }
        }

        public void SetDefaultCamera()
        {
            SetCurrent(defaultCamera);
        }

        public void StartHighlightCamera(ReplayManager.HighlightData.Section section)
        {
            #region highlight cam row
            CharacterState.ActionType actionType =
                section.charState.behaviour.GetActionType();
            // Any action type not listed in the switch keeps this default; Jumpshot picks "2point"
            // or "3point" from the section type.
            string type = "3point";
            switch (actionType)
            {
                case CharacterState.ActionType.Dunk:
                    {
                        type = "Dunk";
                        break;
                    }
                case CharacterState.ActionType.Layup:
                    {
                        type = "Layup";
                        break;
                    }
                case CharacterState.ActionType.Jumpshot:
                    {
                        type = section.type == ReplayManager.HighlightSectionType.Jumpshot2 ? "2point" : "3point";
                        break;
                    }
                case CharacterState.ActionType.Block:
                    {
                        type = "Block";
                        break;
                    }
                case CharacterState.ActionType.Rebound:
                    {
                        type = "Rebound";
                        break;
                    }
            }
            List<HighlightCameraTable.Row> camRows = HighlightCameraTable.FindAll_Type(type);
            // With no rows for the type, the method returns before touching any camera, so the
            // effect camera stays on.
            if (camRows.Count == 0)
                return;
            #endregion

            #region effectCamera off
            if (effectCamera)
            {
                effectCamera.gameObject.SetActive(false);
            }
            #endregion

            int camRowIndex = 0;
            #region random cam Index
            //랜덤하게 하지 말고, 가지고 온 인덱스 확인 (Goal과 GoalSec은 같은 Index)
            if (section.cameraIndex >= 0)
            {
                // A preset index is used directly as a position in camRows, so it must be below
                // camRows.Count.
                camRowIndex = section.cameraIndex;
                highlightLastCamRowIndex = camRows[camRowIndex].Index;
            }
            else
            {
                //다음 카메라의 인덱스에 대입하기 위해 이전 하이라이트 카메라 인덱스 가지고 오기
                //바로 카메라 인덱스 설정

                //이전 하이라이트에서 설정된 cameraIndex를 가지고 온다.
                Dictionary<string, int> camLastIndex = highlightLastCamIndexList;

                if (camLastIndex.ContainsKey(type))
                {
                    int lastCamIndex = camLastIndex[type];
                    // With more than two rows, the method redraws until the index differs from the
                    // last one; for example, Count 4 and last 1 ends on 0, 2 or 3.
                    if (camRows.Count > 2)
                    {
                        int next = lastCamIndex;
                        do
                        {
                            next = UnityEngine.Random.Range(0, camRows.Count);
                        } while (next == lastCamIndex);

                        camRowIndex = next;
                    }
                    else
                    {
                        // With one or two rows, the method steps to the next index: Count 2 with
                        // last 1 gives 2, which the wrap below turns into 0. Count 1 always ends
                        // on 0.
                        camRowIndex = lastCamIndex = ++lastCamIndex;
                    }

                    //인덱스가 카메라 숫자보다 큰 경우 인덱스는 0으로 하고
                    camRowIndex = camRowIndex >= camRows.Count ? 0 : camRowIndex;
                    // Saves the choice so the next highlight of the same type avoids it.
                    camLastIndex[type] = camRowIndex;

                    highlightLastCamRowIndex = camRows[camRowIndex].Index;
                }
                else
                {
                    // First highlight of this type: Random.Range with integers excludes the upper
                    // bound, giving 0 to Count-1.
                    camRowIndex = UnityEngine.Random.Range(0, camRows.Count);
                    //혹시 모르니 같은 위치에서 다시 마지막 인덱스가 0
                    camRowIndex = camRowIndex >= camRows.Count ? 0 : camRowIndex;

                    camLastIndex.Add(type, camRowIndex);

                    highlightLastCamRowIndex = camRows[camRowIndex].Index;
                }

                // Writing the index back makes a later run of the same section take the preset
                // branch and show the same cameras.
                section.cameraIndex = camRowIndex;
            }
            #endregion

            string startCamera = camRows[camRowIndex].FirstCamera;

            // An unknown or empty camera name returns null, and the current camera is then left
            // unchanged.
            Camera cam = GetHighlightCameraComponent(startCamera);
            if (cam)
            {
                SetCurrent(cam);
            }

            // Example: a state at 3.0 s in a section starting at 1.0 s, with an offset of 0.5,
            // gives 1.5 s; negative results are clamped to 0 below.
            float delay =
                section.charState.time - section.startTime;
            delay -= Singleton<ReplayManager>.Instance.highlightConfig.startOffset_secondCamTrans;

            //(first camera time() - second camera transition )
            DelayedTransSecondHighlightCamera(Mathf.Max(0.0f, delay));
        }

        public void DelayedTransSecondHighlightCamera(float delay)
        {
            // These coroutines are not stored, so StopChangeCamera does not cancel them.
            StartCoroutine(_DelayedTransSecondHighlightCamera(delay));
        }

        IEnumerator _DelayedTransSecondHighlightCamera(float delay)
        {
            yield return new WaitForSeconds(delay);

            // The row is read when the delay ends, so a newer StartHighlightCamera call in between
            // decides which second camera is used.
            HighlightCameraTable.Row camRows = HighlightCameraTable.Find_Index(highlightLastCamRowIndex);
            if (camRows != null)
            {
                Camera camera = GetHighlightCameraComponent(camRows.SecondCamera);
                if (camera)
                {
                    SetCurrent(camera);
                }
            }

            yield break;
        }

        public Camera GetHighlightCameraComponent(string cameraName)
        {
            if (string.IsNullOrEmpty(cameraName))
                return null;

            return highlightCamList.ContainsKey(cameraName) ? highlightCamList[cameraName] : null;
        }

        /// <summary>
        /// The single switch point for the active camera: it deactivates the previous camera and
        /// activates the new one; passing null leaves none active.
        /// </summary>
        private void SetCurrent(Camera camera)
        {
            if (current)
                current.gameObject.SetActive(false);

            current = camera;
            if (current)
                current.gameObject.SetActive(true);
        }

        static private bool IsGoalIn(BallState state)
        {
            // True only for a SHOOT ball state whose animation is flagged goalIn.
            if (state.behaviour != BallBehaviour.ID.SHOOT)
                return false;
            BallAnimation ani = BallAnimation.Find(state.animation);
            return ani.goalIn;
        }

        public void ShakeCamera()
        {
            // Shaking works only if the current camera has a DeemoShakeControl; this method hands
            // the control the skybox camera and enables the component.
            DeemoShakeControl deemoShakeControl = current.GetComponent<DeemoShakeControl>();
            if (deemoShakeControl != null)
            {
                deemoShakeControl.skyboxCamera = skyboxCamera;
                deemoShakeControl.enabled = true;
            }
        }

        public AutoCam autoCam;
        private Camera autoCamCamera;
        private CameraDuplicate effectCameraDuplicate;

        /// <summary>
        /// Caches the autoCam camera and the effect camera's CameraDuplicate, which ChangeCamera
        /// uses.
        /// </summary>
        private void Awake()
        {
            if (autoCam != null)
            {
                autoCamCamera = autoCam.GetComponent<Camera>();
            }
            if (effectCamera != null)
            {
                effectCameraDuplicate = effectCamera.GetComponent<CameraDuplicate>();
            }
        }

        public Coroutine changeCoroutine;
        public void StartChangeCamera(bool value, string trigger, Transform newTransform, float duration)
        {
            // Only one timed change runs at a time; restarting it cancels the pending revert of
            // the previous one.
            if (changeCoroutine != null)
            {
                StopCoroutine(changeCoroutine);
            }
            changeCoroutine = StartCoroutine(ChangeCameraCoroutine(value, trigger, newTransform, duration));
        }

        IEnumerator ChangeCameraCoroutine(bool value, string trigger, Transform newTransform, float duration)
        {
            ChangeCamera(value, trigger, newTransform);

            // After the duration, the cameras revert to their normal state with value false.
            yield return new WaitForSeconds(duration);

            ChangeCamera(false, string.Empty, (null));
        }

        void ChangeCamera(bool value, string trigger = "", Transform newTransform = null)
        {
            // This ends as enabled = !value in both branches; for example, value true disables the
            // default camera and false re-enables it.
            defaultCamera.enabled = defaultCamera.enabled == value ? !value : defaultCamera.enabled;
            if (ArcadeTargetInfo.cameraMovement.characterCamera != null && ArcadeTargetInfo.cameraMovement.characterCamera.enabled == value)
                ArcadeTargetInfo.cameraMovement.characterCamera.enabled = !value;
            if (effectCamera != null && effectCamera.enabled == value)
                effectCamera.enabled = !value;
            if(effectCameraDuplicate != null && autoCamCamera != null)
            {
                // While autoCam is active, the effect camera duplicates autoCam's camera;
                // otherwise it duplicates the default camera.
                effectCameraDuplicate.cameraToDuplicate = value ? autoCamCamera : defaultCamera;
            }
            autoCam.SetActive(value, trigger, newTransform);
        }

        public void StopChangeCamera()
        {
            // Reverts immediately and drops the pending timed revert.
            ChangeCamera(false, string.Empty, (null));
            if (changeCoroutine != null)
            {
                StopCoroutine(changeCoroutine);
            }
            changeCoroutine = null;
        }
    }
}
