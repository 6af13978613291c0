/*
 * Holds one saved replay's summary: ids, player info, result, scores, timestamp, file path, mode
 * and per-hero results. FE_GameReplay stores lists of it as JSON, and FE_GameReplaySlot displays
 * it.
 */
using System.Collections.Generic;

public class FE_GameReplayData
{
	public int replayID;
	public string userName;
	public int userIcon;
	public int repalytype;
	/// <summary>
	/// FE_GameReplaySlot shows the win image for 0 and the lose image for values above 0.
	/// </summary>
	public int win;
	public int mainScore;
	public int unMainScore;
	/// <summary>
	/// Used as DateTime ticks by the slot's date label and as the sort key, newest first.
	/// </summary>
	public long dt;
	public string replayPath;
	public FBLobby2Game.GameMode relayMode;
	public bool IsRank = false;
	public int CharID = 0;
	public string networkKey;
    public List<GameResultHeroSlot.GameResultHeroSlotData> Herolist = new List<GameResultHeroSlot.GameResultHeroSlotData>();

	public FE_GameReplayData()
	{
	}
	/// <summary>
	/// score goes to mainScore and lose to unMainScore; Herolist stays empty.
	/// </summary>
	public FE_GameReplayData(int id, string n, int icon, int type, int win_, int score, int lose, long dt_, string path,int charid
		,string networkKey
		,FBLobby2Game.GameMode mode)
	{
		this.replayID = id;
		this.userName = n;
		this.userIcon = icon;
		this.repalytype = type;
		this.win = win_;
		this.mainScore = score;
		this.unMainScore = lose;
		this.dt = dt_;
		this.replayPath = path;
		this.relayMode = mode;
		this.CharID = charid;
		this.networkKey = networkKey;
	}
}
