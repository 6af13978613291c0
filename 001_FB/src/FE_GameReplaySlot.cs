/*
 * A scroll-list cell for one saved replay. It shows the character icon, position, win or loss,
 * date, mode and both scores. It gets its data either from the scroll controller through
 * ConfigureCellData or from SetData. Its replay, delete and detail buttons act on that data,
 * calling through FE_GameReplay.instance for delete and detail.
 */
using UnityEngine;
using LuaInterface;
using I2.Loc;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LuaFramework;

public class FE_GameReplaySlot : ScrollableCell
{
	public Image UserIcon;
	public Image UserPosition;
	public Image BattleWinImage;
	public Image BattleLoseImage;
	public Text BattleTimeLabel;
	public Text BattleModeLabel;
	public Text MyBattleScore;
	public Text OtherBattleScore;

	private FE_GameReplayData _data;

	public override void ConfigureCellData()
	{
		if (dataObject == null)
			return;
		_data = (FE_GameReplayData)dataObject;
		UpdateUI();
	}

	public void SetData(FE_GameReplayData data_)
	{
		_data = data_;
		UpdateUI();
	}
	
	private void UpdateUI()
	{
        // CharID is mapped through GetIDByLastID to a skin; that skin's playerID then selects the
        // character whose position picks the position icon.
        SkinData _skinData = CharacterDataManager.skinList.Find(delegate(SkinData x){
            return x.id == CharacterDataManager.instance.GetIDByLastID(_data.CharID);
        });
        var data = CharacterDataManager.characterList.Find(delegate(CharacterData character) { return character.characterID == _skinData.playerID; });
        UserIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png",
                _skinData.id));
        UserPosition.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png",
                data.position.ToUpper()));
        // A win value of 0 shows the win image, and any value above 0 shows the lose image.
        BattleWinImage.gameObject.SetActive(_data.win == 0);
        BattleLoseImage.gameObject.SetActive(_data.win > 0);
        
        BattleTimeLabel.text = new System.DateTime(_data.dt).ToString("yyyy-MM-dd");
        // Ranked replays always use the GameReplayMode16 text; others use the key ending in the
        // mode's integer value.
        BattleModeLabel.text = !_data.IsRank ?
                   LocalizationManager.GetTranslation("GameReplayMode"+(int)_data.relayMode)
        : LocalizationManager.GetTranslation("GameReplayMode16");
        MyBattleScore.text = _data.mainScore.ToString();
        OtherBattleScore.text = _data.unMainScore.ToString();
	}

	public void OnReplay()
	{
		if(string.IsNullOrEmpty(_data.replayPath))
		{
			return;
		}
		FBLobby2Game.Instance.replay = true;
		// Takes the text after the last '/', or after the last '\' if there is none (-1 then
		// becomes start 0), and drops the final three characters. Example: "x/name.ab" has its
		// slash at 1, so start is 2 and length is 9 - 2 - 3 = 4, giving "name".
		int strIndex = _data.replayPath.LastIndexOf('/');
		if(strIndex == -1)
		{
			strIndex = _data.replayPath.LastIndexOf('\\');
		}
		strIndex++;
		string replayFile = _data.replayPath.Substring(strIndex, _data.replayPath.Length - strIndex - 3);
		FBLobby2Game.Instance.replayFileName = replayFile;
		FBLobby2Game.Instance.Save();
        FBLobby2Game.Instance.gameMode = _data.relayMode;

		// 清理资源
		GC.Collect();
		Resources.UnloadUnusedAssets();

        AppFacade.Instance.GetManager<PoolManager>("PoolManager").Clear();
        UsersDataManager.instance.ClearFriendRecentlyMsg();
		LoadingUI.Instance.DestroySelf();
		FEPOPWINMgr.Clear();
		CharacterView.ClearAll();
		MatchManager.SetIsActived(false);
		AudioManager.Instance.OnDestroyMgr();
        UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/GameTempGoTitle"
                , "GameTempGoTitle", LoadSceneMode.Single);
	}

	/// <summary>
	/// The confirmation receives this object and the name of the private OnDeleteReplay method
	/// below.
	/// </summary>
	public void OnDelete()
	{
		FEPOPWindowUI.instance.ShowOkCancel(LocalizationManager.GetTranslation("ReplayTip2"), gameObject, "OnDeleteReplay");
	}

	private void OnDeleteReplay()
	{
		FE_GameReplay.instance.OnDeleteReplay(_data.replayID);
	}
	
	public void OnClickDetailBtn()
	{
		FE_GameReplay.instance.OnEnterGameDetail(_data);
	}
}
