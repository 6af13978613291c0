/*
 * Plays a rank badge animation over stages 1 to 6. StarDict gives each stage's star capacity,
 * InitStarDict the star count set when the stage number drops, and RankNameDict the displayed
 * name. Awake starts at stage 6 with 2 stars and plays the intro. The click handlers run PlayAni
 * or PlayMultiAni, which move the star count one step, detect a stage change, and let PlayRankAni
 * swap the stage, icon and stars. Each step returns how long to wait, and the coroutines yield
 * that time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class GameResultRankAni : MonoBehaviour
{
	public GameObject SelfObj;
	public Image afterRankImg;
	public Image beforeRankImg;
	
	public Text rankName;
	public GameObject[] starImgs; //0-7
	
	public Animator bodyAnimator;
	public Animator starBodyAnimator;
	public Animator[] starAnimator;
	public Animator rankAnimator;
	
	public GameObject[] starOnEffect; //0-7
	public GameObject[] starOffEffect; //0-7
	
	private int stage;
	private int star;
	private int icon; //0-7
	
	private Dictionary<int, int> StarDict;
	private Dictionary<int, int> InitStarDict;
	private Dictionary<int, string> RankNameDict;
	
	/// <summary>
	/// Keys are 1 to 6 only, so any lookup with a stage outside that range throws
	/// KeyNotFoundException.
	/// </summary>
	public GameResultRankAni()
	{
		StarDict = new Dictionary<int, int>()
		{
			{6, 3}, {5, 4}, {4, 4},
			{3, 5}, {2, 5}, {1, 5},
		};
		
		InitStarDict = new Dictionary<int, int>()
		{
			{6, 0}, {5, 1}, {4, 1},
			{3, 1}, {2, 1}, {1, 3},
		};

		RankNameDict = new Dictionary<int, string>()
		{
			{6, "新秀"}, {5, "职业"}, {4, "大联盟"},
			{3, "全明星"}, {2, "璀璨冠军"}, {1, "名人殿堂"},
		};
	}
	
	void Awake()
	{
		stage = 6; //1-6
		star = 2; //-1 - 5
		icon = 1; //0 - 7
		ShowCurrentRank();      
	}
	
	public string GetRankName()
	{
		return RankNameDict[stage];
	}

	public Sprite LoadSprite(string path)
	{
		return null;
	}
	
	public void ShowCurrentRank()
	{
		rankName.text = GetRankName();
		afterRankImg.sprite = LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_b_{0}.png",icon));
		beforeRankImg.sprite = LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_b_{0}.png",icon));
		SelfObj.SetActive(true);
		SetTrigger(bodyAnimator, "in");
		StartCoroutine(ResetStarBody());
	}
	
	/// <summary>
	/// Shows the first StarDict[stage] star animators and hides the rest, then after 1 second lets
	/// ResetStar fire their triggers.
	/// </summary>
	IEnumerator ResetStarBody()
	{
		int length = starAnimator.Length;
		
		for (int i = 0; i < length; i++)
		{
			Animator animator = starAnimator[i];
			
			if (i < StarDict[stage])
			{
				animator.gameObject.SetActive(true);
			}
			else
			{
				animator.gameObject.SetActive(false);
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		ResetStar();
	}
	
	/// <summary>
	/// Among the visible stars, a star below the count fires "on" only if its starImgs entry is
	/// active. A star at or above the count fires "off" only if its entry is inactive.
	/// </summary>
	public void ResetStar()
	{
		int length = starAnimator.Length;
		
		for (int i = 0; i < length; i++)
		{
			Animator animator = starAnimator[i];
			
			if (i < StarDict[stage])
			{
				animator.gameObject.SetActive(true);
				
				if (i < star)
				{
					if(starImgs[i].gameObject.activeSelf)
					{
						SetTrigger(animator, "on");
					}
				}
				else
				{
					if(!starImgs[i].gameObject.activeSelf)
					{

						SetTrigger(animator, "off");
					}
				}
			}
			else
			{
				animator.gameObject.SetActive(false);
			}
		}
	}
	
	public void OnClickUp()
	{
		StartCoroutine(PlayAni(1));
	}
	
	public void OnClickUpTwo()
	{
		
		StartCoroutine(PlayMultiAni(new[] {1, 1}));
	}
	
	public void OnClickUpThree()
	{
		StartCoroutine(PlayMultiAni(new[] {1, 1, 1}));
	}
	
	public void OnClickDown()
	{
		StartCoroutine(PlayAni(-1));
	}
	
	/// <summary>
	/// After one step the star count is clamped to between -1 and the stage capacity. At stage 6
	/// with capacity 3, going from 2 stars to 3 reaches capacity, so the stage becomes 5 with
	/// InitStarDict[5] = 1 star. At stage 5 with 0 stars, a step down gives -1, so the stage
	/// becomes 6 with 3 - 1 = 2 stars.
	/// </summary>
	IEnumerator PlayAni(int s)
	{
		ResetStarEffect();
		yield return new WaitForSeconds(0.5f);

		yield return new WaitForSeconds(PlayStarAni(s));
		
		star += s;
		if (star < 0)
		{
			star = -1;
		}
		if (star > StarDict[stage])
		{
			star = StarDict[stage];
		}
		
		int aniType = 0;//0为阶段不变 1为阶段上升 2为阶段下降
		if (star < 0 && stage < 6)
		{
			aniType = 1;
		}
		else if (star == StarDict[stage] && stage > 1)
		{
			aniType = 2;
		}
		
		if (aniType > 0)
		{
			//星星开始特效提示
			yield return new WaitForSeconds(0.60f);
			ResetStarEffect(); //关闭每一个特效
		}
		
		//等待 0.2s 如果阶段上升或者下降 等待 1s
		yield return new WaitForSeconds(PlayRankAni(aniType));
		//阶段星星小面板出来
		if (aniType == 1)
		{
			SetTrigger(starBodyAnimator, "nextOut");
		}
		else if(aniType == 2)
		{
			SetTrigger(starBodyAnimator, "prevOut");
		}
		
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Like PlayAni, but it waits 1 second at the start, clamps only at the top, and adds a 0.5
	/// second wait only after a stage change.
	/// </summary>
	IEnumerator PlayMultiAni(int[] s)
	{
		ResetStarEffect();
		yield return new WaitForSeconds(1f);

	    
		
		for (int i = 0; i < s.Length; i++)
		{
			yield return new WaitForSeconds(PlayStarAni(s[i]));
			
			star += s[i];
			if (star > StarDict[stage])
			{
				star = StarDict[stage];
			}
			
			int aniType = 0;//0为阶段不变 1为阶段上升 2为阶段下降
			if (star < 0 && stage < 6)
			{
				aniType = 1;
			}
			else if (star == StarDict[stage] && stage > 1)
			{
				aniType = 2;
			}
			
			if (aniType > 0)
			{
				//星星开始特效提示
				yield return new WaitForSeconds(0.6f);
				ResetStarEffect(); //关闭每一个特效
			} 
			
			//等待 0.2s 如果阶段上升或者下降 等待 1s
			yield return new WaitForSeconds(PlayRankAni(aniType));
			//阶段星星小面板出来
			if (aniType == 1)
			{
				SetTrigger(starBodyAnimator, "nextOut");
				yield return new WaitForSeconds(0.5f);
			}
			else if(aniType == 2)
			{
				SetTrigger(starBodyAnimator, "prevOut");
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	
	/// <summary>
	/// "On" animates the star at index star, the next unlit one, and "off" animates index star - 1,
	/// the last lit one. With 2 stars these are indices 2 and 1. It returns 0.1 when a star is
	/// animated and 0 when the index is negative, as for "off" at 0 stars.
	/// </summary>
	public float PlayStarAni(int s)
	{
		//s -1 or 1
		string type = String.Empty;
		int i = star;
		if (s == 1)
		{
			type = "on";
		}
		else
		{
			type = "off";
			i = star - 1;
		}
		
		if (!string.IsNullOrEmpty(type) && i >= 0)
		{
			Animator animator = starAnimator[i];
			
			SetTrigger(animator, type);

			if (type == "on")
			{
				starOnEffect[i].SetActive(true);
				starOffEffect[i].SetActive(false);
			}
			else if(type == "off")
			{
				starOnEffect[i].SetActive(false);
				starOffEffect[i].SetActive(true);
			}
		    return 0.1f;
		    
		}

        return 0f;
	}
	
	/// <summary>
	/// Returns 1 second on a stage change and 0.2 otherwise. afterRankImg is set before the stage
	/// changes and beforeRankImg after it, and the icon always moves opposite to the stage number.
	/// ResetStar then redraws the stars for the new capacity.
	/// </summary>
	public float PlayRankAni(int aniType)
	{
		if (aniType > 0)
		{
			afterRankImg.sprite = LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_b_{0}.png",icon));
			//阶段变化动画-改动阶段
			
			string type = string.Empty;
			if (aniType == 1)
			{
				//阶段+1
				stage += 1;
				icon -= 1;
				star = StarDict[stage] - 1;
				SetTrigger(starBodyAnimator, "prevIn");
				type = "down";
			}
			else if (aniType == 2)
			{
				//阶段-1
				stage -= 1;
				icon += 1;
				star = InitStarDict[stage];
				SetTrigger(starBodyAnimator, "nextIn");
				type = "up";
			}
			
			beforeRankImg.gameObject.SetActive(false);
			rankName.text = GetRankName();
			beforeRankImg.sprite = LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rank/rank_b_{0}.png",icon));

			SetTrigger(rankAnimator, type);
			ResetStar();
			return 1f;
		}

        return 0.2f;
    }
	
	/// <summary>
	/// Turns off every on and off star effect.
	/// </summary>
	public void ResetStarEffect()
	{
		for (int i = 0; i < starOnEffect.Length; i++)
		{
			starOnEffect[i].SetActive(false);
		}

		for (int i = 0; i < starOffEffect.Length; i++)
		{
			starOffEffect[i].SetActive(false);
		}
	}


	public void SetTrigger(Animator ani, string name)
	{
		ani.SetTrigger(name);
	}
}
