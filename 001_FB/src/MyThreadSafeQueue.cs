/*
 * A first-in, first-out queue of objects shared between threads, guarded by one Mutex. Producers
 * call Enqueue, and a consumer drains items one at a time with Dequeue (null when empty) or all at
 * once with DequeueAll into a caller-owned list. Dequeue and DequeueAll first read Count without
 * the mutex to return early, then re-check it under the mutex before changing the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class MyThreadSafeQueue
{
    private Mutex m_oMutex;
    private List<object> m_oQueue;

    public MyThreadSafeQueue()
    {
        m_oMutex = new Mutex();
        m_oQueue = new List<object>();
    }

    /// <summary>
    /// Closes the mutex handle when the queue is collected.
    /// </summary>
    ~MyThreadSafeQueue()
    {
        if (m_oMutex != null)
        {
            m_oMutex.Close();
            m_oMutex = null;
        }
    }

    public int GetCount()
    {
        int nCount = m_oQueue.Count;
        return nCount;
    }

    public object Dequeue()
    {
        int nCount = m_oQueue.Count;
        // An empty queue returns here without taking the mutex.
        if (nCount <= 0)
        {
            return null;
        }
        int nCount2 = 0;
        object oRet = null;

        m_oMutex.WaitOne();
        try
        {
            nCount2 = m_oQueue.Count;
            if(nCount2 > 0)
            {
                // Takes the oldest item; RemoveAt(0) shifts the rest down, so order stays
                // first-in, first-out.
                oRet = m_oQueue[0];
                m_oQueue.RemoveAt(0);
            }
        }
        catch (Exception e)
        {
            // The exception is logged, not rethrown, so the mutex below is still released and the
            // method returns whatever oRet holds.
            Debug.LogError("MyThreadSafeQueue.Dequeue exception: " + e.Message);
        }
        m_oMutex.ReleaseMutex();
        
        return oRet;
    }

    public void DequeueAll(List<object> oRet)
    {
        if (oRet == null)
        {
            return;
        }
        // Cleared first, so the caller's list holds only this drain's items, or nothing when the
        // queue is empty.
        oRet.Clear();
        int nCount = m_oQueue.Count;
        if (nCount <= 0)
        {
            return;
        }
        int nCount2 = 0;

        m_oMutex.WaitOne();
        try
        {
            nCount2 = m_oQueue.Count;
            if (nCount2 > 0)
            {
                for (int i = 0; i < m_oQueue.Count; ++i)
                {
                    oRet.Add(m_oQueue[i]);
                }
                m_oQueue.Clear();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("MyThreadSafeQueue.Dequeue exception: " + e.Message);
        }
        m_oMutex.ReleaseMutex();
    }

    public void Enqueue(object oItem)
    {
        m_oMutex.WaitOne();
        // Appended at the end, so Dequeue returns it after all earlier items.
        m_oQueue.Add(oItem);
        m_oMutex.ReleaseMutex();
    }
}
