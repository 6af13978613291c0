/*
 * Shows a skill review popup for one hero. The context names the prefab, the parent node and the
 * hero ID. Open plays the intro tweens and loads that hero's study skills, and OnClickClose plays
 * the outro tweens and closes the popup through FEPOPWINMgr with the same context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillReviewUIWinContext : WUIContext
{
    public int heroID;

    /// <summary>
    /// Both constructors use the same prefab and parent path, and the parameterless one leaves
    /// heroID at 0.
    /// </summary>
    public SkillReviewUIWinContext(int _heroID) : base("assets/fblobby/res/prefab/popwin/popwini/SkillReviewUIWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        heroID = _heroID;
    }

    public SkillReviewUIWinContext() : base("assets/fblobby/res/prefab/popwin/popwini/SkillReviewUIWin.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}

public class SkillReviewUIWin : FEWINUIBehaviour
{
    private SkillReviewUIWinContext wcontext;
    private List<StudySkillData> skillList = new List<StudySkillData>(); // 所有技能项
    public Transform grid;
    public UnityEngine.UI.ScrollRect m_scrollRect;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
        base.Open();
        CommonFunc.HOTweenRestartById("SkillViewUIIn");
        CommonFunc.HOTweenRestartById("SkillViewUIColIn");
        // context must be a SkillReviewUIWinContext, because the as-cast gives null for any other
        // type before heroID is read.
        wcontext = context as SkillReviewUIWinContext;
        SkillDataManager.instance.GetHeroAllStudyDataByID(wcontext.heroID, out skillList);
        UpdateSkillReviewSlots();
    }

    public override void Close()
    {
        base.Close();
    }

    public void OnClickClose()
    {
        CommonFunc.HOTweenRestartById("SkillViewUIOut");
        CommonFunc.HOTweenRestartById("SkillViewUIColOut");
        FEPOPWINMgr.ClosePOPWIN(context);
    }

    public void UpdateSkillReviewSlots()
    {
        // 对技能列表进行排序 按等级从低到高开启

        List<StudySkillData> tempSkillList = new List<StudySkillData>();
        // Sorting a copy leaves skillList in the order GetHeroAllStudyDataByID returned it.
        tempSkillList.AddRange(skillList);
        tempSkillList.Sort((StudySkillData data1, StudySkillData data2) => {
            // Orders skills by needPlayerLevel, lowest first; List.Sort is unstable, so skills at
            // equal levels may swap places.
            if (data1.needPlayerLevel.CompareTo(data2.needPlayerLevel) != 0) {
                return data1.needPlayerLevel.CompareTo(data2.needPlayerLevel);
            }
            return 0;
        });
    }

    private IEnumerator YieldGotoTop()
    {
        // Waits for the end of the frame before scrolling; a value of 1 is the top of a vertical
        // ScrollRect.
        yield return Yielders.EndOfFrame;
        m_scrollRect.verticalNormalizedPosition = 1;
    }
}
