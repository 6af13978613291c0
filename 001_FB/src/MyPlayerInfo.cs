/*
 * Runs the character info popup. Open passes the context's character id and its Lua view table to
 * the Lua script. Close plays the out tween and then, when it finishes, a second one. UpdateUI
 * fills and sizes the story text for the shared charID and scrolls it to the top. OnClose hides
 * the hot evaluation slots, shrinks the roster screen's model and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MyPlayerInfo : FEWINUIBehaviour
{
    public static MyPlayerInfo instance;
    public RawImage playerImg;
    public Text backgroundLabel;
    public HotEvaluationSlot[] hotSlots;
    public GameObject noTipObj;
    public Button strategyBtn;
    public ScrollRect scrollRect;

    public LuaTarget luatarget;

    void Awake()
    {
        instance = this;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }

    public override void Open()
    {
        base.Open();

        MyPlayerInfoContext mc = context as MyPlayerInfoContext;
        // mc is used without a null check, so this popup must be opened with a
        // MyPlayerInfoContext.
        luatarget.InvokeLuaMethod("Open",mc.charid,mc.characterView);  
    }

    public override void Close()
    {
        base.Close();
        // The column out tween starts only after the main out tween completes.
        CommonFunc.HOTweenRestartById("MyPlayerInfoOut", null, delegate()
        {
            CommonFunc.HOTweenRestartById("MyPlayerInfoColOut", null, null, null, null);
        }, null, null);
    }

    /// <summary>
    /// 隱藏熱門評論欄位
    /// </summary>
    public void UpdateHotEvaluation()
    {

        for(int i = 0;i<hotSlots.Length;++i)
        {
            if(hotSlots[i].gameObject.activeSelf)
            {
                hotSlots[i].gameObject.SetActive(false);
            }
        }
    }

    void UpdateUI()
    {
        if (strategyBtn != null)
        {
            // Shows the strategy button as unusable: not clickable, no press animation and
            // recoloured text.
            strategyBtn.interactable = false;

            Text btntext = strategyBtn.GetComponentInChildren<Text>();
            ButtonAnimation btna = strategyBtn.GetComponent<ButtonAnimation>();
            if (btna != null)
            {
                btna.enabled = false;
            }
            if (btntext != null)
            {
                CommonFunc.ChangeTextColor(btntext, "eaeaea", "424242", "111111");
            }
        }
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(FE_GameMyCharacters.charID);

        // The story is looked up by the key HeroStory plus the character id, for example
        // HeroStory12 for id 12, then run through the string handlers.
        backgroundLabel.text = CommonFunc.AddTextIntent(CommonFunc.ReadNonBreakingSpaceHandle(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("HeroStory" + cd.characterID))));
        // The height is read after the story text is set, so the label fits the new text.
        float height = backgroundLabel.preferredHeight;
        backgroundLabel.GetComponent<RectTransform>().sizeDelta = new Vector2(backgroundLabel.GetComponent<RectTransform>().sizeDelta.x, height);

        // 1 is the top, so each story starts from its first line.
        scrollRect.verticalNormalizedPosition = 1;
    }

    public void OnShowStrategy()
    {
    }

    public void OnShowEvaluate()
    {
        FE_GameMyCharacters.instance.ShowPlayerInfoByType(FE_GameMyCharacters.EnumInfoType.PlayerEvaluation);
    }

    public void OnClose()
    {
        // Hides the slots the same way UpdateHotEvaluation does.
        for(int i = 0;i<hotSlots.Length;++i)
        {
            if(hotSlots[i].gameObject.activeSelf)
            {
                hotSlots[i].gameObject.SetActive(false);
            }
        }
        // The roster screen's instance is used without a null check, so it must exist while this
        // popup closes.
        if (FE_GameMyCharacters.instance.characterView != null)
        {
            FE_GameMyCharacters.instance.characterView.OnShowModelSmall();
            FE_GameMyCharacters.instance.characterView.isShowBtn = false;
        }
        FEPOPWINMgr.ClosePOPWIN(context, null);

        SceneData.LayoutOperation = 2001005.ToString();
    }
}
