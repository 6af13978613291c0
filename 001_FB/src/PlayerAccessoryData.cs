/// <summary>
/// 球员饰品：挂在哪根骨骼、模型路径与偏移
/// </summary>
public class PlayerAccessoryData
{
    public int id;
    public int Character_id;
    public string bone_name;
    public string obj_path;
    public float offset_x;
    public float offset_y;
    public float offset_z;
    public float rotation_x;
    public float rotation_y;
    public float rotation_z;
    /// <summary>
    /// Scale defaults to 1, so an unset scale keeps the model's size, while offsets and rotations
    /// default to 0.
    /// </summary>
    public float scale = 1f;
}
