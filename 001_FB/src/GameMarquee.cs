/*
 * Shows a scrolling notice banner fed from the shared queue PublicGameData.noticeList. A coroutine
 * started in OnEnable checks the queue at each frame end and, when nothing is scrolling, places
 * the head entry's text at the start position. Update moves the text left until it has passed out
 * of the mask; then ShowNextMarquee calls TryToRemove to count down or drop that entry, and hides
 * the banner once the queue is empty. Entries of type 2 are also reported to Lua as show, finish
 * and hide events.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameMarquee : View
{
    private static GameMarquee instance_;
    public GameObject obj_Notice;
    public Text txt_content;
    public Transform originPostion;
    public Image img_bg_1;
    public Image img_bg_2;
    public Text font_text_1;
    public RectTransform mask;
    /// <summary>
    /// True while a text is scrolling: the coroutine starts no new entry and Update moves the text
    /// only while this is set.
    /// </summary>
    private bool isInMarquee = false;
    /// <summary>
    /// The entry last put on screen; TryToRemove uses its type to decide which queue entry to count
    /// down.
    /// </summary>
    public MarqueeInfo preInfo;
    private float length = 0;
    private string[] chats = new string[]{
        " hha hha hha",
        " hha hha hha 哈哈啊哈哈 hha hha hha 哈哈啊哈哈",
        " hha hha hha 哈哈啊哈哈"
    };

    private List<string> MessageList
    {
        get
        {
            return new List<string>
                {
                    Messenger.Match_marquee_contxt
                };
        }
    }

    /// <summary>
    /// One queue entry: type 2 puts the name in front of the message, and repeatCount is the number
    /// of showings left.
    /// </summary>
    public class MarqueeInfo
    {
        public int type;
        public string msg;
        public string name;
        public int repeatCount;

        /// <summary>
        /// repeatCount 0 means the first pass through TryToRemove drops an entry with a type above
        /// 0.
        /// </summary>
        public MarqueeInfo()
        {
            type = 0;
            msg = string.Empty;
            name = string.Empty;
            repeatCount = 0;
        }

        public MarqueeInfo(int _type, string _msg)
        {
            type = _type;
            msg = _msg;
            name = string.Empty;
            repeatCount = 1;
        }

        public MarqueeInfo(int _type, string _msg, string _name, int _repeatCount)
        {
            type = _type;
            msg = _msg;
            name = _name;
            repeatCount = _repeatCount;
        }
    }

    public static GameMarquee instance
    {
        get
        {
            if (instance_ == null)
            {
                // Reuses a copy already in the scene before loading the prefab; returns null if
                // there is neither.
                instance_ = FindObjectOfType<GameMarquee>();
                if (instance_ == null)
                {
                    GameObject instnaceObj = AssetBundleLoader.LoadAsset<GameObject>("assets/fblobby/res2/prefabs/Marquee/Marquee.prefab");
                    if (instnaceObj != null)
                    {
                        GameObject obj = Instantiate(instnaceObj) as GameObject;
                        instance_ = obj.GetComponent<GameMarquee>();
                        // Kept across scene loads; OnDestroy clears instance_ so a later access
                        // can build a new one.
                        DontDestroyOnLoad(instance_.gameObject);
                    }
                }
            }
            return instance_;
        }
    }

    public void MarqueeStart()
    {
        obj_Notice.SetActive(true);

        // Sprites and font are loaded only when missing, so repeated starts do not reload them.
        if (null == img_bg_1.sprite)
        {
            img_bg_1.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/frame/global_notice_tost_Frame_00.png");
        }

        if (null == img_bg_2.sprite)
        {
            img_bg_2.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/notice_Icon_00.png");
        }
        if (null == font_text_1.font)
        {
            font_text_1.font = AssetBundleLoader.LoadAsset<Font>("assets/fbshare/res/font/NotoSansCJKkr-Bold.otf");
        }
    }

    void Awake()
    {
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    void OnDestroy()
    {
        RemoveMessage(this, MessageList);
        instance_ = null;
    }

    void OnEnable()
    {
        txt_content.transform.localPosition = originPostion.localPosition;
        // Started by name, so the coroutine starts again each time the object is enabled.
        StartCoroutine("MarqueeMonitor");
    }
    void OnDisable()
    {
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            // Random.Range with int bounds excludes 2, so one of the first two chats strings is
            // queued.
            int index = UnityEngine.Random.Range(0, 2);
            PublicGameData.noticeList.Add(new MarqueeInfo(1, chats[index]));
            GameMarquee.instance.MarqueeStart();
        }

        if (isInMarquee)
        {
            // Moves left by one unit per second along the text's local x axis.
            txt_content.transform.Translate(new Vector3(-1 * Time.deltaTime * 1, 0, 0));
            // Ends once the text's right edge is more than the mask width left of the start: with
            // start x 0, text width 200 and mask width 500, x must fall below -700.
            if (originPostion.transform.localPosition.x - txt_content.transform.localPosition.x - txt_content.preferredWidth > mask.sizeDelta.x)
            {
                isInMarquee = false;
                ShowNextMarquee();
            }
        }
    }

    IEnumerator MarqueeMonitor()
    {
        while (true)
        {
            yield return Yielders.EndOfFrame;
			// The head entry is shown but not removed; it stays queued until TryToRemove runs
			// after it scrolls off. While the head entry's msg is null or empty, nothing is shown
			// and the wait goes on.
			if (PublicGameData.noticeList.Count > 0 && !isInMarquee && !string.IsNullOrEmpty(PublicGameData.noticeList[0].msg))
			{
				UnityEngine.Debug.Log ("MarqueeMonitor:跑马灯：" + PublicGameData.noticeList [0]);
				preInfo = PublicGameData.noticeList[0];
				if (PublicGameData.noticeList[0].type == 2)
				{
					txt_content.text = PublicGameData.noticeList[0].name + ":" + PublicGameData.noticeList[0].msg;
					// The rect is widened to the text's preferred width so the whole line renders,
					// and Update's end test uses that same width.
					txt_content.rectTransform.sizeDelta = new Vector2(txt_content.preferredWidth, txt_content.rectTransform.sizeDelta.y);
				}
				else
				{
					txt_content.text = PublicGameData.noticeList[0].msg;
					txt_content.rectTransform.sizeDelta = new Vector2(txt_content.preferredWidth, txt_content.rectTransform.sizeDelta.y);
				}
				length = txt_content.preferredWidth;
				txt_content.gameObject.SetActive(true);

				txt_content.transform.localPosition = originPostion.transform.localPosition;
				isInMarquee = true;
				// Lua is told that a type 2 entry has started.
				if (preInfo.type == 2)
					LuaFramework.Util.CallMethod ("Game", "EventSendMessage", new object[]{"ShowBigHornChatMsg"});
			}
		}
	}

    public override void OnMessage(IMessage message)
    {

    }
    private void StartMarquee(string content)
    {
    }
    public void ShowNextMarquee()
    {
        Debug.Log(" 下一个跑马灯 ");
        // The queue may have emptied in between, so removal is skipped on an empty list.
        if (PublicGameData.noticeList.Count > 0)
            TryToRemove();

        // An empty queue hides the banner and tells Lua to hide its chat line.
        if (PublicGameData.noticeList.Count == 0)
        {
            obj_Notice.SetActive(false);
            LuaFramework.Util.CallMethod("Game", "EventSendMessage", new object[] { "HideBigHornChatMsg" });
        }
    }

    public void TryToRemove()
    {
        // For a typed entry, the first queued entry of the same type is counted down. A type 1
        // entry with repeatCount 2 survives the first pass with 1 and is shown again, then is
        // dropped on the second pass.
        if (preInfo != null && preInfo.type > 0)
        {
            for (int i = PublicGameData.noticeList.Count, index = 0; index < i; index++)
            {
                if (PublicGameData.noticeList[index].type == preInfo.type)
                {
                    PublicGameData.noticeList[index].repeatCount--;
                    if (PublicGameData.noticeList[index].repeatCount <= 0)
                    {
                        PublicGameData.noticeList.RemoveAt(index);
                        if (preInfo.type == 2)
                            LuaFramework.Util.CallMethod("Game", "EventSendMessage", new object[] { "FinishOneBigHorn" });
                        break;
                    }
                    else if (preInfo.type == 2 && index + 1 < i) //大喇叭至多播两次
                    {
                        PublicGameData.noticeList.RemoveAt(index);
                        if (preInfo.type == 2)
                            LuaFramework.Util.CallMethod("Game", "EventSendMessage", new object[] { "FinishOneBigHorn" });
                        break;
                    }
                }
            }
        }
        else
        {
            // Untyped entries, or a call before anything was shown, drop the head of the queue.
            PublicGameData.noticeList.RemoveAt(0);
        }
    }
    public void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
