/*
 * Makes a mesh pulse by fading its material's _TintColor alpha from mainColor to fully transparent
 * and back, each leg lasting duration seconds. Awake caches the renderer and a transparent copy of
 * mainColor, Update drives the fade only while playing, and Active restarts the cycle and shows or
 * hides the object.
 */
using UnityEngine;

namespace FB{
public class GlowingObject : MonoBehaviour{
    private MeshRenderer meshRenderer;
    public float duration = 1F;
    public Color mainColor = new Color(182F / 255F, 255F / 255F, 73F / 255F, 1F);
    [LuaInterface.NoToLua]
    private Color transparentColor;
    private float elapsedTime;
    private bool isTurn = false;
    bool isPlay;

    static LuaInterface.LuaFunction m_Fix_Awake = null;
    void Awake(){
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(this);
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(this);
        }
        this.meshRenderer = GetComponent<MeshRenderer>();
        // The transparent color is built once here, so later changes to mainColor alter only the
        // opaque end.
        this.transparentColor = new Color(this.mainColor.r, this.mainColor.g, this.mainColor.b, 0F);
    }

    static LuaInterface.LuaFunction m_Hook_Update = null;
    static LuaInterface.LuaFunction m_Fix_Update = null;
    [LuaInterface.NoToLua]
    void Update(){
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(this);
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(this);
        }
        if( !this.isPlay )
            return;

        this.elapsedTime += Time.deltaTime;

        // When a leg finishes, direction flips and time restarts at zero, so the crossing frame
        // starts the new leg; e.g. with duration 1, at 0.25 s into the first leg alpha is 0.75.
        if (this.elapsedTime > this.duration){
            this.isTurn = !this.isTurn;
            this.elapsedTime = 0.0F;
        }

		Color color;

        if (!this.isTurn) {
			color = Color.Lerp(this.mainColor, this.transparentColor, (this.elapsedTime / this.duration));
		} else {
			color = Color.Lerp(this.transparentColor, this.mainColor,  (this.elapsedTime / this.duration));
		}
		
		// Reading material gives this renderer its own material instance, so other objects sharing
		// the material are not tinted.
		meshRenderer.material.SetColor("_TintColor", color);

    }

    static LuaInterface.LuaFunction m_Hook_Active = null;
    static LuaInterface.LuaFunction m_Fix_Active = null;
    [LuaInterface.NoToLua]
    public void Active( bool value )
    {
        if (m_Hook_Active != null)
        {
            m_Hook_Active.Call(this, value);
            return;
        }
        if (m_Fix_Active != null)
        {
            m_Fix_Active.Call(this, value);
        }
        elapsedTime = 0.0f;
        isTurn = false;

        isPlay = value;
        gameObject.SetActive( value );
    }

    private static LuaInterface.LuaFunction m_Hook_Awake = null;
}
}
