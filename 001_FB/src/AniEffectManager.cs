/*
 * Keeps effect GameObjects in a list that works as a queue and plays them one after another.
 * Callers add to the back or the front, then run PlayListAni as a coroutine. The coroutine takes
 * the front entry, finds the AniEffect on it or on a child and plays it. It then waits for that
 * effect's duration before taking the next entry, and it stops once the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AniEffectManager 
{
	public IList<GameObject> AniEffectQueue = new List<GameObject>();

	public int ClearAniEffectQueue()
	{
		int count = AniEffectQueue.Count;
		AniEffectQueue.Clear ();
		return count;
	}

	public int GetAniCount(){
		return AniEffectQueue.Count;
	}

	public void AddRearEffectQueue(GameObject anieffect)
	{
		AniEffectQueue.Add (anieffect);
	}

	public void InsertFrontEffectQueue(GameObject anieffect)
	{
		AniEffectQueue.Insert (0, anieffect);
	}

	public bool Contain(GameObject ani){
		return AniEffectQueue.Contains (ani);
	}

	/// <summary>
	/// This returns 0 both when ani is first and when it is absent, so a 0 alone does not show that
	/// ani is in the list.
	/// </summary>
	public int GetIndex(GameObject ani){
		int index = 0;
		if (Contain (ani)) {
			index = AniEffectQueue.IndexOf (ani);
		}
		return index;
	}

	/// <summary>
	/// This replaces the entry at index and does not shift the others, so index must be below the
	/// current count.
	/// </summary>
	public void InsertIndexOf(int index,GameObject anieffect){
		AniEffectQueue [index] = anieffect;
	}

	public GameObject Dequeue()
	{
		GameObject globj = null;
		if(null != AniEffectQueue && AniEffectQueue.Count>0)
			globj = AniEffectQueue[0];
		AniEffectQueue.RemoveAt(0);
		return globj;
	}

	public bool IsEmpty()
	{
		return (null == AniEffectQueue || AniEffectQueue.Count == 0);
	}

	public AniEffect GetEffect(GameObject go)
	{
		AniEffect aniEffect = go.GetComponent<AniEffect>();
		if(null == aniEffect)
			aniEffect = go.GetComponentInChildren<AniEffect>();
		
		if(null == aniEffect)
		{
			GameObject newgo = new GameObject("effect");
			newgo.transform.SetParent(go.transform);
			newgo.transform.localPosition = Vector3.zero;
			newgo.transform.localScale = Vector3.one;
			aniEffect = newgo.AddComponent<AniEffect>();
		}
		try{
			aniEffect.gameObject.SetActive(true);
		}catch{
			Debug.LogWarning(go.name+" is not exist effect");
		}
		return aniEffect;
	}

	public AniEffect PlayEffect(GameObject go, System.Action actionDone = null)
	{
		Debug.Log (" ---------->>> " + go);
		AniEffect aniEffect = GetEffect(go);
		if(null != aniEffect)
			aniEffect.Play(actionDone);
		else if(null != actionDone)
			actionDone();
		return aniEffect;
	}

	public IEnumerator PlayListAni()
	{
		// Waits one frame before the first effect plays.
		yield return 0;
		while(true)
		{
			if(!IsEmpty()){
				AniEffect effect = PlayEffect(Dequeue());
				// A duration of 0 still yields once, so each effect gets at least a frame before
				// the next one starts.
				if(null != effect)
					yield return new WaitForSeconds(effect.duration);
			}else{
				break;
			}
		}
	}
}
