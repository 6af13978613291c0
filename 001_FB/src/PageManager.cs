/*
 * Shows data items as a paged grid of slots. FillingPage copies the items into dataList, fills the
 * template Page with page.Count slot copies, then clones that page until there are enough pages to
 * hold every item. itemList holds every slot in page order, so UpdatePages gives slot j the item
 * dataList[j] and hides the slots past the end of the data. Page tabs built by UpdatePageToggle
 * jump to a page through the PageView. Clicked slots come back through SlotClickManager, which
 * selects the clicked slot and deselects the others. PageView setup is put off to the end of the
 * frame by coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

/// <summary>
/// Awake fetches a PageView from the same GameObject. The page tabs use the ToggleGroup in group
/// and are laid out under its transform.
/// </summary>
public class PageManager : MonoBehaviour
{
    
    /// <summary>
    /// 当前页变动事件
    /// </summary>
    [Serializable]
    public class PageViewEvent : UnityEvent { };
    [SerializeField]
    /// <summary>
    /// 滑动动画结束时调用
    /// </summary>
    private PageViewEvent m_OnScrollOver = new PageViewEvent();
    [SerializeField]
    /// <summary>
    /// 当前页切换后调用
    /// </summary>
    private PageViewEvent m_OnPageChange = new PageViewEvent();
    [SerializeField]
    /// <summary>
    /// 选择的slot被切换后调用
    /// </summary>
    private PageViewEvent m_OnSelect = new PageViewEvent();
    public PageViewEvent onScrollOver
    {
        get { return m_OnScrollOver; }
        set { m_OnScrollOver = value; }
    }
    public PageViewEvent onPageChange
    {
        get { return m_OnPageChange; }
        set { m_OnPageChange = value; }
    }
    public PageViewEvent onSelect
    {
        get { return m_OnSelect; }
        set { m_OnSelect = value; }
    }
    /// <summary>
    /// 获取返回页签的总数
    /// </summary>
    public int pageCount {
        get {
            if (dataList == null)
                return 0;
            // Number of pages the data needs, rounded up. With 10 items and page.Count 4, 10/4 =
            // 2.5, which GetCeillingNum turns into 3. Returns 0 when dataList is null.
            return GetCeillingNum((float)dataList.Count/(float)page.Count) ;
        }
    }
    /// <summary>
    /// 返回当前slot所在的父物体
    /// </summary>
    /// <value>The parrent.</value>
    /// 
    public Transform PageParrent
    {
        get
        {
            // Pages in use are parented here; hidden pages are moved back under this manager's own
            // transform.
            return pageView.content.transform;
        }
    }
    /// <summary>
    /// pageview起模板作用的page物体
    /// </summary>
    public Page page;
    /// <summary>
    /// pageview起模板作用的pageslot物体
    /// </summary>
    public PageSlot pageItem;
    /// <summary>
    /// pageview起模板作用的pagetoggle物体
    /// </summary>
    public PageToggle pageToggle;

    /// <summary>
    ///在ipad上的宽度
    /// </summary>
    public float Ipad_with;
    /// <summary>
    /// 页面移动阻尼系数
    /// </summary>
    public float pageDamp = 0.2f;
    /// <summary>
    /// 页面最大缩放比
    /// </summary>
    public float maxScale = 1f;
    /// <summary>
    /// 页面最小缩放比
    /// </summary>
    public float minScale = 0.2f;
    /// <summary>
    ///主页按钮点击在中间
    /// </summary>
    public bool clickItemToCenter;
    /// <summary>
    /// 内部元素缩放比
    /// </summary>
    public float childScale = 1f;
    /// <summary>
    /// 是否使用滑动
    /// </summary>
    public bool dragEnable = true;
    /// <summary>
    /// 过场缩放开关
    /// </summary>
    public bool SetAutoScale;
    /// <summary>
    /// 是否自动使用页面管理器中的页面
    /// </summary>
    public bool autoInit = true;
    /// <summary>
    /// 已创建页面所能容纳的最大数据数量，数据超出时会增建页面
    /// </summary>
    public int pageMax;
    /// <summary>
    /// Set by the first StartPageView, so every later call takes the re-init path.
    /// </summary>
    private bool isInited;
    public PageView m_pageView;
    /// <summary>
    /// Stays true until the first non-empty FillingPage has built the slots and pages;
    /// YieldTurnToPageBySlot waits on it.
    /// </summary>
    private bool flag_FirstFillPage = true;
    /// <summary>
    /// 存储所有的页面组件
    /// </summary>
    private IList<Page> pageList = new List<Page>();
    /// <summary>
    /// 存储所有的页面组件中的页面，包括显示和被隐藏的
    /// </summary>
    private IList<PageSlot> itemList = new List<PageSlot>();
    /// <summary>
    /// 对应页面的页签
    /// </summary>
    private IList<PageToggle> pageToggleList = new List<PageToggle>();
    /// <summary>
    /// 需要显示的界面的数量，该数量小于所有的页面组件所持有的数量，超出的部分会被隐藏
    /// </summary>
    private IList<PagesData> dataList = new List<PagesData>();

    void Awake()
    {
        m_pageView = GetComponent<PageView>();
        m_pageView.SetIsScale(SetAutoScale);
        // On pad devices both the grid cell width and the content width become Ipad_with, while
        // their heights are kept.
        if(PublicGameData.IfPad)
        {
            m_pageView.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(Ipad_with,m_pageView.content.GetComponent<GridLayoutGroup>().cellSize.y);
            m_pageView.content.sizeDelta = new Vector2(Ipad_with, m_pageView.content.sizeDelta.y);
        }
    }

    /// <summary>
    /// 返回页签所在的父物体
    /// </summary>
    /// <value>The parrent.</value>
    public Transform toggleParrent
    {
        get
        {
            // The tabs' parent is the ToggleGroup's own transform.
            return group.transform;
        }
    }
    /// <summary>
    /// 开始进行多余的页面复制
    /// </summary>
    public void StartCreatePage()
    {
        CreatePage();
    }

    /// <summary>
    /// 开始进行页面初始化
    /// </summary>
    public void StartPageView(Action action = null)
    {
        if (!isInited)
        {
            StartCoroutine(StartInitView(action));
        }
        else
        {
            StartReInit(action);
        }
    }
    /// <summary>
    /// 开始pageView初始化
    /// </summary>
    public void StartReInit(Action action = null)
    {
        StartCoroutine(StartReInitView(action));
    }
    private IEnumerator StartReInitView(Action action = null)
    {
        // Defers the PageView re-init to the end of the current frame.
        yield return Yielders.EndOfFrame;
        m_pageView.ReInit(action);

    }
    private IEnumerator StartInitView(Action action = null)
    {
        // The flag is set before the yield, so a second StartPageView in the same frame re-inits
        // instead of starting a second init.
        isInited = true;
        yield return Yielders.EndOfFrame;
        Init(action);
    }
    /// <summary>
    /// pageView的初始化
    /// </summary>
    public void Init(Action action = null)
    {
        m_pageView.Init(action);
    }
    /// <summary>
    /// 进行页面的创建
    /// </summary>
    public void CreatePage()
    {
        // Starts at 1 because the template page is already page0 in pageList. With pageCount 3 it
        // makes two clones. Each clone copies the template's filled slot children, and they are
        // added to itemList in order, which keeps itemList in page order.
        for (int j = 1; j < pageCount; j++)
        {
            GameObject insPage = GameObject.Instantiate(page.gameObject);
            insPage.name = "page" + j;
            insPage.transform.SetParent(PageParrent);
            insPage.transform.localScale = Vector3.one;
            Page temPage = insPage.GetComponent<Page>();
            // The page's index is its position in pageList.
            temPage.index = pageList.Count;
            for (int k = 0; k < temPage.Count; k++)
            {
                Transform t = insPage.transform.GetChild(k);
                PageSlot slot = t.GetComponent<PageSlot>();
                slot.slotMgr = this;
                itemList.Add(slot);

            }
            insPage.SetActive(true);
            insPage.name = "page" +pageList.Count;
            pageList.Add(temPage);
        }
        UpdatePages();
    }
    /// <summary>
    /// 将相关的数据设置在相应的slot组件上
    /// </summary>
    public void FillingPage<U>(List<U> list) where U:PagesData
    {
        
        m_pageView.content.GetComponent<LayoutGroup>().enabled = true;
        // For an empty list, every page is hidden and moved out of the content. dataList and the
        // slots are left as they were.
        if (list.Count ==0)
        {
            Debug.Log("#####");
            for (int i = 0; i < pageList.Count; i++)
            {
                pageList[i].gameObject.SetActive(false);
                pageList[i].transform.SetParent(transform);
            }
            return;
        }
        // The first fill builds the slots once. Later fills only add, show or hide whole pages.
        if (flag_FirstFillPage)
        {
            // pageMax is the largest data count the existing pages were built for.
            if (pageMax < list.Count)
                pageMax = list.Count;
            page.grid.enabled = true;
            for (int i = 0; i < list.Count; i++)
            {
                dataList.Add(list[i]);
            }
            // Each slot copy gets a LayoutElement and is scaled by childScale before it joins
            // itemList.
            for (int i = 0; i < page.Count; i++)
            {
                GameObject pageObj = GameObject.Instantiate(pageItem.gameObject);
                pageObj.AddComponent<LayoutElement>();
                pageObj.transform.SetParent(page.transform);
                pageObj.transform.localPosition = Vector3.zero;
                pageObj.name = typeof(PageSlot).Name + i;
                PageSlot temSlot =pageObj.GetComponent<PageSlot>();
                temSlot.slotMgr = this;
                pageObj.transform.localScale = Vector3.one * childScale;
                pageObj.gameObject.SetActive(true);
                itemList.Add(temSlot);
            }
            page.transform.SetParent(PageParrent);
            page.name = "page0";
            page.gameObject.SetActive(true);
            pageList.Add(page);
            StartCoroutine(PageLayoutFalse(page.grid));
            StartCreatePage();
            flag_FirstFillPage = false;
        }
        else
        {
            // Later fills replace the contents of dataList rather than appending to it.
            dataList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                dataList.Add(list[i]);
            }
            if (pageMax < dataList.Count)
            {
                // Builds only the missing pages: pageCount minus the pages already built for
                // pageMax. With page.Count 4, pageMax 8 (2 pages) and 13 items, pageCount is 4, so
                // 2 pages are created.
                CreateNumPage(pageCount - GetCeillingNum((float)pageMax/(float)page.Count));
                // Reshows every page and moves each to the end of the content in pageList order,
                // so the on-screen order matches itemList.
                for (int i = 0; i < pageList.Count; i++)
                {
                    pageList[i].gameObject.SetActive(true);
                    pageList[i].transform.SetParent(PageParrent);
                    pageList[i].transform.SetAsLastSibling();
                }
                pageMax = dataList.Count;
                UpdatePages();
            }
            else if (pageMax >= dataList.Count)
            {
                // Walks the pages built for pageMax and hides those past the current pageCount.
                // With pageMax 13, page.Count 4 (4 pages) and 5 items, pageCount is 2, so pages 2
                // and 3 are hidden and moved under this transform.
                for (int i = 0; i < GetCeillingNum((float)pageMax / (float)page.Count); i++)
                {
                    if (i > pageCount - 1)
                    {
                        pageList[i].gameObject.SetActive(false);
                        pageList[i].transform.SetParent(transform);
                    }
                    else
                    {
                        pageList[i].gameObject.SetActive(true);
                        pageList[i].transform.SetParent(PageParrent);
                    }
                }
                UpdatePages();
            }

        }
    }
    /// <summary>
    /// Adds flag pages cloned from the template. Their child slots are registered in itemList, and
    /// each page is named and indexed by its position in pageList. It does not refresh the slots
    /// itself.
    /// </summary>
    private void CreateNumPage(int flag)
    {
        for (int j = 0; j < flag; j++)
        {
            GameObject insPage = GameObject.Instantiate(page.gameObject);
            insPage.transform.SetParent(PageParrent);
            insPage.transform.localScale = Vector3.one;
            Page temPage = insPage.GetComponent<Page>();
            temPage.index = pageList.Count;
            for (int k = 0; k < insPage.transform.childCount; k++)
            {
                Transform t = insPage.transform.GetChild(k);
                PageSlot slot = t.GetComponent<PageSlot>();
                slot.slotMgr = this;
                itemList.Add(slot);
            }
            insPage.SetActive(true);
            insPage.name = "page" + pageList.Count;
            pageList.Add(insPage.GetComponent<Page>());
        }
    }
    /// <summary>
    /// 根据数据去设置显示
    /// </summary>
    public void UpdatePages()
    {
        // Slot j sits on page j / page.Count and shows dataList[j]. Slots past the data count are
        // hidden, not destroyed.
        for (int j = 0; j < itemList.Count; j++)
        {
            //如果序号小于数据的范围
            if (j < dataList.Count)
            {
                //得到对应的数据，然后产生相应的界面
                itemList[j].SetData(dataList[j]);
                itemList[j].gameObject.SetActive(true);
            }
            else
            {
                //否则将这个界面隐藏
                itemList[j].gameObject.SetActive(false);
            }
        }
        // Turns the content's layout group on, if there is one, after the slots change visibility.
        LayoutGroup layout = m_pageView.content.GetComponent<LayoutGroup>();
        if (layout != null)
        {
            layout.enabled = true;
            StartCoroutine(SetGroupFalse(layout));
        }
    }
    IEnumerator SetGroupFalse(LayoutGroup group)
    {
        yield return Yielders.EndOfFrame;
        group.enabled = true;
    }
    /// <summary>
    /// 获取所有slot的数量
    /// </summary>
    /// <returns>The sum slot number.</returns>
    public int GetSumSlotNum()
    {
        return itemList.Count;
    }
    /// <summary>
    /// The number of data items, which can be smaller than the slot count.
    /// </summary>
    public int GetNeedSlotNum()
    {
        return dataList.Count;
    }
    /// <summary>
    /// Gets the slot at the index.
    /// </summary>
    /// <returns>The slot at the index.</returns>
    /// <param name="index">Index.</param>
    public PageSlot GetPageSlotInItemList(int index)
    {
        // An index at or past the number of slots gives null.
        if (index< itemList.Count )
        {
            return itemList[index];
        }
        return null;
    }
    /// <summary>
    /// Gets the data of the tem.
    /// </summary>
    /// <returns>The data of the tem.</returns>
    /// <param name="index">ItemList index.</param>
    /// 
    public PagesData GetPagesData(int index)
    {
        // An index at or past the data count gives null.
        if (index < dataList.Count)
        {
            return dataList[index];
        }
        return null;
    }

    public void CreataNewPage() {
    }
    /// <summary>
    /// 进行页签的复制，直到数量足够进行显示
    /// </summary>
    public  void CreatePageToggle(int num)
    {

        // Each clone is appended and then moved to childCount - 2, so it sits just before the
        // child that was last before it, and that child stays last.
        for (int j = 0; j < num; j++)
        {
            GameObject insPage = GameObject.Instantiate(pageToggle.gameObject);
            insPage.transform.SetParent(toggleParrent);
            insPage.transform.localScale = Vector3.one;
            PageToggle temPage = insPage.GetComponent<PageToggle>();
            pageToggleList.Add(temPage);
            insPage.transform.SetSiblingIndex(toggleParrent.childCount - 2);
        }
    }
    /// <summary>
    /// 根据页面数量刷新页签
    /// </summary>
    public void UpdatePageToggle()
    {
        // Both branches label the tabs 1-based, turn on only the first tab and rewire each
        // listener. The first branch also creates the tabs that are missing.
        if (pageToggleList.Count < pageCount)
        {
            CreatePageToggle(pageCount - pageToggleList.Count);
            for (int i = 0; i < pageToggleList.Count; i++)
            {
                // A per-iteration copy, so each lambda keeps its own tab number instead of the
                // final loop value.
                int index = i;
                pageToggleList[i].gameObject.SetActive(true);
                pageToggleList[i].transform.SetParent(toggleParrent);
                pageToggleList[i].toggle.group = group;
                pageToggleList[i].transform.SetSiblingIndex(toggleParrent.childCount - 2);
                pageToggleList[i].index = i;
                pageToggleList[i].lable.text = (index + 1).ToString();
                // Runtime listeners are cleared before isOn is set, so the assignment below calls
                // no GotoPage, and repeated updates don't stack handlers.
                pageToggleList[i].toggle.onValueChanged.RemoveAllListeners();
                if (i == 0)
                {
                    pageToggleList[i].toggle.isOn = true;
                }
                else
                {
                    pageToggleList[i].toggle.isOn = false;
                }
                //必须调用方法，因为onvalueChange中包含toggle的isOn和ison方法
                pageToggleList[i].toggle.onValueChanged.AddListener((bool a) => { GotoPage(pageToggleList[index].index); });
            }
        }
        else if (pageToggleList.Count >= pageCount)
        {
            for (int i = 0; i < pageToggleList.Count; i++)
            {
                if (i < pageCount)
                {
                    int index = i;
                    pageToggleList[i].gameObject.SetActive(true);
                    pageToggleList[i].transform.SetParent(toggleParrent);
                    pageToggleList[i].toggle.group = group;
                    pageToggleList[i].transform.SetSiblingIndex(toggleParrent.childCount - 2);
                    pageToggleList[i].index = i;
                    pageToggleList[i].lable.text = (index + 1).ToString();
                    pageToggleList[i].toggle.onValueChanged.RemoveAllListeners();
                    if (i == 0)
                    {
                        pageToggleList[i].toggle.isOn = true;
                    }
                    else
                    {
                        pageToggleList[i].toggle.isOn = false;
                    }
                    pageToggleList[i].toggle.onValueChanged.AddListener((bool a) => { Debug.Log("index :"+index.ToString());GotoPage(pageToggleList[index].index); });
                }
                else
                {
                    // Tabs past pageCount are hidden and moved under this manager's transform.
                    pageToggleList[i].gameObject.SetActive(false);
                    pageToggleList[i].transform.SetParent(transform);
                }
            }
        }
    }
    public ToggleGroup group;
    /// <summary>
    /// 翻页操作
    /// </summary>
    public void OnClickUpTurning()
    {
        pageView.PrevPage();
    }
    public void OnClickDownTurning()
    {
        pageView.NextPage();
    }
    public void OnAutoTurnTab()
    {
        try
        {
            // Turning on the tab for the PageView's current page also fires its listener, which
            // calls GotoPage for that page. If the index is out of range, the exception is caught
            // and a warning is logged.
            pageToggleList[pageView.currentPage].toggle.isOn = true;
        }
        catch
        {
            Debug.LogWarning(pageView.currentPage + " is Not Exist,Please check it! And this pageToggleList'count is " + pageToggleList.Count);
        }
    }
    /// <summary>
    /// 指定切换页面
    /// </summary>
    void GotoPage(int __page)
    {
        Debug.Log("准备前往： "+ __page);
        pageView.GotoPage(__page, true);
    }
    void OnDestry()
    {
        pageList = null;
        dataList = null;
        itemList = null;
        pageToggleList = null;
    }
    public int GetCeillingNum(float _num)
    {
        // Cuts off the fraction and adds 1 when there was one: 2.5 becomes 2, then 3, while 3.0
        // stays 3.
        int reNum = (int)_num;
        if (_num == reNum)
        {
            return reNum;
        }
        else
        {
            return reNum + 1;
        }
    }
    public PageView pageView
    {
        get { return m_pageView; }
    }

    // 选择页面的序号
    public int SelectPage;

    public int SelectSlotIndex;

    // 处理页面选中等相关的逻辑
    public void SlotClickManager(PageSlot slot) {
        // Only active slots are told to select or deselect; hidden slots keep their state.
        for (int i = 0; i < itemList.Count; i++) {
            if (itemList[i].gameObject.activeSelf) {
                if (itemList[i] == slot) {
                    itemList[i].OnSelect();
                }
                else {
                    itemList[i].OnDisSelset();
                }
            }
        }
    }

    IEnumerator PageLayoutFalse(LayoutGroup group)
    {
        yield return new WaitForSeconds(1);
    }
    public int GetIndexOfItem(PageSlot _slot)
    {
        return itemList.IndexOf(_slot);
    }
    public void TurnToPageBySlot(PageSlot _slot)
    {
        // If the slot is not in itemList the index stays 0, so it turns to page 0. If the slot
        // appears more than once, the last match wins.
        int _slotIndex = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] == _slot)
            {
                _slotIndex = i;
            }
        }
        // Integer division gives the page: slot 9 with 4 slots per page is on page 2.
        int _pageIndex = _slotIndex / page.Count;
        GotoPage(_pageIndex);
    }

    public void TurnToPageBySlot(PageSlot _slot,int index)
    {
        int _slotIndex = 0;
        // This overload uses the given index and ignores the slot argument.
        int i = index;
        _slotIndex = i;
        int _pageIndex = _slotIndex / page.Count;
        GotoPage(_pageIndex);
    }
    public void TurnToPageBySlot(PagesData data) {
        StartCoroutine(YieldTurnToPageBySlot(data));
    }
    IEnumerator YieldTurnToPageBySlot(PagesData data) {
        // Checks once per frame until the first fill has built the slots.
        while (flag_FirstFillPage) {
            yield return null;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            // Finds the first item equal to data by ==, selects the slot at the same index, then
            // turns to its page. This relies on slot i showing dataList[i].
            if ( dataList[i] == data) {
                itemList[i].Select();
                TurnToPageBySlot(itemList[i],i);
                break;
            }
        }
    }
    private void OnDestroy()
    {
       
    }
}
