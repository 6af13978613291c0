/*
 * Fills a scrolling list cell from a StudySkillData. ConfigureCellData casts the cell's data
 * object and finds the owned record for the current character. Normal skills then fill name,
 * description and icon from SkillData and set the selection marker. Fever skills use the fever
 * skill of the current character and also reset the state flags. Equip and level checks read owned
 * character records from UsersDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FESkillSlot : ScrollableCell {

	public GameObject obj_state_Equiped;
	public GameObject obj_state_GoDown;
	public GameObject obj_state_NotHave;
	public GameObject obj_state_LevelLimited;
	public GameObject obj_state_GoOn;
	public GameObject obj_select;
	public GameObject obj_FeverSkill;
	
	public Image img_skillIcon;
	public Text txt_Name;
	public Text txt_Des;
	public Text txt_Level;
	public Text txt_Load;
	public Material mtl_Material;

	private StudySkillData data;
	private SkillData skillData;
	private FeverSkillData feverSkillData;
	private CharacterData m_cd;


	public override void ConfigureCellData () {
		if(dataObject == null) {
			return;
		}
		//		数据初始化
		data = dataObject as StudySkillData;

//		获取角色的等级

		m_cd = UsersDataManager.instance.playerList.Find(x => x.characterID == FE_GameMyCharacters.charID);

		if(!data.isFeverSkill) {
			skillData = SkillDataManager.instance.GetSkillDataByID(data.id);
			UpdateNormalSkillUI();
		}
		else {
			// The fever skill comes from the character FE_GameMyCharacters.charID, not from
			// data.id.
			CharacterData tempCharData = CharacterDataManager.instance.GetCharacterDataByID(FE_GameMyCharacters.charID);
			feverSkillData = SkillDataManager.instance.GetFeverSkillByCharacter(tempCharData);
			UpdateFeverSkillUI();
		}
	}

	/// <summary>
	/// Refreshes only the text and icon; the state flags are left as they are.
	/// </summary>
	public void SetFever(FeverSkillData _feverSkillData) {
		feverSkillData = _feverSkillData;
		SetFeverUI();
	}
//			UI展示
	private void UpdateFeverSkillUI() {
		SetFeverUI();
		SetFerverState();

	}

	private void SetFeverUI () {
		if(txt_Name != null) {
			// Key example: fever id 12 gives SKILLNAME12.
			txt_Name.text = I2.Loc.LocalizationManager.GetTranslation("SKILLNAME"+feverSkillData.id);
		}

		if(txt_Des != null) {
			txt_Des.text = feverSkillData.des;
		}

		AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", feverSkillData.icon), img_skillIcon);

	}
//			状态展示
	private void SetFerverState () {
		ShowFlag_IsFeverSkill();
		HideFlag_CouldEquip();
		HideFlag_Equiped();
		HideFlag_GoDown();
		HideFlag_Level();
		HideFlag_None();

		obj_FeverSkill.SetActive(true);

		if(IsSelectCurrent()) {
			obj_select.SetActive(true);
		}
		else {
			obj_select.SetActive(false);
		}
	}
	
	private void UpdateNormalSkillUI() {
		SetNormalUI();
		SetNormalState();
	}
	
	private void SetNormalUI () {
		string localizedSkillName = "SKILLNAME"+data.id;
		// Falls back to skillData.name when GetTranslation returns null.
		if (I2.Loc.LocalizationManager.GetTranslation(localizedSkillName) != null)
		{
			txt_Name.text = I2.Loc.LocalizationManager.GetTranslation(localizedSkillName);
		}
		else
		{
			txt_Name.text = skillData.name;
		}
		txt_Des.text = skillData.desc;
		AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", skillData.icon), img_skillIcon);
	}
	
	private void SetNormalState () {
		if(IsSelectCurrent()) {
			obj_select.SetActive(true);
		}
		else {
			obj_select.SetActive(false);
		}
	}

	/// <summary>
	/// Returns false, so both state methods hide obj_select.
	/// </summary>
	private bool IsSelectCurrent () {
		return false;
	}
	
	//		条件判断方法
	//		1、等级限制
	private bool GetIsLevelLimited() {
		return m_cd.level >= data.needPlayerLevel;
	}
	//		2、装备
	private bool GetIsEquiped() {
		CharacterData tempCharD = UsersDataManager.instance.playerList.Find(x => x.characterID == PublicGameData.SkillCharacterID);
		if (tempCharD == null)
		{
			return false;
		}

		for(int i=0; i < tempCharD.equipSkills.Count; i++) {
			if(tempCharD.equipSkills[i] == data.id) {
				return true;
			}
		}
		for(int i=0; i < tempCharD.equipFancySkills.Count; i++) {
			if(tempCharD.equipFancySkills[i] == data.id) {
				return true;
			}
		}
		return false;
	}
	//		3、学习
	private bool GetIsLearned() {
		return false;
	}

	//		设置图标显示
	//		等级限制
	private void ShowFlag_Level() {
		img_skillIcon.material = mtl_Material;
		obj_state_LevelLimited.SetActive(true);
		txt_Level.gameObject.SetActive (true);
		txt_Level.text = "Lv." + data.needPlayerLevel + "学习";
	}
	//		装备图标
	private void ShowFlag_Equiped() {
		obj_state_GoDown.SetActive(true);
	}
	//		未拥有
	private void ShowFlag_None() {
		obj_state_NotHave.SetActive(true);
	}
	//		拆卸
	private void ShowFlag_GoDown() {
	}
	//		可学习
	private void ShowFlag_CouldEquip() {
		obj_state_GoOn.SetActive(true);
	}
	//		绝招
	private void ShowFlag_IsFeverSkill() {
		obj_FeverSkill.SetActive(true);
	}
	
	//		隐藏图标
	private void HideFlag_Level() {
		img_skillIcon.material =  null;
		obj_state_LevelLimited.SetActive(false);
		txt_Level.gameObject.SetActive (false);
	}
	
	private void HideFlag_Equiped() {
		obj_state_Equiped.SetActive(false);
		obj_state_GoDown.SetActive(false);
	}
	
	private void HideFlag_None() {
		obj_state_NotHave.SetActive(false);
	}
	
	private void HideFlag_GoDown() {
		obj_state_GoDown.SetActive(false);
	}
	
	private void HideFlag_CouldEquip() {
		obj_state_GoOn.SetActive(false);
	}
	
	private void HideFlag_IsFeverSkill() {
		obj_FeverSkill.SetActive(false);
	}

	/// <summary>
	/// Counts nonzero ids in both lists, since 0 marks an empty slot. Example: equipSkills [3,0,7]
	/// and fancy [0,5] give 3.
	/// </summary>
	private int GetEquipeCount() {
		int count = 0;
		CharacterData tempCharD = UsersDataManager.instance.playerList.Find(x => x.characterID == PublicGameData.SkillCharacterID);
		for(int i=0;i < tempCharD.equipFancySkills.Count; i++)	{
			if(tempCharD.equipFancySkills[i] != 0) {
				count++;
			}
		}
		for(int i=0;i < tempCharD.equipSkills.Count; i++) {
			if(tempCharD.equipSkills[i] != 0) {
				count++;
			}
		}
		return count;
	}

	
	public void OnClickDown() {
	}
	
	public void OnClickEquipe() {
	}
	
	public void OnClickLearn() {
	}
	
	public void OnClickShowAction() {
		if(data != null) {
		}
	} 
}
