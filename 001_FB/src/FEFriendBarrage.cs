/*
 * Moves one pooled barrage text to the left at speed units per second while translation is on, and
 * returns its object to the PoolManager "barrage" pool once its local x passes -2500.
 */
using UnityEngine;
using UnityEngine.UI;

public class FEFriendBarrage : MonoBehaviour
{
	public Text txt_barrage;//弹幕内容
	public float speed;//运动速度
	private bool m_Enable_Translate;//是否开启运动
	private bool m_Enable_Recovery;//是否回收对象

	public bool EnableTranslate {
		get { return m_Enable_Translate; }
		set { m_Enable_Translate = value; }
	}

	public bool EnableRecovery {
		get { 
			// Reading this property also stops translation once x passes -2500, so Update releases
			// the object once and then clears the flag.
			if(transform.localPosition.x < -2500) {
				m_Enable_Recovery = true;
				EnableTranslate = false;
			}
			return m_Enable_Recovery; 
		}
		set { m_Enable_Recovery = value; }
	}

	void Update ()
	{
		if (EnableTranslate) {
			Translate ();
		}
		if (EnableRecovery) {
            //弹幕平移动画结束，则回收对象
            AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager").Release("barrage", this.gameObject);
			EnableRecovery = false;
		}
	}

	public void ReSet ()
	{
		gameObject.transform.localPosition = Vector3.zero;
		EnableRecovery = false;
	}

	//和服用一个弹幕类，重新激活
	public void Restart ()
	{
			if (this.gameObject.activeSelf && EnableTranslate) {
			}
	}

	void Translate ()
	{
		transform.Translate (new Vector3 (-Time.deltaTime * speed, 0, 0));
	}
}
