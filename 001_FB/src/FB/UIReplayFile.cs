/*
 * One row of the replay list. It remembers a replay file and can open it, by switching the shared
 * lobby settings into replay mode and loading the Game scene, or delete it from disk and remove
 * itself. Each method first checks a Lua hook pair, where a Hook replaces the C# body and a Fix
 * runs before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

#pragma warning disable 108,114

namespace FB
{
public class UIReplayFile : MonoBehaviour
{
    Text uiText;
    public Button openButton;
    public Button deleteButton;
    FileInfo fileInfo;

	static LuaInterface.LuaFunction m_Hook_Awake = null;

	static LuaInterface.LuaFunction m_Fix_Awake = null;

	static LuaInterface.LuaFunction m_Hook_SetFileInfo = null;

	static LuaInterface.LuaFunction m_Fix_SetFileInfo = null;

	static LuaInterface.LuaFunction m_Hook_OnClick = null;

	static LuaInterface.LuaFunction m_Fix_OnClick = null;

	static LuaInterface.LuaFunction m_Hook_OnDelete = null;

	static LuaInterface.LuaFunction m_Fix_OnDelete = null;

    /// <summary>
    /// uiText is found in Awake, so this property only works once Awake has run. An active instance
    /// gets Awake during Instantiate, which lets the lobby set the label right after creating the
    /// row.
    /// </summary>
    public string text
    {
        get
        {
            return uiText.text;
        }
        set
        {
            uiText.text = value;
        }
    }

    void Awake()
    {
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(new object[] { this });
            return;
        }
        else if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(new object[] { this });
        }
        uiText = GetComponentInChildren<Text>();

        openButton.onClick.AddListener(this.OnClick);
        deleteButton.onClick.AddListener(this.OnDelete);

    }

    public void SetFileInfo(FileInfo _fileInfo)
    {
        if (m_Hook_SetFileInfo != null)
        {
            m_Hook_SetFileInfo.Call(new object[] { this, _fileInfo });
            return;
        }
        else if (m_Fix_SetFileInfo != null)
        {
            m_Fix_SetFileInfo.Call(new object[] { this, _fileInfo });
        }
        fileInfo = _fileInfo;
    }

    public void OnClick()
    {
        if (m_Hook_OnClick != null)
        {
            m_Hook_OnClick.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnClick != null)
        {
            m_Fix_OnClick.Call(new object[] { this });
        }
        FBLobby2Game.Instance.replay = true;
        // The file name passed on is the row label, which the lobby set without the .FB extension.
        FBLobby2Game.Instance.replayFileName = uiText.text;
        UISceneMgr.instance.LoadSceneWithBundlePath("assets/fbgame/scenes/game", "Game", UnityEngine.SceneManagement.LoadSceneMode.Single);

    }

    public void OnDelete()
    {
        if (m_Hook_OnDelete != null)
        {
            m_Hook_OnDelete.Call(new object[] { this });
            return;
        }
        else if (m_Fix_OnDelete != null)
        {
            m_Fix_OnDelete.Call(new object[] { this });
        }
        // The file is deleted before the row is destroyed, and fileInfo must already have been set
        // through SetFileInfo.
        fileInfo.Delete();
        Destroy(this.gameObject);
    }
}
}
