/*
 * Shows one advanced-training entry in a list. SetData stores the entry and then sets the label,
 * lock, finished and reward-tip objects from the entry's state; the label text comes from a
 * localization key built from the entry ID.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdvanceTrainningSlot : MonoBehaviour
{
    public Text txt_lable;

    public GameObject obj_Lock;

    public GameObject obj_Finished;
    public GameObject obj_RewardTip;

    public AdvanceTrainingData data;

    public void SetData(AdvanceTrainingData _data)
    {
        data = _data;
        UpdateUI();
    }

    private void UpdateUI()
    {
        txt_lable.text = I2.Loc.LocalizationManager.GetTranslation(string.Format("TrainningInfoLable{0}",data.ID));
        // Finished is checked first, so a finished entry shows no lock even when the entry before
        // it is unfinished.
        if (data.IsFinished)
        {
            obj_Lock.SetActive(false);
            obj_Finished.SetActive(true);
        }
        else if (!data.IsOpen)
        {
            obj_Lock.SetActive(true);
            obj_Finished.SetActive(false);
        }
        else
        {
            obj_Lock.SetActive(false);
            obj_Finished.SetActive(false);
        }
        // The tip shows for any open entry whose reward is unclaimed, whether it is finished or
        // not.
        if (data.IsOpen && !data.isGetReward)
        {
            //有奖励物品没领
            obj_RewardTip.SetActive(true);
        }
        else
        {
            obj_RewardTip.SetActive(false);
        }
    }

    public void OnClickGetAdvanceReward()
    {
    }
}
