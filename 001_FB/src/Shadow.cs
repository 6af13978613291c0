/*
 * Holds a shadow object flat (rotated 90 degrees about X) at its parent's position, at a fixed
 * world height of yPos, in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

[ExecuteInEditMode]
public class Shadow : MonoBehaviour
{
    private static LuaFunction m_Hook_LateUpdate = null;
    private static LuaFunction m_Fix_LateUpdate;
    public float yPos = 0.01f;
    void LateUpdate()
    {
        if (m_Hook_LateUpdate != null)
        {
            m_Hook_LateUpdate.Call(new object[] { this });
            return;
        }
        if (m_Fix_LateUpdate != null)
        {
            m_Fix_LateUpdate.Call(new object[] { this });
        }
        transform.rotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
        // The local position is zeroed before world Y is set, so X and Z follow the parent and
        // only the height is overridden.
        transform.localPosition= Vector3.zero;
        Vector3 position = transform.position;
        position.y = yPos;
        transform.position = position;
    }
}
