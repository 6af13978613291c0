/*
 * Keeps this object's camera matching another camera every frame. Awake caches the attached
 * Camera, and Update copies the source camera's position, rotation and field of view onto it while
 * both are set. In each method a set static Lua hook replaces the whole body, and a set fix runs
 * before it.
 */
using UnityEngine;
using LuaInterface;

[RequireComponent(typeof(Camera))]
public class CameraDuplicate : MonoBehaviour
{
    private static LuaInterface.LuaFunction m_Hook_Awake = null;

    // Fields
    public Camera cameraToDuplicate;

    private static LuaInterface.LuaFunction m_Fix_Awake;
    private static LuaInterface.LuaFunction m_Hook_Update;
    private static LuaInterface.LuaFunction m_Fix_Update;

    private Camera camera;

    // Methods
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
			// With the Awake hook set, this line is skipped, so Update copies nothing unless
			// something else assigns camera.
			this.camera = base.GetComponent<Camera>();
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
			// Either camera missing skips the copy for that frame.
			if ((this.cameraToDuplicate != null) && (this.camera != null))
			{
				this.camera.transform.position = this.cameraToDuplicate.transform.position;
				this.camera.transform.rotation = this.cameraToDuplicate.transform.rotation;
				this.camera.fieldOfView = this.cameraToDuplicate.fieldOfView;
			}
		}
    }
}
