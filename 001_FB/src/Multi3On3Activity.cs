/*
 * A 3-on-3 activity popup: it fills its text from a localized string, shows itself with a tween on
 * moveTarget, and routes buttons to the fragment shop tab, the rookie mode screen, or hiding
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class Multi3On3Activity : MonoBehaviour
{
    public Transform moveTarget;
    public Text contentLabel;

    public void ShowMultiThreeInfo()
    {
        UpdateUI();
        gameObject.SetActive(true);
        CommonFunc.AddTweenAnimation(moveTarget, 1500, moveTarget.localPosition.y);
    }

    private void UpdateUI()
    {
        contentLabel.text = CommonFunc.ReadStringHandle(I2.Loc.LocalizationManager.GetTranslation("ActivityDesc11"));
    }

    public void OnExchange()
    {
        Utile.OpenShop(FE_GameShop.ShopTab.Frag, 0);
    }

    public void OnRookieMode()
    {
        UIContextMgr.Push(new FE_GameRookieModeContext());
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
