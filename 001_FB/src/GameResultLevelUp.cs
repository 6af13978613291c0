/*
 * Level-up popup on the result screen. GameResultLevelUpContext carries the new level and stage
 * plus the prefab and parent paths for the popup manager. Open reads the values from that context,
 * while ShowResultLevelUpInfo sets them directly and activates the object; both paths finish in
 * UpdateUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResultLevelUpContext : WUIContext
{
	public int level;
	public int stage;

	public GameResultLevelUpContext(int _level,int _stage)
		:base("assets/fblobby/res/prefab/popwin/myresult/GameResultLevelUpPanel.prefab",
			"FE_GameResult/POP")
	{
		level = _level;
		stage = _stage;
	}

	/// <summary>
	/// Same paths without values; OnClose uses it to name which popup to close.
	/// </summary>
	public GameResultLevelUpContext()
		:base("assets/fblobby/res/prefab/popwin/myresult/GameResultLevelUpPanel.prefab",
			"FE_GameResult/POP")
	{
	}      
}

public class GameResultLevelUp : FEWINUIBehaviour {

	GameResultLevelUpContext wcontext;

	public Text resultTip;
	public GameObject divisionObj;
	public Image divisionIcon;
	
	public GameObject resultRewardObj;
	public RewardItem rewardReward;

	int level;
	int stage;

	void OnEnable()
    {
	}

    public override void OnDestroy ()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
		base.Open ();

		wcontext = this.context as GameResultLevelUpContext;
		level = wcontext.level;
		stage = wcontext.stage;

		UpdateUI ();

	}

	public void ShowResultLevelUpInfo(int level_,int stage_)
    {
		gameObject.SetActive (true);
		level = level_;
		stage = stage_;
		UpdateUI ();
	}

	/// <summary>
	/// Both panels start hidden. When level and stage are both nonzero, the stage icon and the
	/// level reward sit side by side at x -136 and 136. When only level is nonzero the reward is
	/// centered, and when level is 0 only the tip text shows.
	/// </summary>
	void UpdateUI()
    {
		resultTip.text = string.Format (I2.Loc.LocalizationManager.GetTranslation ("GAMERESULTINFO1"),level);
		divisionObj.SetActive (false);
		resultRewardObj.SetActive (false);

		if (stage != 0 && level != 0) 
        {
			divisionObj.SetActive (true);
			divisionObj.transform.localPosition = new Vector3 (-136f, -16f, 0f);
			AssetBundleLoader.LoadSprite ("assets/fblobby/res/unpackedimags/gamerank/Rankmatch_Step_" + stage + ".png",divisionIcon);
			resultRewardObj.SetActive (true);
			resultRewardObj.transform.localPosition = new Vector3 (136f,-16f,0f);
			rewardReward.SetData (ExpDataManager.instance.GetLevelUpRewardByLevel (level),false);
		}
		else if(level != 0 && stage == 0)
        {
			resultRewardObj.SetActive (true);
			resultRewardObj.transform.localPosition = new Vector3 (0f,-16f,0f);
			rewardReward.SetData (ExpDataManager.instance.GetLevelUpRewardByLevel (level),false);
		}
	}

	public void OnClose()
    {
		FEPOPWINMgr.ClosePOPWIN (new GameResultLevelUpContext (), null);
	}

}
