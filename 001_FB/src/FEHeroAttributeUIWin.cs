/*
 * Opens a popup that shows a hero's attributes, with tabs that switch between base values and
 * full-level values. The context carries a type, telling whether id is a character or a skin, and
 * the id itself. On Open, the window reads the context, loads that character's attribute table and
 * keeps two entries: the level 1 entry and the entry for the highest level in the exp list. The
 * tab handlers point curHeroData at one of them and call UpdateAttributeUI.
 */
using UnityEngine;

public class FEHeroAttributeUIWinContext : WUIContext
{
    public int type;
    public int id;

    /// <summary>
    /// Both constructors load the same prefab under the FBGame_Main/POP parent; this one also
    /// records type and id.
    /// </summary>
    public FEHeroAttributeUIWinContext(int type, int id) : base("assets/fblobby/res/prefab/popwin/popwini/CharacterAttributeUiWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = type ;
        this.id = id ;
    }

    public FEHeroAttributeUIWinContext() : base("assets/fblobby/res/prefab/popwin/popwini/CharacterAttributeUiWin.prefab", new string[] { "FBGame_Main/POP" })
    {

    }
}

public class FEHeroAttributeUIWin : FEWINUIBehaviour
{
    private FEHeroAttributeUIWinContext wcontext;

    //原始的Hero 属性数据 (备份数据)
    private PlayerAttributeData initialHeroData;

    //记录满级的Hero 属性数据 (备份数据)
    private PlayerAttributeData finalHeroData;

    //当前页面的Hero 数据 。 （会在原始数据和满级数据之刮切换展示）
    private PlayerAttributeData curHeroData;

    private CharacterData character_data;

    public TabDatas tabs;

    private int type;
    private int id;
    private int tab_index;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
        base.Open();
        // wcontext must be set before IniteData, which reads wcontext.type.
        wcontext = this.context as FEHeroAttributeUIWinContext;
        type = wcontext.type;
        id = wcontext.id;
        IniteData();
        curHeroData = initialHeroData;
        UpdateAttributeUI();
    }
    public override void Close()
    {
        base.Close();
    }


    //读取对应的两部分数据  Original ，full
    public void IniteData() {
        // Type 2 means id is a character id. Any other type treats id as a skin id and finds the
        // character through the skin's playerID.
        if (wcontext.type == 2)//2为英雄， 1为皮肤
        {
            character_data = CharacterDataManager.instance.GetCharacterDataByID(id);
        }
        else
        {
            SkinData skin_data = CharacterDataManager.instance.GetSkinDataByID(id);
            character_data = CharacterDataManager.characterList.Find(x => x.characterID == skin_data.playerID);
        }

        // The attribute dictionary is keyed by level and must be loaded for this character before
        // the lookups below.
        PlayerAttributeDataMgr.instance.LoadPlayerAttribute(character_data.characterID);
        PlayerAttributeDataMgr.instance.playerAttributeDic.TryGetValue(1,out initialHeroData);
        // The key is the level of the last entry in playerExpList; for example, if that entry has
        // level 30, finalHeroData is dictionary entry 30. TryGetValue leaves the field null when
        // the key is missing.
        PlayerAttributeDataMgr.instance.playerAttributeDic.TryGetValue(ExpDataManager.instance.playerExpList[ExpDataManager.instance.playerExpList.Count-1].level,out finalHeroData);
    }

    public void UpdateAttributeUI() {
            
    }


    public void OnClickClose() {
        FEPOPWINMgr.ClosePOPWIN(context);
    }

    /// <summary>
    /// Original tab: index 0, shows the level 1 data.
    /// </summary>
    public void OnClickTab_Original() {
        tab_index = 0;
        tabs.SetContents(0);
        curHeroData = initialHeroData;
        UpdateAttributeUI();
    }

    /// <summary>
    /// Full tab: index 1, shows the max-level data.
    /// </summary>
    public void OnClickTab_Full() {
        tab_index = 1;
        tabs.SetContents(1);
        curHeroData = finalHeroData;
        UpdateAttributeUI();
    }
}
