/*
 * Keeps a history stack of UI contexts and drives the window object that FENoScenceWinMgr finds
 * for each context's LoadPath as entries are pushed, popped or restored. Ordinary entries are
 * UIContext, and a WUIContext may sit above one of them. A push marks the covered UIContext Close,
 * then stops and hides its window. It then marks the new entry Open and calls UIStart, Show and
 * Open on that entry's window. A pop closes the top window and reopens the window of the entry
 * beneath it. Most of these transitions also call Lua hooks through DoContextOpen or
 * DoContextClose. The static methods look up the instance registered with AppFacade under
 * "UIContextManager" on each call and forward to the instance methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Text;
public class UIContextMgr : Manager
{
    /// <summary>
    /// Navigation history, with the visible entry on top. Several methods cast the entry under a
    /// top WUIContext straight to UIContext, so they expect a UIContext in that position.
    /// </summary>
    private Stack<Context> _contextStac = new Stack<Context>();

    public void PushWindowUIContext(WUIContext context)
    {
        WUIContext topContext = null;

        // This Peek is not guarded, so the stack must already hold an entry, because Stack.Peek
        // throws InvalidOperationException on an empty stack. A popup is skipped only when the top
        // is a WUIContext with the same LoadPath, so repeated requests for the same popup add one
        // entry.
        Context tempContext = _contextStac.Peek();
        if (tempContext is WUIContext)
        {
            topContext = tempContext as WUIContext;
            if (topContext.LoadPath == context.LoadPath)
            {
                return;
            }
        }

        _contextStac.Push(context);
    }
    /// <summary>
    /// Returns the top UIContext, looking past one non-UIContext entry. When the top is something
    /// else, it is popped, the next entry is checked, and the popped entry is pushed back, so the
    /// stack ends as it began. Example: with Main under Popup, the result is Main. On an empty
    /// stack the result is null.
    /// </summary>
    public UIContext CurrentUIContext()
    {
        if (_contextStac.Count > 0)
        {
            if (_contextStac.Peek() is UIContext)
            {
                return _contextStac.Peek() as UIContext;
            }
            else
            {
                var popContext = _contextStac.Pop();
                if (_contextStac.Peek() is UIContext)
                {
                    _contextStac.Push(popContext);
                    return _contextStac.Peek() as UIContext;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Preloads each child in context.contexts and deactivates every loaded object that is active,
    /// so preloaded windows stay hidden until something opens them. A null contexts array does
    /// nothing, and the stack is not touched.
    /// </summary>
    public static void PreTimeLoad(UIContext context)
    {
        if (context.contexts != null)
        {
            for (int i = 0; i < context.contexts.Length; i++)
            {
                FENoScenceWinMgr.PreLoad(context.contexts[i], (obj) =>
                {
                    if (obj.gameObject.activeSelf)
                    {
                        obj.gameObject.SetActive(false);
                    }
                });
            }
        }
    }
    /// <summary>
    /// Coroutine started after RecoverySite has restored the top entry. It first brings back the
    /// other stack entries, then preloads the children of context that are not already on the
    /// stack.
    /// </summary>
    IEnumerator PreLoadSence(UIContext context)
    {
        // Stack.ToArray returns entries in pop order, top first, so index 0 is the current top.
        Context[] arrUIContexts = _contextStac.ToArray();

        {
            for (int i = 0; i < arrUIContexts.Length; i++)
            {
                // Skips the entry that is on top now, because RecoverySite already restored its
                // window.
                if (arrUIContexts[i] != _contextStac.Peek())
                {
                    if (arrUIContexts[i] is UIContext)
                    {
                        UIContext tempContext = arrUIContexts[i] as UIContext;
                        Debug.Log("<color=yellow>恢复堆栈</color>--->" + tempContext);

                        // Entries flagged OnPeek get the Lua open hooks before their window is
                        // loaded.
                        if (tempContext.OnPeek)
                        {
                            DoContextOpen(tempContext);
                        }
                        // The callback derives m_Behaviour from OnPeek. When OnPeek is true the
                        // window is marked Open and started, shown and reopened. Otherwise it is
                        // marked Close and its object is deactivated.
                        FENoScenceWinMgr.PreLoad(tempContext, (obj) =>
                        {
                            Debug.Log("<color=yellow>处理UI</color>--->" + obj.context);
                            if (obj.context.OnPeek)
                            {
                                obj.context.m_Behaviour = FEWinBehaviour.Open;
                            }
                            else
                            {
                                obj.context.m_Behaviour = FEWinBehaviour.Close;
                            }
                            if (obj.context.m_Behaviour == FEWinBehaviour.Close)
                            {
                                obj.gameObject.SetActive(false);
                            }
                            else if (obj.context.m_Behaviour == FEWinBehaviour.Open && obj.context.OnPeek)
                            {
                                Debug.Log("<color=red>" + obj.context + "\n" + AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager") + "</color>");
                                obj.UIStart();
                                obj.Show();
                                obj.Reopen();
                            }
                        });
                    }
                    // WUIContext entries below the top go to FEPOPWINMgr.PreLoad instead of the
                    // window preload above.
                    if (arrUIContexts[i] is WUIContext)
                    {
                        WUIContext tempContext = arrUIContexts[i] as WUIContext;
                        FEPOPWINMgr.PreLoad(tempContext);
                    }
                }
            }
            // Second pass: a child counts as present when any UIContext entry on the stack has the
            // same LoadPath. Only absent children are preloaded. Example: with children A and B
            // and a stack holding B, only A loads. Because of the null check in the loop
            // condition, a null contexts array skips the pass.
            for (int i = 0; context.contexts != null && i < context.contexts.Length; i++)
            {
                bool hassame = false;
                for (int j = 0; j < arrUIContexts.Length; j++)
                {
                    if (arrUIContexts[j] is UIContext)
                    {
                        if (context.contexts[i].LoadPath == (arrUIContexts[j] as UIContext).LoadPath)
                        {
                            hassame = true;
                            break;
                        }
                    }
                }
                if (!hassame)
                {
                    int _index = i;
                    if (context.contexts[_index] != null)
                    {
                        // Waits one frame before each load, so several missing children load over
                        // successive frames.
                        yield return 0;
                        FENoScenceWinMgr.PreLoad(context.contexts[_index]);
                        Debug.Log("<color=blue>预加载显示</color>--->" + context.contexts[_index]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the top entry first. The preload coroutine starts only from the FindSelf callback,
    /// after the top window has been handled. On an empty stack RecoverySite does nothing and the
    /// coroutine never starts.
    /// </summary>
    private void StartRecoverSite(UIContext context)
    {
        RecoverySite(() =>
        {
            StartCoroutine(PreLoadSence(context));
        }, context);
    }
    /// <summary>
    /// Re-applies the stored state of the top entry to its window. Returns true only for an empty
    /// stack, where nothing happens, and false otherwise. StartRecoverSite ignores the result.
    /// </summary>
    private bool RecoverySite(Action action, UIContext context)
    {
        if (_contextStac.Count > 0)
        {
            Context topContext = _contextStac.Peek();
            Debug.Log("<color=green>回复的第一个堆栈</color>--->" + topContext);
            if (topContext is UIContext)
            {
                UIContext curContext = topContext as UIContext;

                // A UIContext on top is driven by its saved m_Behaviour. Open runs the Lua open
                // hooks, then UIStart, Show and Reopen on the window. Close runs the close hook,
                // then Close on the window.
                if (curContext.m_Behaviour == FEWinBehaviour.Open)
                {
                    DoContextOpen(curContext);
                }
                else if (curContext.m_Behaviour == FEWinBehaviour.Close)
                {
                    DoContextClose(curContext);
                }
                FENoScenceWinMgr.FindSelf(curContext, (obj) =>
                {
                    if (obj != null)
                    {
                        obj.context = curContext;

                        if (curContext.m_Behaviour == FEWinBehaviour.Open)
                        {
                            obj.UIStart();
                            obj.Show();
                            obj.Reopen();
                        }
                        else if (curContext.m_Behaviour == FEWinBehaviour.Close)
                        {
                            obj.Close();
                        }
                        // In this branch action runs only when a window object was found, so a
                        // missing window also skips the follow-up preload.
                        if (action != null)
                        {
                            action();
                        }
                    }
                });
            }
            else if (topContext is WUIContext)
            {
                // A popup on top is shown through FEPOPWINMgr and then popped from the stack, so
                // after recovery the UIContext beneath it is the top. That context is reopened
                // whatever its m_Behaviour says, and no Lua hooks run for it.
                WUIContext wContext = topContext as WUIContext;
                FEPOPWINMgr.ShowPOPWin(wContext);
                _contextStac.Pop();

                Context tempContext = _contextStac.Peek();//回复的第二个堆栈

                UIContext curContext = tempContext as UIContext;//回复的第一个堆栈与Context相对应
                FENoScenceWinMgr.FindSelf(curContext, (obj) =>
                {
                    if (obj != null)
                    {
                        obj.context = curContext;
                        obj.UIStart();
                        obj.Show();
                        obj.Reopen();
                    }
                    // Unlike the UIContext branch, action runs here even when FindSelf found no
                    // window.
                    if (action != null)
                    {
                        action();
                    }
                });
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Pushes through the full ContextPush flow only when no stack entry has the same LoadPath, so
    /// a screen already anywhere in the history is not added twice. Every entry is read through as
    /// UIContext, so the stack is expected to hold only UIContext entries when this is called.
    /// </summary>
    public void PrePush(UIContext context)
    {
        Context[] arrContexts = _contextStac.ToArray();

        bool haveSameContext = false;
        for (int i = 0; i < arrContexts.Length; i++)
        {
            if ((arrContexts[i] as UIContext).LoadPath == context.LoadPath)
            {
                haveSameContext = true;
                break;
            }
        }

        if (!haveSameContext)
        {
            Push(context);
        }
    }
    /// <summary>
    /// Lua open hooks for a context: the top animation handler runs first, then the UI preparation
    /// function.
    /// </summary>
    void DoContextOpen(UIContext context)
    {
        LuaScriptMgr.Instance.CallLuaFunction("TopMainAniPlay.TopMainAnimationOpened", context);
        LuaScriptMgr.Instance.CallLuaFunction("UIContextGlobal.PrepareUI", context);
    }

    /// <summary>
    /// Close counterpart; only the top animation handler runs.
    /// </summary>
    void DoContextClose(UIContext context)
    {
        LuaScriptMgr.Instance.CallLuaFunction("TopMainAniPlay.TopMainAnimationClosed", context);
    }

    /// <summary>
    /// Main push flow. When the top is a UIContext with the same LoadPath, the method only reopens
    /// that window and returns, leaving the stack as it was. Otherwise it closes the current
    /// UIContext, keeps any popup above it, pushes context and opens its window. stopAfter and
    /// openAfter run only when FindSelf yields a window object.
    /// </summary>
    public void ContextPush(UIContext context, Action stopAfter = null, Action openAfter = null, bool isSacrifice = false)
    {

        ProfilerSample.BeginSample("UIProfiler ContextPush");
        if (_contextStac.Count > 0)
        {
            Context top = _contextStac.Peek();
            if (top is UIContext && (top as UIContext).LoadPath == context.LoadPath)
            {
                DoContextOpen(context);
                FENoScenceWinMgr.FindSelf(context, (obj) =>
                {
                    // The behaviour is set to Open just before the test, so a found window takes
                    // the Open branch. employCount rises here, but reference does not, unlike a
                    // fresh push.
                    context.m_Behaviour = FEWinBehaviour.Open;
                    if (obj != null && context.m_Behaviour == FEWinBehaviour.Open)
                    {
                        obj.context = context;
                        obj.employCount++;
                        obj.UIStart();
                        obj.Show();
                        obj.Open();
                        if (openAfter != null)
                        {
                            openAfter();
                        }
                    }
                    else if (obj != null && context.m_Behaviour == FEWinBehaviour.Close)
                    {
                        obj.UIStart();
                        obj.Open();
                        obj.context = context;
                        obj.employCount++;
                        obj.Hide();
                    }
                });
                return;
            }
        }

        // A WUIContext on top is set aside and then pushed back before the new entry. Example:
        // Main under Popup, pushing Shop, ends as Main, Popup, Shop, with Shop on top.
        WUIContext popUp = null;
        if (_contextStac.Count > 0)
        {
            var contextToClose = _contextStac.Peek();
            if (contextToClose is WUIContext)
            {
                popUp = contextToClose as WUIContext;
                _contextStac.Pop();
            }
            // The entry now on top is cast to UIContext and marked Close before any removal, so
            // the flag stays on the object even if it is popped below.
            UIContext curcontext = _contextStac.Peek() as UIContext;
            curcontext.m_Behaviour = FEWinBehaviour.Close;

            // A covered FE_GameStoryResultContext is dropped from the history, so going back later
            // skips it. isSacrifice drops the covered entry in the same way. When both apply, two
            // entries are popped.
            if (curcontext is FE_GameStoryResultContext)
            {
                _contextStac.Pop();
            }

            if (isSacrifice)
            {
                _contextStac.Pop();
            }
            // The covered context's window is stopped and hidden even when its entry was just
            // removed from the stack.
            DoContextClose(curcontext);
            FENoScenceWinMgr.FindSelf(curcontext, (obj) =>
            {
                if (obj != null)
                {
                    obj.context = curcontext;
                    obj.Stop();
                    obj.Hide();
                    if (stopAfter != null)
                    {
                        stopAfter();
                    }
                }
            });
        }
        if (popUp != null)
        {
            _contextStac.Push(popUp);
        }
        // The entry is pushed and flagged Open before TopMain is notified and the Lua hooks run,
        // so those calls happen with the new entry already on top.
        _contextStac.Push(context);
        context.m_Behaviour = FEWinBehaviour.Open;
        TopMain.NotifyTopMainUpdate();
        DoContextOpen(context);
        // A fresh push raises both reference and employCount. ContextPop lowers reference, and
        // nothing in this class lowers employCount. AntiCheatManager receives the context ID only
        // on the Open path.
        FENoScenceWinMgr.FindSelf(context, (obj) =>
        {
            if (obj != null && context.m_Behaviour == FEWinBehaviour.Open)
            {
                obj.context = context;
                obj.reference++;
                obj.employCount++;
                obj.UIStart();
                obj.Show();
                obj.Open();
                if (openAfter != null)
                {
                    openAfter();
                }
                AntiCheatManager.instance.UpdateContext(context.ID);
            }
            else if (obj != null && context.m_Behaviour == FEWinBehaviour.Close)
            {
                obj.UIStart();
                obj.Open();
                obj.context = context;
                obj.reference++;
                obj.employCount++;
                obj.Hide();
            }
        });

        ProfilerSample.EndSample();

    }
    /// <summary>
    /// Closes and removes the top UIContext, then reopens whatever is now on top. The first part
    /// removes an entry only when at least two exist, so the root is never popped, but the second
    /// part still reopens it. A WUIContext on top is skipped by the first part. The second part
    /// shows it through ScenceOpen.OpenPopWin, pops it, and reopens the UIContext beneath.
    /// </summary>
    public void ContextPop()
    {
        if (_contextStac.Count > 1)
        {
            Context curContext = _contextStac.Peek();
            if (curContext is UIContext)
            {
                UIContext context = curContext as UIContext;

                context.m_Behaviour = FEWinBehaviour.Close;
                DoContextClose(context);
                FENoScenceWinMgr.FindSelf(context, (obj) =>
                {
                    // Compares against the LoadPath of a newly built FBGame_MainContext only to
                    // log when the main screen closes. The comparison changes nothing else.
                    if (context.LoadPath == new FBGame_MainContext().LoadPath)
                    {
                        Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
                    }
                    if (obj != null)
                    {
                        obj.context = context;
                        obj.Close();
                        // This decrement balances the reference increment made on push.
                        // employCount is left unchanged.
                        obj.reference--;
                        obj.Hide();
                    }
                });
                // The entry is popped after FindSelf is called. The callback works on the captured
                // context, not on the stack.
                _contextStac.Pop();
            }
        }


        if (_contextStac.Count > 0)
        {
            var topContext = _contextStac.Peek();
            if (topContext is UIContext)
            {
                UIContext context = topContext as UIContext;

                // The entry is flagged Open right before FindSelf, so its callback takes the Close
                // branch only if m_Behaviour changes between this line and the callback.
                context.m_Behaviour = FEWinBehaviour.Open;
                DoContextOpen(context);
                FENoScenceWinMgr.FindSelf(context, (obj) =>
                {
                    if (context.LoadPath == new FBGame_MainContext().LoadPath)
                    {
                        Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&& " + context.m_Behaviour);
                    }
                    AntiCheatManager.instance.UpdateContext(context.ID);
                    if (obj != null && context.m_Behaviour == FEWinBehaviour.Open)
                    {
                        obj.context = context;

                        obj.UIStart();
                        obj.Show();
                        obj.Reopen();
                        obj.employCount++;
                    }
                    else if (obj != null && context.m_Behaviour == FEWinBehaviour.Close)
                    {
                        obj.context = context;
                        obj.UIStart();
                        obj.employCount++;
                        obj.Hide();
                    }
                });
            }
            else if (topContext is WUIContext)
            {
                ScenceOpen.OpenPopWin(topContext as WUIContext);

                _contextStac.Pop();//弹去WUIContext

                var topTop = _contextStac.Peek();//WUIContext之下的Context为必定是UIContext
                UIContext context = topTop as UIContext;
                context.m_Behaviour = FEWinBehaviour.Open;
                DoContextOpen(context);
                FENoScenceWinMgr.FindSelf(context, (obj) =>
                {
                    if (obj != null && context.m_Behaviour == FEWinBehaviour.Open)
                    {
                        obj.context = context;

                        obj.UIStart();
                        obj.Show();
                        obj.Reopen();
                        obj.employCount++;
                    }
                    else if (obj != null && context.m_Behaviour == FEWinBehaviour.Close)
                    {
                        obj.context = context;
                        obj.UIStart();
                        obj.employCount++;
                        obj.Hide();
                    }
                    // Only the popup path runs this sweep after reopening the UIContext beneath.
                    MakeSureJustOneIsShowing();
                });
            }
        }
    }
    /// <summary>
    /// Static, so it reads only the shared window cache and not this stack. Null cache entries are
    /// skipped.
    /// </summary>
    static void MakeSureJustOneIsShowing()
    {
        foreach (var item in FENoScenceWinMgr.noScenceMgr)
        {
            if (item.Value != null)
            {
                //检测一下每个预制体的是否有窗口正在使用他，没有的话，将他关闭
                if (item.Value.employCount <= 0)
                {
                    item.Value.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Pushes and opens context without closing, stopping or hiding the current top, so the covered
    /// window stays as it is. A same-path top returns with no change. The top is read through as
    /// UIContext, so a WUIContext on top is not expected here.
    /// </summary>
    public void JustPushUIcontext(UIContext context, Action openAfter = null)
    {
        if (_contextStac.Count > 0)
        {
            var top = _contextStac.Peek();
            if ((top as UIContext).LoadPath == context.LoadPath)
            {
                return;
            }
        }
        _contextStac.Push(context);
        context.m_Behaviour = FEWinBehaviour.Open;
        TopMain.NotifyTopMainUpdate();
        DoContextOpen(context);
        FENoScenceWinMgr.FindSelf(context, (obj) =>
        {
            if (obj != null && context.m_Behaviour == FEWinBehaviour.Open)
            {
                obj.context = context;
                obj.reference++;
                obj.employCount++;
                obj.UIStart();
                obj.Show();
                obj.Open();
                if (openAfter != null)
                {
                    openAfter();
                }
            }
            else if (obj != null && context.m_Behaviour == FEWinBehaviour.Close)
            {
                obj.UIStart();
                obj.Open();
                obj.context = context;
                obj.reference++;
                obj.employCount++;
                obj.Hide();
            }
        });
    }
    /// <summary>
    /// Changes only the stack and the flags. The current UIContext, found through CurrentUIContext,
    /// which looks past one popup, is marked Close, and the new entry is marked Open. No Lua hooks
    /// or window calls run.
    /// </summary>
    public void PushNewContextOnTop(UIContext context)
    {
        if (_contextStac.Count > 0)
        {
            var topContext = CurrentUIContext();
            topContext.m_Behaviour = FEWinBehaviour.Close;
            context.m_Behaviour = FEWinBehaviour.Open;

            _contextStac.Push(context);
        }
        else
        {
            context.m_Behaviour = FEWinBehaviour.Open;
            _contextStac.Push(context);
        }
    }
    /// <summary>
    /// Single-context version of PreTimeLoad. It also tolerates a null object in the callback.
    /// </summary>
    public static void PreLoad(UIContext context)
    {
        FENoScenceWinMgr.PreLoad(context, (obj) =>
        {
            if (obj != null)
            {
                if (obj.gameObject.activeSelf)
                {
                    obj.gameObject.SetActive(false);
                }
            }
        });
    }
    /// <summary>
    /// Drops the top entry without touching its window, unless that entry is the only one. It then
    /// marks the new current UIContext Open. Only flags change.
    /// </summary>
    public void RemoveCurrentUIContxt()
    {
        if (_contextStac.Count > 1)
        {
            _contextStac.Pop();
        }
        var top = CurrentUIContext();
        if (top != null)
        {
            top.m_Behaviour = FEWinBehaviour.Open;
        }
    }
    public void NotifyCurrentUI()
    {
        // Requires a non-empty stack with a UIContext on top. The refresh happens only when the
        // cache holds a non-null window under that LoadPath.
        var curContext = _contextStac.Peek() as UIContext;
        if (FENoScenceWinMgr.noScenceMgr.ContainsKey(curContext.LoadPath) && FENoScenceWinMgr.noScenceMgr[curContext.LoadPath] != null)
        {
            FENoScenceWinMgr.noScenceMgr[curContext.LoadPath].FEUIUpdate();
        }
    }
    /// <summary>
    /// Empties the history without closing any window. Cached windows in FENoScenceWinMgr stay as
    /// they are.
    /// </summary>
    public void ClearContextStackCache()
    {
        if (_contextStac.Count > 0)
        {
            _contextStac.Clear();
        }
    }
    /// <summary>
    /// Clears the window cache only, and the stack keeps its entries.
    /// </summary>
    public void ClearAllResourceCache()
    {
        Debug.Log("销毁所有-----");
        FENoScenceWinMgr.Clear();
    }
    /// <summary>
    /// Runs one full Pop per entry counted at the start. ContextPop never removes the last entry,
    /// so after reaching the root the remaining calls just reopen it. Example: with 3 entries there
    /// are 3 calls; the first two pop, and the third reopens the root.
    /// </summary>
    public void GotoRootUI()
    {
        int count = _contextStac.Count;
        for (int i = 0; i < count; i++)
        {
            Pop();
        }
    }
    /// <summary>
    /// Unwinds to a single entry through RemoveCurrentUIContxt, so no window is closed. Each pass
    /// marks the new current UIContext Open.
    /// </summary>
    public void ContextStackPopToRoot()
    {
        while (_contextStac.Count > 1)
        {
            RemoveCurrentUIContxt();
        }
    }
    public int GetContextStackCount()
    {
        return _contextStac.Count;
    }

    /// <summary>
    /// Type:UIContext
    /// con:普通UI
    /// con:关闭topUI
    /// con:void
    /// </summary>
    public static void Push(UIContext context, Action stopAfter = null, Action openAfter = null)
    {
        // Forwards to ContextPush with isSacrifice false. Every static wrapper looks the manager
        // up again by the name "UIContextManager".
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ContextPush(context, stopAfter, openAfter);
    }

    /// <summary>
    /// Type:UIContext
    /// con:普通UI
    /// con:关闭topUI
    /// con:void
    /// </summary>
    public static void SacrificeSelfPush(UIContext context)
    {
        // Same as Push but with isSacrifice true, so the covered entry leaves the history and
        // going back skips it.
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ContextPush(context, null, null, true);
    }
    /// <summary>
    /// Type:UIContext
    /// con:普通UI
    /// con:void
    /// </summary>
    public static void Pop()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ContextPop();
    }

    /// <summary>
    /// Type:UIContext
    /// con:关闭topUI头
    /// con:void
    /// </summary>
    public static void JustGotoRoot()
    {
        // Flag-only unwind, unlike GotoRoot, which runs a full pop for each entry.
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ContextStackPopToRoot();
    }

    /// <summary>
    /// Type:UIContext
    /// con:不关闭topUI
    /// con:关闭topUI头
    /// con:void
    /// </summary>
    public static void GotoRoot()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").GotoRootUI();
    }

    /// <summary>
    /// Type:UIContext
    /// con:关闭topUI头
    /// con:关闭topUI头
    /// con:void
    /// </summary>
    public static void ClearAll()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ClearAllResourceCache();
    }
    /// <summary>
    /// Type:UIContext
    /// con:不关闭topUI
    /// con:不关闭topUI头
    /// con:void
    /// </summary>
    public static void Clear()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").ClearContextStackCache();
    }

    /// <summary>
    /// Type:UIContext
    /// con:不关闭topUI
    /// con:bool
    /// </summary>
    public static bool IsEmpty()
    {
        // Reads the private field of the registered instance directly. Returns true when the
        // history is empty.
        return AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager")._contextStac.Count == 0;
    }

    /// <summary>
    /// Type:UIContext
    /// con:关闭topUI尾
    /// con:关闭topUI尾
    /// con:void
    /// </summary>
    public static void RemoveCurrentContxt()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").RemoveCurrentUIContxt();
    }
    /// <summary>
    /// Type:UIContext
    /// con:关闭topUI
    /// con:关闭topUI
    /// con:void
    /// </summary>
    public static void PushNewContextOnPeek(UIContext context)
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").PushNewContextOnTop(context);
    }

    /// <summary>
    /// Type:UIContext
    /// con:void
    /// </summary>
    public static void JustPush(UIContext context, Action openAfter = null)
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").JustPushUIcontext(context, openAfter);
    }

    /// <summary>
    /// Type:UIContext
    /// con:void
    /// </summary>
    public static void UIRecoverSite(UIContext context)
    {
        // Restores the screen from the current stack. context supplies the children that are
        // preloaded afterwards.
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").StartRecoverSite(context);
    }

    public static UIContext GetCurrentUIContext()
    {
        // Can be null; see CurrentUIContext.
        return AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").CurrentUIContext();
    }

    /// <summary>
    /// Type:UIContext
    /// con:void
    /// </summary>
    public static void PushWUIContext(WUIContext context)
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").PushWindowUIContext(context);
    }
    /// <summary>
    /// Type:UIContext
    /// con:void
    /// </summary>
    public static void NotifyCurrentUIUpdate()
    {
        AppFacade.Instance.GetManager<UIContextMgr>("UIContextManager").NotifyCurrentUI();
    }
    /// <summary>
    /// Type:FEUIBehaviour
    /// con:context
    /// </summary>
    public static FEUIBehaviour getFEUIBehaviourObj(UIContext context)
    {
        // Looks up the cached window by LoadPath. The result is null when nothing is cached for
        // that path, or when the cache holds null for it.
        if (FENoScenceWinMgr.noScenceMgr.ContainsKey(context.LoadPath))
        {
            return FENoScenceWinMgr.noScenceMgr[context.LoadPath];
        }
        return null;

    }
    /// <summary>
    /// Type:FEUIBehaviour
    /// </summary>
    public static FEUIBehaviour getCurFEUIBehaviourObj()
    {
        // Same lookup for the current UIContext. Returns null when there is no current UIContext.
        var curContext = UIContextMgr.GetCurrentUIContext();
        if (curContext != null && FENoScenceWinMgr.noScenceMgr.ContainsKey(curContext.LoadPath))
        {
            return FENoScenceWinMgr.noScenceMgr[curContext.LoadPath];
        }
        return null;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        // Enumerating a Stack yields pop order, so the listing starts with the top entry.
        foreach (var item in _contextStac)
        {
            sb.Append(item.ToString()).Append("\n");
        }
        return string.Format("Current Context's Info:\nContext Num:{0}\nContexts:{1}", _contextStac.Count, sb);
    }
}
