/*
 * Lowers rendering resolution on mobile by splitting the scene between two cameras. A child helper
 * camera renders the layers outside m_KeepOriCullingMask into a reduced-size RenderTexture, which
 * is blitted to the screen. The original camera then draws only the kept layers on top at full
 * resolution. Init must run before SetResolutionHeight, which creates the helper camera and
 * texture and adjusts both cameras' clear flags and masks. The CullingMask setter keeps the split
 * in step when layers change.
 */
using FB;
using UnityEngine;
using System;

namespace FB
{
	public class CameraResolution : MonoBehaviour
	{
		/// <summary>
		/// When true, the order is swapped: the main camera clears and draws first, and the
		/// helper's image is blitted afterwards in OnPostRender.
		/// </summary>
		private static bool s_fixMaliGPU = false;

		[Mask]
		public int m_KeepOriCullingMask;

		private bool m_UseHelpCamera;
		private Camera m_OriCamera;
		private CameraClearFlags m_OriClearFlags;
		private int m_OriCullingMask;
		private int m_OriScreenWidth;
		private int m_OriScreenHeight;
		private Camera m_HelpCamera;
		private  RenderTexture m_RenderTarget;
		private int m_CurrentScreenWidth;
		private int m_CurrentScreenHeight;
		private bool m_Inited = false;

		void Awake()
		{
		}
		
		public void Init()
		{
			// Init runs only once, so the original flags, mask and screen size are captured before
			// any later change.
			if (m_Inited) {
				return;
			}
			m_OriCamera = GetComponent<Camera>();
			m_OriClearFlags = m_OriCamera.clearFlags;
			m_OriCullingMask = m_OriCamera.cullingMask;
			m_OriScreenWidth = Screen.width;
			m_OriScreenHeight = Screen.height;
			m_CurrentScreenWidth = m_OriScreenWidth;
			m_CurrentScreenHeight = m_OriScreenHeight;
			m_UseHelpCamera = false;
			m_Inited = true;
		}
		
		void Start()
		{
			Init();
			// Other platforms keep the native resolution.
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
			{
				// do not calling SetResolutionHeight here in case of other platforms
				return;
			}

			// For example, a 1440-pixel-tall screen is set to 1080 and a 900-pixel one to 720. A
			// screen already 720 tall matches the current height and is left unchanged.
			if(Screen.height >= 1080)
			{
				SetResolutionHeight(1080);
			}
			else
			{
				SetResolutionHeight(720);
			}
		}

		public Boolean CameraEnable
		{
			get
			{
				return m_OriCamera.enabled;
			}
			set 
			{
				m_OriCamera.enabled = value;
			}
		}
		
		void EnableMainCamera()
		{
			m_OriCamera.clearFlags = m_OriClearFlags;
			m_OriCamera.cullingMask = m_OriCullingMask;
		}

		void DisableMainCamera()
		{
			// By default the helper image is already on screen when the main camera draws, so the
			// main camera must not clear; the helper takes over the original clear flags.
			if (!s_fixMaliGPU) {
				m_OriCamera.clearFlags = CameraClearFlags.Nothing;
				if (m_UseHelpCamera) {
					m_HelpCamera.clearFlags = m_OriClearFlags;
				}
			} else {
				m_OriCamera.clearFlags = m_OriClearFlags;
				if (m_UseHelpCamera) {
					m_HelpCamera.clearFlags = CameraClearFlags.Nothing;
				}
			}
			m_OriCamera.cullingMask = m_OriCullingMask & m_KeepOriCullingMask;
		}
		
		void CreateHelpCamera()
		{
			if (m_HelpCamera != null) {
				return ;
			}

			GameObject helpCameraGO = new GameObject("HelpCamera");
			helpCameraGO.transform.parent = this.transform;
			helpCameraGO.transform.localPosition = Vector3.zero;
			helpCameraGO.transform.localRotation = Quaternion.identity;
			helpCameraGO.transform.localScale = Vector3.one;
			Camera helpCamera = helpCameraGO.AddComponent<Camera>();
			// Disabled so that it renders only through the manual Render calls in OnPreRender and
			// OnPostRender.
			helpCamera.enabled = false;
			// The complement of the main camera's mask, so each layer is drawn by exactly one
			// camera.
			helpCamera.cullingMask = m_OriCullingMask & ~m_KeepOriCullingMask;
			helpCamera.depthTextureMode = DepthTextureMode.None;
			helpCamera.renderingPath = RenderingPath.Forward;
			helpCamera.depth = m_OriCamera.depth - 1.0f;
			helpCamera.clearFlags = m_OriCamera.clearFlags;
			helpCamera.backgroundColor = m_OriCamera.backgroundColor;
			// A skybox clear needs its own Skybox component, so the material is copied when the
			// original camera has one.
			if (m_OriCamera.clearFlags == CameraClearFlags.Skybox) {
				Skybox quarkSkybox = m_OriCamera.GetComponent<Skybox>();
				if (quarkSkybox != null) {
					Skybox helpSkybox = helpCameraGO.AddComponent<Skybox>();
					helpSkybox.material = quarkSkybox.material;
				}
			}
			helpCamera.farClipPlane = m_OriCamera.farClipPlane;
			helpCamera.nearClipPlane = m_OriCamera.nearClipPlane;
			helpCamera.orthographic = m_OriCamera.orthographic;
			helpCamera.fieldOfView = m_OriCamera.fieldOfView;
			helpCamera.orthographicSize = m_OriCamera.orthographicSize;
			helpCamera.useOcclusionCulling = m_OriCamera.useOcclusionCulling;

			m_HelpCamera = helpCamera;
		}
		
		void CreateRenderTarget()
		{
			// Sized to the reduced resolution, with a 16-bit depth buffer.
			RenderTexture renderTarget = new RenderTexture(m_CurrentScreenWidth, m_CurrentScreenHeight, 16, RenderTextureFormat.Default);
			m_HelpCamera.targetTexture = renderTarget;
			m_RenderTarget = renderTarget;
		}
		
		void ClearRenderTarget()
		{
			if (m_RenderTarget != null) {
				Destroy(m_RenderTarget);
				m_RenderTarget = null;
				m_HelpCamera.targetTexture = null;
			}
		}
		
		void SetResolutionHeight(int height)
		{
			if (!m_Inited) {
				return;
			}
			
			// Negative or too-large heights fall back to the native height, which turns the helper
			// off.
			if ( height < 0 )
			{
				height = m_OriScreenHeight;
			}
			else if ( height > m_OriScreenHeight )
			{
				height = m_OriScreenHeight;
			}
			
			if ( height == m_CurrentScreenHeight )
			{
				return;
			}
			
			ClearRenderTarget();
			// Keeps the original aspect ratio with integer division. For a 2560x1440 screen at
			// height 1080: 1080 * 2560 / 1440 = 1920.
			m_CurrentScreenWidth = height * m_OriScreenWidth / m_OriScreenHeight;
			m_CurrentScreenHeight = height;
			if ( m_CurrentScreenHeight == m_OriScreenHeight )
			{
				// The helper camera object is kept for reuse but is no longer rendered; its
				// texture was released above.
				m_UseHelpCamera = false;
				EnableMainCamera();
			}
			else
			{
				m_UseHelpCamera = true;
				CreateHelpCamera();
				CreateRenderTarget();
				DisableMainCamera();
			}
		}
		
		void OnPreRender()
		{
			if (m_UseHelpCamera && !s_fixMaliGPU) 
			{
				m_HelpCamera.Render();
				// Blitting to a null target writes straight to the screen, before the main camera
				// draws its kept layers over it.
				Graphics.Blit(m_RenderTarget, null);
			}
		}

		void OnPostRender() 
		{
			if (m_UseHelpCamera && s_fixMaliGPU) 
			{
				m_HelpCamera.Render();
				Graphics.Blit(m_RenderTarget, null);
			}
		}

		/// <summary>
		/// Renders whichever camera is active into the given texture and restores its target
		/// afterwards. In helper mode this captures only the non-kept layers.
		/// </summary>
		public void RenderToTexture(RenderTexture texture)
		{
			Camera camera;
			if (m_UseHelpCamera) {
				camera = m_HelpCamera;
			} else {
				camera = m_OriCamera;
			}

			RenderTexture backupTargetTexture = camera.targetTexture;
			camera.targetTexture = texture;
			camera.Render();
			camera.targetTexture = backupTargetTexture;
		}

		public int CullingMask
		{
			get
			{
				return m_OriCullingMask;
			}
			set
			{
				// Recomputes both masks so the kept/non-kept split stays complementary; the main
				// camera is masked only while the helper is in use.
				m_OriCullingMask = value;
				if (m_UseHelpCamera) {
					m_OriCamera.cullingMask = m_OriCullingMask & m_KeepOriCullingMask;
				} else {
					m_OriCamera.cullingMask = m_OriCullingMask;
				}
				if (m_HelpCamera != null) {
					m_HelpCamera.cullingMask = m_OriCullingMask & ~m_KeepOriCullingMask;
				}
			}
		}
	}
}
