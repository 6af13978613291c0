/*
 * Builds the server-select panel: a row of tabs (recommended, login history, and one tab per block
 * of ten servers) and a list of server rows for the selected tab. OnEnable picks the starting tab
 * from the login history, then UpdateServerArea rebuilds the area tabs and replays the current
 * mode. Each Show method and the area coroutine pass a server list to rows that are destroyed and
 * recreated on every refresh. UpdateServer paints each row's status, name, badge, frame and level.
 * Clicking a row records the server id and closes the panel, unless the server is in maintenance
 * and not whitelisted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;

public class FE_UIServerSelect : MonoBehaviour
{
    public GameObject itemOriginal;
    public Transform itemRoot;
    public GameObject serverArea;
    public Transform serverRoot;
    /// <summary>
    /// Servers per area tab; area i covers list positions i*10 through i*10+9.
    /// </summary>
    const int SERVERAREANUM = 10;

    /// <summary>
    /// Current mode; for ServerArea, areaIndex and areaGo hold the chosen tab so UpdateServerArea
    /// can replay it after a rebuild.
    /// </summary>
    private ServerType serverType;
    private int areaIndex;
    private GameObject areaGo;

    /// <summary>
    /// All selectable tabs, refilled in UpdateServerArea with the two fixed tabs first; SetContents
    /// walks it to set check marks.
    /// </summary>
    private List<TabData> tabList = new List<TabData>();
    public TabData pushServerTab;
    public TabData loginServerTab;

    void OnEnable()
    {
        // Hides the title screen's server display if a title screen instance exists.
        if (FBGame_Title.instance != null)
            FBGame_Title.instance.HideServer();

        List<int> list = FE.LocalUserData.LoginServerList;
        // Opens on the login-history tab when it has entries, otherwise on the recommended tab.
        if (FE.LocalUserData.LoginServerList.Count > 0)
        {
            serverType = ServerType.Login;
        }
        else
        {
            serverType = ServerType.Recemmend;
        }

        UpdateServerArea();
    }

    public void UpdateServerArea()
    {
        tabList.Clear();
        tabList.Add(pushServerTab);
        tabList.Add(loginServerTab);

        // refresh server area
        int count = PublicGameData.gameServerDataList.Count;
        // Area count rounds up, e.g. 25 servers gives ceil(2.5) = 3 tabs; zero servers gives no
        // area tabs.
        int areanum = Mathf.CeilToInt(count / (float)SERVERAREANUM);

        for (int i = 0; i < areanum; i++)
        {
            // The area pool only grows here; existing children are reused, and any beyond areanum
            // are hidden in the next loop.
            if (serverRoot.childCount <= i)
            {
                GameObject go = GameObject.Instantiate(serverArea);
                go.transform.SetParent(serverRoot);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < serverRoot.childCount; i++)
        {
            Transform child = serverRoot.GetChild(i);

            if (i < areanum)
            {
                // Per-iteration copy so each click listener captures its own area index.
                int index = i;
                child.gameObject.SetActive(true);
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnServerBtnClick(child.gameObject, index);
                });

                ServerAreaSlot btn = child.GetComponent<ServerAreaSlot>();
                // The label uses the full block size, so with 25 servers the third tab reads 21 to
                // 30.
                btn.Init(string.Format(LocalizationManager.GetTranslation("TitleZone"),
                    i * SERVERAREANUM + 1, (i + 1) * SERVERAREANUM));
                tabList.Add(btn.AddTabData());
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        switch (serverType)
        {
            case ServerType.Recemmend:
                ShowRecemmend();
                break;
            case ServerType.Login:
                ShowLogin();
                break;
            case ServerType.ServerArea:
                // Replays the previously chosen area; area children are only hidden, not
                // destroyed, in this class, so areaGo is still one of them.
                OnServerBtnClick(areaGo, areaIndex);
                break;
        }
    }

    public void UpdateUI(List<GameServerData> list)
    {
        // Creates exactly list.Count fresh rows; gsd is a per-iteration local, so each listener
        // captures its own server id.
        CreateAndUpdateServer(itemRoot, list.Count);

        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform child = itemRoot.GetChild(i);

            if (i < list.Count)
            {
                child.gameObject.SetActive(true);
                GameServerData gsd = list[i];
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnClick(gsd.id);
                    });
                UpdateServer(child, gsd);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    private void CreateAndUpdateServer(Transform parent, int count)
    {
        // DestroyImmediate rather than Destroy, so childCount drops to zero at once and the
        // creation loop below starts from an empty parent.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(parent.GetChild(i).gameObject);
        }

        for (int i = 0; i < count; i++)
        {
            if (parent.childCount <= i)
            {
                GameObject go = GameObject.Instantiate(itemOriginal);
                go.transform.SetParent(parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.gameObject.SetActive(true);
            }
        }
    }

    public void ShowRecemmend()
    {
        SetContents(pushServerTab.tab);

        serverType = ServerType.Recemmend;
        // Keeps only servers flagged as recommended, in list order.
        List<GameServerData> gsdList = PublicGameData.gameServerDataList.FindAll(x =>
            {
                bool b = true;
                return x.recemmend == b;
            });

        UpdateUI(gsdList);
    }

    public void ShowLogin()
    {
        SetContents(loginServerTab.tab);

        serverType = ServerType.Login;
        List<int> list = FE.LocalUserData.LoginServerList;

        // Rows follow login-history order; an id with no known server leaves its row hidden.
        CreateAndUpdateServer(itemRoot, list.Count);

        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform child = itemRoot.GetChild(i);
            if (i < list.Count)
            {
                child.gameObject.SetActive(true);
                int loginId = list[i];
                GameServerData data = PublicGameData.GetGameServerByServerID(list[i]);
                if (data != null)
                {
                    child.GetComponent<Button>().onClick.RemoveAllListeners();
                    child.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnClick(loginId);
                        });
                    UpdateServer(child, data);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateServer(Transform child, GameServerData gsd)
    {
        // 更新服务器的状态
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/login/ball_{0}_00.png", (int)gsd.serverStatus),
            child.Find("StatusImg").GetComponent<Image>());
        // The icon uses variant 02 for servers in maintenance and 01 for every other status.
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/login/ui_global_severSelect_icon_0{0}.png", 
            (gsd.serverStatus == GameServerStatus.Maintain) ? 2 : 1), 
            child.Find("Image").GetComponent<Image>());

        child.Find("NameLabel").GetComponent<Text>().text = gsd.name;

        // The recommend badge is suppressed on the login-history tab, even for recommended
        // servers.
        child.FindChild("Recommend").gameObject.SetActive((gsd.recemmend) && (serverType != ServerType.Login));
        Image img = child.Find("BG").GetComponent<Image>();
        // The current server gets the selected frame; every other row gets the basic frame.
        if (PublicGameData.currentServer != null && gsd == PublicGameData.currentServer)
        {
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/frame/list_Thread_Skew_Frame_On_00.png", img);
        }
        else
        {
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/buttonframe/list_Thread_Skew_Frame_basic_00.png", img);
        }

        // The level shows only when an account entry keyed by server name exists, is non-null and
        // has a nonzero uid.
        if (PublicGameData.GameServerAccountDict.ContainsKey(gsd.name))
        {
            var basicInfo = PublicGameData.GameServerAccountDict[gsd.name];
            if (basicInfo != null && basicInfo.uid != 0)
            {
                child.Find("Level").gameObject.SetActive(true);
                child.Find("Level/num").GetComponent<Text>().text = basicInfo.userLevel.ToString();
            }
            else
            {
                child.Find("Level").gameObject.SetActive(false);
            }
        }
        else
        {
            child.Find("Level").gameObject.SetActive(false);
        }
    }

    public void OnClick(int serverid)
    {

        //调试时强制刷新lua
        TimelyLuaPush.instance.TestLua();
        


        GameServerData gsd = PublicGameData.GetGameServerByServerID(serverid);
        if (gsd != null)
        {
            // Maintenance blocks selection with a notice unless the title screen whitelists this
            // server.
            if (gsd.serverStatus == GameServerStatus.Maintain && !FBGame_Title.instance.IsWhite(gsd))
            {
                FEPOPWindowUI.instance.ShowOk(gsd.maintain_notice, this.gameObject);
            }
            else
            {
                // Records the id and closes the panel; this method makes no connection itself.
                PublicGameData.selectServerID = serverid;
                FBGame_Title.instance.CloseServerSelectPanel();
            }
        }
        else
        {
            Debug.Log("服务器不存在");
        }
    }

    // server area
    private void OnServerBtnClick(GameObject go, int index)
    {
        SetContents(go);
        areaIndex = index;
        areaGo = go;
        serverType = ServerType.ServerArea;
        // State is set before the coroutine starts, so a later UpdateServerArea replays this area.
        StartCoroutine(UpdateServerList(index));
    }

    IEnumerator UpdateServerList(int index)
    {
        yield return Yielders.EndOfFrame;
        int count = PublicGameData.gameServerDataList.Count;
        // Takes a block of at most ten starting at index*10, e.g. index 2 with 25 servers gives
        // rangeCount 5 and GetRange(20, 5).
        int rangeCount = count - index * SERVERAREANUM;

        List<GameServerData> gsdList = PublicGameData.gameServerDataList.GetRange(index * SERVERAREANUM,
            SERVERAREANUM > rangeCount ? rangeCount : SERVERAREANUM);
        UpdateUI(gsdList);
    }

    void SetContents(GameObject go)
    {
        // Marks the tab whose object is go and clears the rest; each change is applied by its own
        // coroutine.
        for (int i = 0; i < tabList.Count; i++)
        {
            TabData td = tabList[i];
            bool selected = td.tab == go ? true : false;
            StartCoroutine(ActiveTab(tabList[i], selected));
        }
    }

    IEnumerator ActiveTab(TabData td, bool flag)
    {
        // Turns the check mark off for one frame, then sets its final state, each step after an
        // end-of-frame yield.
        yield return Yielders.EndOfFrame;
        td.CheckMark.SetActive(false);
        yield return Yielders.EndOfFrame;
        td.CheckMark.SetActive(flag);
    }
}
