/*
 * Shows the match result panel and switches between its sub-views. ShowNormalResultType first
 * calls OnHideAll, which closes the base view, hides the hero view and closes the hero attribute
 * detail pop window, and then shows the chosen view; AddDetailInfo shows nothing after hiding.
 * ShowNormalGameResult activates the panel and opens the base view, and OnShowHeroInfo switches to
 * the hero view; both pass an empty parameter array.
 */
using UnityEngine;

public class NormalGameResult : MonoBehaviour {

    public enum EnumResultInfo
    {
        BaseInfo,     	    //基本信息
        HeroInfo,           //英雄信息
        AddDetailInfo       //加成详情信息
    }
    public GameResultBaseInfo ResultBaseInfo;
    public GameResultHeroInfo ResultHeroInfo;

    public void ShowNormalGameResult(params object[] _params)
    {
        gameObject.SetActive(true);
        ShowNormalResultType(EnumResultInfo.BaseInfo, new object[] { });
    }

    public void ShowNormalResultType(EnumResultInfo resultType, params object[] _params)
    {
        OnHideAll();
        switch (resultType)
        {
            case EnumResultInfo.BaseInfo:
                ResultBaseInfo.ShowBaseInfo(_params);
                break;
            case EnumResultInfo.HeroInfo:
                ResultHeroInfo.ShowHeroInfo(_params);
                break;
            case EnumResultInfo.AddDetailInfo:
                break;
            default:
                break;
        }

    }

    void OnHideAll()
    {
        ResultBaseInfo.OnClose();
        ResultHeroInfo.OnHide();
        FEPOPWINMgr.ClosePOPWIN(new GameResultHeroAttributeAddDetailContext(), null);
    }

    public void OnShowHeroInfo()
    {
        ShowNormalResultType(EnumResultInfo.HeroInfo, new object[] { });
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
