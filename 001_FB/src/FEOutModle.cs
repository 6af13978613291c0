/*
 * Lobby player model component: SetData looks up the skin's prefab in
 * PublicDataManager.modleeffects and parents the listed effect under a named bone, and PlayAction
 * restarts the current animator state.
 */
using UnityEngine;

/// <summary>
/// 大厅球员模型：挂上该皮肤的展示特效，播放展示动作
/// </summary>
public class FEOutModle : MonoBehaviour
{
    public Animator ani;
    Transform root;
    SkinData skin;

    public void SetData(Transform _root, SkinData _skin)
    {
        root = _root;
        skin = _skin;
        OutEffectData effect;
        // A null skin or a prefab without an effect row still stores root and skin but attaches
        // nothing.
        if (skin == null || !PublicDataManager.modleeffects.TryGetValue(skin.prefab, out effect)) return;
        Transform bone = CommonFunc.FindChild(effect.bone_name, root);
        GameObject prefab = AssetBundleLoader.LoadPrefab(effect.effect_path);
        if (bone != null && prefab != null)
        {
            GameObject obj = Instantiate(prefab, bone);
            obj.transform.localPosition = Vector3.zero;
            // The effect is moved to the model root's layer.
            CommonFunc.SetLayer(obj, root.gameObject.layer);
        }
    }

    /// <summary>
    /// 站立以外的动画控制器从展示动作开始播放
    /// </summary>
    public void PlayAction()
    {
        // Controllers whose name contains Stand keep playing as they are.
        if (ani == null || ani.runtimeAnimatorController == null || ani.runtimeAnimatorController.name.Contains("Stand")) return;
        // Replays the current layer-0 state from normalized time 0.
        ani.Play(ani.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 0f);
    }
}
