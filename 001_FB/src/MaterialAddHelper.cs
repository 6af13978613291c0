using UnityEngine;
using UnityEngine.UI;

public class MaterialAddHelper : MonoBehaviour
{
    /// <summary>
    /// Reassigns the graphic's material shader to the one Shader.Find returns for the same name.
    /// </summary>
    void Awake()
    {
        MaskableGraphic mgp = gameObject.GetComponent<MaskableGraphic>();
        mgp.material.shader = Shader.Find(mgp.material.shader.name);
    }
}
