/*
 * Each frame, after animation, pins this object to height yPos with zero rotation, keeping its x
 * and z.
 */
using UnityEngine;

/// <summary>
/// 大厅球员脚下的影子：保持在 yPos 高度，不随骨骼上下移动
/// </summary>
public class FootShadow : MonoBehaviour
{
    public float yPos;

    void LateUpdate()
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(pos.x, yPos, pos.z);
        transform.rotation = Quaternion.identity;
    }
}
