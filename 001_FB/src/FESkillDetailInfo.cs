/*
 * Shows a skill detail popup. The context carries the SkillData, and Open fills in a localized
 * name, an icon sprite and the operation and description texts from it.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FESkillDetailInfoContext : WUIContext{
	public SkillData sdata;

	public FESkillDetailInfoContext(SkillData data)
	: base("assets/fblobby/res/prefab/popwin/popwiniii/skillDetailInfo.prefab",new string[]{"FBGame_MyCharacter/MyCharacterModel/GamePlayerSkill/WIN"})
	{
        sdata = data;
	}

    /// <summary>
    /// Constructor without data, used by OnClickClose to identify this popup when closing it.
    /// </summary>
    public FESkillDetailInfoContext()
    : base("assets/fblobby/res/prefab/popwin/popwiniii/skillDetailInfo.prefab",new string[]{"FBGame_MyCharacter/MyCharacterModel/GamePlayerSkill/WIN"})
    {
    }
}

public class FESkillDetailInfo : FEWINUIBehaviour {

	public Text txt_opration;
    public Text txt_des;
    public Text txt_name;
    public Image img_icon;

    private SkillData data;

    private FESkillDetailInfoContext fcontext;

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	public override void Open ()
	{
		base.Open ();
		fcontext = context as FESkillDetailInfoContext;
        data = fcontext.sdata;
        UpdateUI();
	}
    private void UpdateUI()
    {
        SetName();
        SetIcon();
        SetDes();
    }
    private void SetName()
    {
        // For example, id 12 looks up "SKILLNAME12"; a null translation falls back to data.name.
        var name = "SKILLNAME" + data.id;
        if (LocalizationManager.GetTranslation(name) != null)
        {
            txt_name.text = LocalizationManager.GetTranslation(name);
        }
        else
        {
            txt_name.text = data.name;
        }
    }

    private void SetIcon()
    {
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", data.icon), img_icon);
    }

    private void SetDes()
    {
        // The skill is looked up again by id in SkillDataManager, and that record supplies the
        // description fallback.
        SkillData skillData = SkillDataManager.instance.GetSkillDataByID(1, data.id);
        var str = LocalizationManager.GetTranslation("SKILLDESC" + skillData.id);
        // The translation holds the operation and the description separated by '*', so "A*B" sets
        // operation A and description B. A missing translation becomes one empty part, so the
        // operation text is replaced by skillData.desc and the description text is left unchanged.
        var slit = (str ?? string.Empty).Split('*');
        if(slit.Length>=1)
        {
            txt_opration.text = slit[0];
        }
        
        if(slit.Length>=2)
        {
            txt_des.text = slit[1];
        }
        else
        {
            txt_opration.text = skillData.desc;
        }


    }

    public void OnClickClose()
    {
        FEPOPWINMgr.ClosePOPWIN(new FESkillDetailInfoContext (), null);
    }  
}
