/*
 * The story map panel, id 57, which registers for five story message names and keeps StoryMap
 * components in m_MapList. UpdateAllMap gives each map's Story list from PublicGameData.StoryMap
 * to the component whose m_MapID equals that key. Keys with no matching component are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using CHSocket;

public class FBGameStoryMapContext : UIContext
{
    public Story current_story;
	public FBGameStoryMapContext() : base(57, "assets/fblobby/res/prefab/functionpanel/story/GameStoryMap.prefab", new string[] { "FBGame_Main/BP" }, 0, null)
	{

	}
}

public class FBGameStoryMap : FEUIBehaviour
{
	public static FBGameStoryMap instance;
	
    FBGameStoryMapContext wcontext;
	public List<StoryMap> m_MapList;
    [HideInInspector]
	public StoryMap current_storyMap;
	public Story current_story;
	public Transform  trsf_map;

	    /// <summary>
	    /// A new list is built on every access. Awake and OnDestroy use it to remove and register
	    /// the same names.
	    /// </summary>
	    List<string> MessageList
    {
        get
        {

            return new List<string>()
                {
                    "Story_NoticeSelectCurretChapter",
                    "Story_CancelSelectCurrentChapter",
					"Story_PlayStoryPassEffect",
					"Story_InfoTagHide",
					"Story_InfoTagShow"
                };
        }
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
    }

    void Awake()
    {
        RemoveMessage(this, MessageList);
        // Awake removes the names and then registers them, always in that order.
        RegisterMessage(this, MessageList);
    }

    public override void UIAwake()
    {
        base.UIAwake();
        Material whiteBlackMaterial = UsersDataManager.instance.WhiteBlackMaterial;
        instance = this;
    }

    public override void UIStart()
    {
        base.UIStart();
		
    }

    public override void Open()
    {
        base.Open();
    }

	public override void Reopen()
	{
		base.Reopen();
	}
    
    public override void Recovery()
    {
		base.Recovery();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Stop()
    {
        base.Stop();
		
    }

	public override void OnDestroy()
	{
		Close();
		base.OnDestroy();
		// OnDestroy runs Close and the base teardown, then unregisters the messages and clears the
		// static instance.
		RemoveMessage(this, MessageList);

        instance = null;
	}

	protected override void PlayOpenAni ()
	{
		base.PlayOpenAni ();

		// The enter and exit animations restart tweens by the ids "storymap_in" and
		// "storymap_out".
		CommonFunc.HOTweenRestartById("storymap_in");
	}

	protected override void PlayStopAni ()
	{
		base.PlayStopAni ();
	
		CommonFunc.HOTweenRestartById ("storymap_out");
	}

    private void CreateMap()
    {
    }

    private void InitOpenMap()
    {
    }

    private void UpdateAllMap()
    {
         
        foreach(KeyValuePair<int, List<Story>> item in PublicGameData.StoryMap)
        {
            // Stops at the first matching component, so if two components share an m_MapID only
            // the first gets data.
            for(int i = 0; i < m_MapList.Count; i ++)//Child map 在正在StoryMap中
            {
                if(m_MapList[i].m_MapID == item.Key){

                    m_MapList[i].SetData(item.Value);
                    break;
                }
            }
        }
    }

    private void SetStoryGameState()
    {
    }
}
