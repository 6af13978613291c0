/*
 * Cycles the main camera's viewpoint through the ordered view types in sequences. Start finds
 * ArcadeCamera and CameraMovement on mainCamera and restores the saved mode from PlayerPrefs,
 * forcing the first entry in training and tutorial. It then groups the presets by type and applies
 * the current one through SwitchCamera. Swith runs one coroutine at a time; it undoes the current
 * view, applies the next entry's preset and view, then stores the new index and saves its type. In
 * every method a set static Lua hook replaces the body, and a set fix runs before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class CameraDirectSwitch : MonoBehaviour
    {
        private static LuaInterface.LuaFunction m_Hook_Start = null;
        /// <summary>
        /// Index into sequences, not an enum value; starts at 0.
        /// </summary>
        private int currentCameraDirectType = new int();

        public enum CameraDirectTypes
        {
            Default = 0,
            Forward = 1,
            Smooth = 2,
            CloseUp = 3,
            HighAngle = 4,
            WideView = 5,
        }


        [Header("Components")]
        public Camera mainCamera;

        private GameObject cameraDirectSwitch;

        [Header("Camera Sequence")]
        public CameraDirectTypes[] sequences;

        public CameraDirectTypes currentSequence
        {
            get
            {
                // Throws if sequences is empty.
                return sequences[currentCameraDirectType];
            }
        }

        public CameraDirectTypes nextSequence
        {
            get
            {
                // Wraps to the first entry, e.g. with three entries and index 2 it returns
                // sequences[0].
                return ((currentCameraDirectType + 1) >= sequences.Length) ? sequences[0] : sequences[currentCameraDirectType + 1];
            }
        }

        private Coroutine switchCoroutine;

        private ArcadeCamera arcadeCamera;
        private CameraMovement cameraMovement;

        /// <summary>
        /// Filled in Start from the enum's values, 0 and 5 with the members above.
        /// </summary>
        private int directTypesMin;
        private int directTypesMax;

        public int cameraDirectTypesMin
        {
            get
            {
                return directTypesMin;
            }
        }

        public int cameraDirectTypesMax
        {
            get
            {
                return directTypesMax;
            }
        }

        [Header("Camera Movement Preset")]
        public CameraMovementPreset[] cameraMovementPresets;

        [System.Serializable]
        public struct CameraMovementPreset
        {
            public CameraDirectTypes cameraDirectTypes;
            public float arcadePivotPositionY;
            public float defaultFOV;
            public float targetFOV;

            public float zoomInDuration;
            public float zoomOutDuration;
            public bool useLateUpdate;
        }

        [Header("High Angle")]
        public float overDegree = 15f;
        public Vector3 overPosition = new Vector3(0f, 6f, -5f);

        [Header("Wide View")]
        public float wideViewDegree = 354.7f;
        public Vector3 wideViewPosition = new Vector3(0f, 1.6f, -5.23f);

        [Header("Switch Duration")]
        public float duration = 0.0001f;

        /// <summary>
        /// Captured from ArcadeCamera in Start and written back at the start of every switch.
        /// </summary>
        float zMin = -3f;

        /// <summary>
        /// Built in Start. SwitchCamera indexes it directly, so a view type with no preset throws
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<CameraDirectTypes, List<CameraMovementPreset>> cameraDirectTypesDictionary = new Dictionary<CameraDirectTypes, List<CameraMovementPreset>>();

        private static LuaInterface.LuaFunction m_Fix_Start;

        private static LuaInterface.LuaFunction m_Hook_SwitchCamera;
        private static LuaInterface.LuaFunction m_Fix_SwitchCamera;
        private static LuaInterface.LuaFunction m_Hook_Swith;
        private static LuaInterface.LuaFunction m_Fix_Swith;
        private static LuaInterface.LuaFunction m_Hook_SwithCoroutine;
        private static LuaInterface.LuaFunction m_Fix_SwithCoroutine;
        private static LuaInterface.LuaFunction m_Hook_DefaultView;
        private static LuaInterface.LuaFunction m_Fix_DefaultView;
        private static LuaInterface.LuaFunction m_Hook_SetView;
        private static LuaInterface.LuaFunction m_Fix_SetView;
        private static LuaInterface.LuaFunction m_Hook_ResetOverView;
        private static LuaInterface.LuaFunction m_Fix_ResetOverView;

        // Methods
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
				if (cameraDirectSwitch == null)
				{
					cameraDirectSwitch = base.gameObject;
				}
				arcadeCamera = mainCamera.GetComponent<ArcadeCamera>();
				cameraMovement = mainCamera.GetComponent<CameraMovement>();
				ArcadeTargetInfo.cameraDefaultMode = true;
				// Read before any switch runs, so later switches restore the camera's starting
				// zMin.
				zMin = arcadeCamera.zMin;
				// The stored value is an enum value, mapped to the first index holding it; e.g.
				// sequences {Default, HighAngle, WideView} with saved 5 gives index 2. With no
				// match the index stays 0.
				int savedMode = PlayerPrefs.GetInt("CurrentCameraMode", 0);
				for (int i = 0; i < sequences.Length; i++)
				{
					if ((int)sequences[i] == savedMode)
					{
						currentCameraDirectType = i;
						break;
					}
				}
				if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.TRAINING || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.TUTORIAL)
				{
					currentCameraDirectType = 0;
				}

				// Cast<int> works because the enum's underlying type is int.
				directTypesMin = Enum.GetValues(typeof(CameraDirectTypes)).Cast<int>().Min();
				directTypesMax = Enum.GetValues(typeof(CameraDirectTypes)).Cast<int>().Max();

				for (int i = 0; i < cameraMovementPresets.Length; i++)
				{
					if (!cameraDirectTypesDictionary.ContainsKey(cameraMovementPresets[i].cameraDirectTypes))
					{
						cameraDirectTypesDictionary.Add(cameraMovementPresets[i].cameraDirectTypes, new List<CameraMovementPreset>());
					}

					// Duplicate types append to the same list rather than replacing it.
					cameraDirectTypesDictionary[cameraMovementPresets[i].cameraDirectTypes].Add(cameraMovementPresets[i]);
				}
				// Recomputed here, overriding the true set above, so a restored non-Default mode
				// clears the flag.
				ArcadeTargetInfo.cameraDefaultMode = currentSequence == CameraDirectTypes.Default;
				SwitchCamera(currentSequence);
			}
        }

        public void SwitchCamera(CameraDirectTypes cameraDirectTypes)
        {
			if (m_Hook_SwitchCamera != null)
			{
                m_Hook_SwitchCamera.Call(this, cameraDirectTypes);
			}
			else 
			{
				if (m_Fix_SwitchCamera != null)
				{
                	m_Fix_SwitchCamera.Call(this, cameraDirectTypes);
				}
				// The preset comes from RandomEx.Select over this type's list.
				CameraMovementPreset cameraMovementPreset = RandomEx.Select<CameraMovementPreset>(cameraDirectTypesDictionary[cameraDirectTypes]);

				if (cameraMovement != null)
				{
					cameraMovement.arcadePivotY = cameraMovementPreset.arcadePivotPositionY;
					cameraMovement.targetFOV = cameraMovementPreset.targetFOV;

					cameraMovement.zoomDurationIn = cameraMovementPreset.zoomInDuration;
					cameraMovement.zoomDurationOut = cameraMovementPreset.zoomOutDuration;

					cameraMovement.defaultFOV = cameraMovementPreset.defaultFOV;
					// Sets the field of view at once instead of leaving it to the zoom.
					cameraMovement.arcadeCamera.fieldOfView = cameraMovementPreset.defaultFOV;
				}
				if (arcadeCamera != null)
				{
					arcadeCamera.Use = cameraMovementPreset.useLateUpdate;
				}
				// Forward and CloseUp have no case, so the switch object's transform is left as it
				// is.
				switch (cameraDirectTypes)
				{
				case CameraDirectTypes.Default:
					DefaultView();
					break;
				case CameraDirectTypes.Smooth:
					DefaultView();
					break;
				case CameraDirectTypes.HighAngle:
					SetView(overPosition, overDegree);
					break;
				case CameraDirectTypes.WideView:
					SetView(wideViewPosition, wideViewDegree);
					break;
				}
			}
        }

        public void Swith()
        {
			if (m_Hook_Swith != null)
			{
                m_Hook_Swith.Call(this);
			}
			else 
			{
				if (m_Fix_Swith != null)
				{
                	m_Fix_Swith.Call(this);
				}
				// A switch already running makes extra calls do nothing; the coroutine clears this
				// field when it finishes.
				if (switchCoroutine != null)
				{
					return;
				}
				switchCoroutine = StartCoroutine(SwithCoroutine());
			}
        }

        private IEnumerator SwithCoroutine()
        {
			if (m_Hook_SwithCoroutine != null)
			{
                m_Hook_SwithCoroutine.Call(this);
                yield break;
			}
			else 
			{
				if (m_Fix_SwithCoroutine != null)
				{
                	m_Fix_SwithCoroutine.Call(this);
				}
				// Same wrap as nextSequence.
				int typeIndex = currentCameraDirectType + 1;

				if (typeIndex >= sequences.Length)
				{
					typeIndex = 0;
				}

				CameraDirectTypes toDirect = (sequences[typeIndex]);
				Coroutine coroutine = null;
				arcadeCamera.zMin = zMin;
				// Tears down the current view: HighAngle and WideView undo SetView, and Smooth
				// stops ArcadeCamera's late update and waits duration.
				switch ((sequences[currentCameraDirectType]))
				{
				case CameraDirectTypes.Default:
					DefaultView();
					break;
				case CameraDirectTypes.Smooth:
					arcadeCamera.Use = false;
					yield return new WaitForSeconds(duration);
					break;
				case CameraDirectTypes.HighAngle:
					ResetOverView();
					break;
				case CameraDirectTypes.WideView:
					ResetOverView();
					break;
				}
				// coroutine is null here, so this only waits one frame.
				yield return coroutine;
				// Until the switch ends, currentSequence reports sequences[0].
				currentCameraDirectType = 0;
				coroutine = null;

				if (cameraMovement != null)
				{
					cameraMovement.StopZoomOut();
				}

				// Applies the new preset and, for Default, Smooth, HighAngle and WideView, its
				// view; the cases below also set cameraDefaultMode.
				SwitchCamera(toDirect);

				switch (toDirect)
				{
				case CameraDirectTypes.Default:
					ArcadeTargetInfo.cameraDefaultMode = true;
					DefaultView();
					break;
				case CameraDirectTypes.Forward:
					ArcadeTargetInfo.cameraDefaultMode = false;
					break;
				case CameraDirectTypes.Smooth:
					ArcadeTargetInfo.cameraDefaultMode = false;
					yield return new WaitForSeconds(duration);
					break;
				case CameraDirectTypes.CloseUp:
					ArcadeTargetInfo.cameraDefaultMode = false;
					break;
				case CameraDirectTypes.HighAngle:
					SetView(overPosition, overDegree);
					ArcadeTargetInfo.cameraDefaultMode = false;
					break;
				case CameraDirectTypes.WideView:
					SetView(wideViewPosition, wideViewDegree);
					ArcadeTargetInfo.cameraDefaultMode = false;
					break;
				}
				yield return coroutine;

				// SwitchCamera leaves the transform alone for Forward, so it is reset here.
				if (toDirect == CameraDirectTypes.Forward)
				{
					cameraDirectSwitch.transform.localPosition = Vector3.zero;
					cameraDirectSwitch.transform.localRotation = Quaternion.identity;
				}
				currentCameraDirectType = typeIndex;
				// Saving the enum value rather than the index lets Start find the mode again even
				// if sequences is reordered.
				PlayerPrefs.SetInt("CurrentCameraMode", (int)sequences[currentCameraDirectType]);
				switchCoroutine = null;
			}
        }

        public void DefaultView()
        {
			if (m_Hook_DefaultView != null)
			{
                m_Hook_DefaultView.Call(this);
			}
			else 
			{
				if (m_Fix_DefaultView != null)
				{
                	m_Fix_DefaultView.Call(this);
				}
				// Fixed offset and downward tilt of the switch object for the Default and Smooth
				// views.
				cameraDirectSwitch.transform.localPosition = new Vector3(0f, -1f, 3f);
				cameraDirectSwitch.transform.localEulerAngles = new Vector3(-6f, 0f, 0f);
			}
        }

        public void SetView(Vector3 localPosition, float localEulerAnglesX)
        {
			if (m_Hook_SetView != null)
			{
                m_Hook_SetView.Call(this, localPosition, localEulerAnglesX);
			}
			else 
			{
				if (m_Fix_SetView != null)
				{
                	m_Fix_SetView.Call(this, localPosition, localEulerAnglesX);
				}
				// Stops ArcadeCamera updates and puts its parent back at initPosition so the fixed
				// view is not pulled away; ResetOverView turns updates back on.
				arcadeCamera.disableUpdate = true;
				arcadeCamera.transform.parent.localPosition = arcadeCamera.initPosition;
				this.transform.localPosition = localPosition;
				this.transform.localEulerAngles = new Vector3(localEulerAnglesX, 0f, 0f);
			}
        }

        public void ResetOverView()
        {
			if (m_Hook_ResetOverView != null)
			{
                m_Hook_ResetOverView.Call(this);
			}
			else 
			{
				if (m_Fix_ResetOverView != null)
				{
                	m_Fix_ResetOverView.Call(this);
				}
				// Zeroes this object's local transform before ArcadeCamera resumes.
				this.transform.localPosition = Vector3.zero;
				this.transform.localEulerAngles = Vector3.zero;
				arcadeCamera.disableUpdate = false;
			}
        }
    }
}
