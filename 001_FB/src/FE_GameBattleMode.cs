/*
 * Publishes itself as the static instance on wake, shows a localized floating toast once if the
 * match manager flagged a kick, and refreshes topMain each time it is enabled.
 */
using UnityEngine;
public class FE_GameBattleMode : MonoBehaviour
{
    public static FE_GameBattleMode instance;
    public TopMain topMain;

    void Awake()
    {
        instance = this;
        if (MatchManager.instance.beKickPop) {//如果被踢出去，显示toast界面
            // The flag is cleared before the toast is shown, so each kick produces only one toast.
            MatchManager.instance.beKickPop = false;
            if (FEGameMainUIStart.Instance != null) {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("be_kicked_out_room"), 0.5f, 1);
            }
        }

    }

    void OnEnable()
    {
        topMain.UpdateUI();
    }
}
