/*
 * Edits the equipped skills of one test character. Init replaces FB_GameTool.EquipSkillList, which
 * the skill cells also read, refills it from the saved ID string if there is one, then shows the
 * first tab and the equipped list. The four tabs set what the upper list shows: normal plus fancy
 * skills, normal only, fancy only, or the character's learnable skills ordered by required level.
 * A name search narrows that list to one match. Save writes the equipped IDs joined by '&', and
 * clear empties the shared set.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using System;
using System.Text;
using UnityEngine.UI;


public class GameToolSkillList : MonoBehaviour
{
    public ScrollableAreaController skillScroll;

    public ScrollableAreaController equipedSkillScorll;

    public TabData[] tab_skill;

    /// <summary>
    /// Starts at -1 so that the first OnClickTab1 is not stopped by its same-tab check.
    /// </summary>
    private int i_tab_index = -1;

    private CharacterData data;
    private List<SkillData> allSkillList; //全部技能
    private List<SkillData> equipSkillList;//装备技能

    public InputField searchInput;

    public void Init(CharacterData data)
    {
        this.data = data;
        gameObject.SetActive(true);
        // A new dictionary each time, so skills equipped for a previous character are dropped
        // before this one loads.
        FB_GameTool.instance.EquipSkillList = new Dictionary<int, SkillData>();
        if (GameToolPlayerPrefs.TestPlayerSkillHasSave(data.characterID))
        {
            LoadSkillData();
        }
        OnClickTab1();
        // SetSkillEquip also redraws the upper list for the current tab. This covers a later Init
        // where tab 0 is still selected and OnClickTab1 returns early.
        SetSkillEquip();

        searchInput.text = string.Empty;
    }

    public List<SkillData> GetAllSkillData()
    {
        List<SkillData> alllist = new List<SkillData>();
        // Normal skills come first, then fancy ones; e.g. 10 normal and 4 fancy give indexes 0 to
        // 9 from skillList and 10 to 13 from fancySkillList.
        int index = SkillDataManager.instance.skillList.Count;
        int Length = SkillDataManager.instance.fancySkillList.Count + index;
        for (int i = 0; i < Length; i++)
        {
            SkillData data = null;
            if (i < index)
            {
                data = SkillDataManager.instance.skillList[i];
            }
            else
            {
                data = SkillDataManager.instance.fancySkillList[i - index];
            }
            alllist.Add(data);
        }
        return alllist;
    }
    

    public void SetSkillEquip()
    {
        equipSkillList = new List<SkillData>();
        foreach (SkillData skillData in FB_GameTool.instance.EquipSkillList.Values)
        {
            equipSkillList.Add(skillData);
        }
        SetSkillAll(i_tab_index);
        equipedSkillScorll.InitializeWithData(equipSkillList);
    }

    private void SetSkillAll(int type = 0)
    {
        allSkillList = new List<SkillData>();
        // Types 1 and 2 show the manager's lists themselves. Any value other than 0, 1 or 2 lists
        // the character's learnable skills.
        if (type == 0)
        {
            allSkillList = GetAllSkillData();
        }
        else if (type == 1)
        {
            allSkillList = SkillDataManager.instance.skillList;
        }
        else if (type == 2)
        {
            allSkillList = SkillDataManager.instance.fancySkillList;
        }
        else
        {
            List<StudySkillData> list = GetSkillList();
            for (int i = 0; i < list.Count; i++)
            {
                SkillData data = SkillDataManager.instance.GetSkillDataByID(list[i].id);
                allSkillList.Add(data);
            }
        }
        skillScroll.InitializeWithData(allSkillList);
    }

    /// <summary>
    /// 当前选中角色技能
    /// </summary>
    private List<StudySkillData> GetSkillList()
    {
        List<StudySkillData> studySkillList = new List<StudySkillData>();
        for (int i = 0; i < SkillDataManager.instance.playerSkillList.Count; i++)
        {
            PlayerSkillData p = SkillDataManager.instance.playerSkillList[i];
            // Only the first playerSkillList entry for this character is used; the break below
            // stops the search.
            if (p.playerID == data.characterID)
            {
                var count = p.studySkillList.Count;
                for (int j = 0; j < count; j++)
                {
                    studySkillList.Add(p.studySkillList[j]);
                }

                // Each fancy skill is inserted before the first entry with a higher
                // needPlayerLevel, or appended if there is none.
                for (var j = 0; j < p.fancyStudySkillList.Count; j++)
                {
                    bool finded = false;
                    var insertcount = studySkillList.Count;
                    for (var k = 0; k < insertcount; k++)
                    {
                        if (p.fancyStudySkillList[j].needPlayerLevel < studySkillList[k].needPlayerLevel)
                        {
                            studySkillList.Insert(k, p.fancyStudySkillList[j]);
                            finded = true;
                            break;
                        }
                    }
                    if (!finded)
                    {
                        studySkillList.Add(p.fancyStudySkillList[j]);
                    }
                }
                break;
            }
        }

        // List.Sort is not stable, so skills with equal needPlayerLevel can end up in any order.
        studySkillList.Sort(delegate(StudySkillData x, StudySkillData y)
        {
            return x.needPlayerLevel.CompareTo(y.needPlayerLevel);
        });
        return studySkillList;
    }

    private void SetTab(int index)
    {
        for (int i = 0; i < tab_skill.Length; i++)
        {
            // The selected tab shows its check mark and contents, hides its background, and is
            // moved to last sibling so it draws on top.
            bool isshow = index == i ? true : false;
            if (tab_skill[i].CheckMark != null)
            {
                tab_skill[i].CheckMark.SetActive(isshow);
            }
            if (tab_skill[i].BackGround != null)
            {
                tab_skill[i].BackGround.SetActive(!isshow);
            }

            if (isshow) tab_skill[i].tab.transform.SetAsLastSibling();

            for (int j = 0; j < tab_skill[i].Contents.Length; j++)
            {
                if (tab_skill[i].Contents[j] != null)
                    tab_skill[i].Contents[j].SetActive(isshow);
            }
        }
    }

    public void OnClickTab1()
    {
        // Clicking the tab that is already selected does nothing.
        if (i_tab_index == 0)
            return;
        i_tab_index = 0;
        SetTab(i_tab_index);

        SetSkillAll(0);
    }

    public void OnClickTab2()
    {
        if (i_tab_index == 1)
            return;
        i_tab_index = 1;
        SetTab(i_tab_index);
        SetSkillAll(1);
    }

    public void OnClickTab3()
    {
        if (i_tab_index == 2)
            return;
        i_tab_index = 2;
        SetTab(i_tab_index);

        SetSkillAll(2);
    }

    public void OnClickTab4()
    {
        if (i_tab_index == 3)
            return;
        i_tab_index = 3;
        SetTab(i_tab_index);

        SetSkillAll(3);
    }


    public void OnClickSearchBtn()
    {
        string skillName = searchInput.text;
        if (string.IsNullOrEmpty(skillName))
        {
            return;
        }
        else
        {
            List<SkillData> alllist = GetAllSkillData();
            // Matches the raw name field exactly, not the localized display name. With no match,
            // the shown list stays as it was.
            SkillData data = alllist.Find((x) => { return x.name == skillName; });
            if (data == null)
            {
                return;
            }
            allSkillList = new List<SkillData>() { data };
            skillScroll.InitializeWithData(allSkillList);
        }
    }

    private void LoadSkillData()
    {
        string json = GameToolPlayerPrefs.GetTestPlayerSkillData(data.characterID);
        Debug.Log("******************** "+json);
        if (!string.IsNullOrEmpty(json))
        {
            List<SkillData> alllist = GetAllSkillData(); 
            // Empty parts, such as those left by a trailing '&', are skipped, and IDs not found
            // among all skills are ignored. int.Parse throws on a part that is not a number, and a
            // repeated ID makes Dictionary.Add throw.
            string[] string_skillId = json.Split('&');
            int Length = string_skillId.Length;
            for (int i = 0; i < Length; i++)
            {
                string id = string_skillId[i];
                
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                int skillID = int.Parse((string_skillId[i]));
                SkillData data = alllist.Find((x) => { return x.id == skillID; });
                if (data == null)
                {
                    continue;
                }
                FB_GameTool.instance.EquipSkillList.Add(skillID, data);
            }
        }
    }

    private void SaveSkillData()
    {
        StringBuilder sBuilder = new StringBuilder();
        // Writes IDs in equipSkillList order, e.g. "101&205&7", with no trailing '&'. An empty
        // list saves an empty string, which TestPlayerSkillHasSave treats as no save.
        int Length = equipSkillList.Count;
        for (int i = 0; i < Length; i++)
        {
            SkillData skill = equipSkillList[i];
            if (i == Length - 1)
            {
                sBuilder.Append(skill.id.ToString());
            }
            else
            {
                sBuilder.Append(skill.id + "&");
            }
        }
        GameToolPlayerPrefs.SetTestPlayerSkillData(data.characterID,sBuilder.ToString().Trim());
    }

    public void OnClickSaveBtn()
    {
        SaveSkillData();
    }

    public void OnClickClearBtn()
    {
        int count = FB_GameTool.instance.EquipSkillList.Count;
        // With nothing equipped this does nothing; otherwise it redraws both lists so that the
        // equipped marks clear.
        if (count > 0)
        {
            FB_GameTool.instance.EquipSkillList.Clear();
            SetSkillEquip();
        }
    }
    public void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
