/*
 * Holds one advanced-training entry: a progress count per item in curNum, its rewards, and a
 * claimed flag. The entry counts as finished once no count is zero. It counts as open if it is ID
 * 1, or if the entry with the previous ID in UsersDataManager.advancelist is finished, so entries
 * unlock in a chain by ID.
 */
using System.Collections.Generic;
using System.Linq;

public class AdvanceTrainingData
{
    public int ID;

    public List<int> curNum = new List<int>();

    public int toralNum;

    public List<RewardData> rewardList = new List<RewardData>();

    public bool isGetReward = false;

    public bool IsGetReward
    {
        get
        {
            return isGetReward;
        }
    }
    public bool IsFinished
    {
        get
        {
            // An empty curNum has no zero, so it counts as finished.
            return !curNum.Contains(0);
        }
    }

    public bool IsOpen
    {
        get
        {
            if (ID == 1)
            {
                return true;
            }
            AdvanceTrainingData _dta = UsersDataManager.advancelist.Find(x => x.ID == ID - 1);
            if (_dta != null)
            {
                return _dta.IsFinished;
            }
            // There is no entry with the previous ID, so this one stays locked.
            return false;
        }
    }

    /// <summary>
    /// 转换进阶训练数据
    /// </summary>
    public List<bool> ToAdvanceTrain
    {  
        get {
            // Maps each count to whether it is nonzero, e.g. {3,0,1} gives {true,false,true}.
            List<bool> _list = new List<bool>();
            for (int i = 0; i < curNum.Count; i++)
            {
                if (curNum[i] == 0)
                {
                    _list.Add(false);
                }
                else {
                    _list.Add(true);
                }
            }
            return _list;
        
        }
        
    }
}
