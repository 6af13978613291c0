/*
 * Keeps one static instance of this PureMVC view, registering it for two barrage messages in Awake
 * and removing it in OnDestroy. It holds the emitter array, the barrage prefab for the "barrage"
 * object pool and a queue of message strings. Helper methods switch emitters between ON and OFF,
 * build the pool from the prefab and take a barrage out of it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class FEFriendBarrageEmitterMgr: View
{
	//FEFriendBarrageEmitterMgr是单实例类，
	//这样做的原因是在FEFriendBarrage.cs中需使用FEFriendBarrageMgr的关键通知
	public static FEFriendBarrageEmitterMgr instance = null;

	//存储弹幕发射器对象
	public FEFriendBarrageEmitter[] m_Emitter;
	//弹幕物体
	public FEFriendBarrage m_barrage;
	//弹幕消息队列
	public Queue<string> messageQue = new Queue<string>();

    private List<string> MessageList {
        get {
            return new List<string> {
                "Barrage_StopTranslating",//运动结束
                "Barrage_RestartTranslating",//重新开始运动
            };
        }
    }

	void Awake ()
	{
		//初始化单实例
		instance = this;
		RegisterMessage(this, MessageList);
	}

    void OnDestroy()
    {
        RemoveMessage(this, MessageList);
    }

    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;
        switch (name)
        {
            case "Barrage_StopTranslating":
                {
  
                }
                break;
            case "Barrage_RestartTranslating":
                {

                }
                break;

        }
    }

	private void Init ()
	{
		// Creates the "barrage" pool from the m_barrage prefab, under this object's root
		// transform.
		AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager").CreateGameObjectPool ("barrage", m_barrage.gameObject, 3, 6,transform.root);
	}

	//关闭发射器的激活状态
	void NotifyDeactiveBarrage ()
	{
		for (int i = 0; i < m_Emitter.Length; i++) {
			if (m_Emitter [i].Emitter_state == FEFriendBarrageEmitter.FEFriendBarrageEmitter_Type.ON) {
				m_Emitter [i].Emitter_state = FEFriendBarrageEmitter.FEFriendBarrageEmitter_Type.OFF;
			}
		}
	}

	//重新激活发射器的激活状态
	void NotifyActiveBarrage ()
	{
		for (int i = 0; i < m_Emitter.Length; i++) {
			// Only emitters that are OFF are switched ON, and their child barrages are then told
			// to restart; emitters already ON are left as they are.
			if (m_Emitter [i].Emitter_state == FEFriendBarrageEmitter.FEFriendBarrageEmitter_Type.OFF) {
				m_Emitter [i].Emitter_state = FEFriendBarrageEmitter.FEFriendBarrageEmitter_Type.ON;
				m_Emitter [i].NotifyBarragesRestart ();
			}
		}
	}

	void Update ()
	{
	}

	FEFriendBarrage GetEnableBarrage ()
	{
		GameObject go = null;
        go = AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager").Get("barrage");
        // An empty pool gives null here, and the caller then gets null instead of a component.
        if (go == null)
        {
			return null;
		}
		return go.GetComponent<FEFriendBarrage> ();
	}
}
