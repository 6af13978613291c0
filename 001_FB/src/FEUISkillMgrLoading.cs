/*
 * Awake registers this object as the static instance and hides it; setProgress forwards an integer
 * percentage to the slider.
 */
using UnityEngine;
using UnityEngine.UI;

// 技能系统预加载模块。
public class FEUISkillMgrLoading : MonoBehaviour {

	public static FEUISkillMgrLoading instance = null;

	public FEUISliderProgress slider;

	public void Awake () {
		instance = this;
		instance.gameObject.SetActive(false);
	}

	public void setProgress(int progress)
	{
		slider.UpdateProgressbar (progress);
	}

}
