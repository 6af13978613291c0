using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random helpers built on UnityEngine.Random: percentage checks, weighted index picks, a random
/// horizontal direction, and random element or index selection.
/// </summary>
public static class RandomEx {
	/// <summary>
	/// 指定した確率[%]で成功するか
	/// </summary>
	public static bool Percent( float percent ){
		float r = UnityEngine.Random.Range(0f, 100f);
		return 0 < percent && r <= percent;
	}

	/// <summary>
	/// 最初の%比較成功時点の添字を返す(Unity名前空間衝突回避の為のOverride)
	/// </summary>
	public static int Range(params float[] percents){
		// Works on a copy because each entry is overwritten with its running total. The draw is
		// capped at 100: for weights 30 and 50, r falls in 0–80. An r of 45 skips index 0 because
		// 45 > 30, then the total of 80 selects index 1. Length is returned when no entry matches.
		float[] values = (float[])percents.Clone();
		float maximum = Mathf.Min(values.Sum(), 100f);
		
		
		float r = UnityEngine.Random.Range(0f, maximum);
		for (int i = 0; i < values.Length; i++) {
			if (0 < values[i] && r <= values[i]){
				return i;
			}
			if (i < values.Length -1) {
				values[i+1] += values[i];
			}
		}
		
		return values.Length;
	}

	/// <summary>
	/// 指定されたパーセンテージで抽選
	/// </summary>
	/// <param name="percents">Percents.</param>
	public static int FixedRange (params float[] percents){
		float[] cloneArr = (float[])percents.Clone();

		// Bucket i covers the range above the previous running total up to its own total. Weights
		// 20, 30 and 50 with r = 35 give index 1.
		float max = Mathf.Max (0, cloneArr.Sum ());
		float r = UnityEngine.Random.Range (0f, max);

		for (int i = 0; i < cloneArr.Length; i++) {
			if (i > 0) {
				//前回の値との差が当抽選%
				cloneArr [i] = cloneArr [i - 1] + cloneArr [i];
			}
			if ( (i>0?cloneArr[i-1]:0 )< r && r <= cloneArr [i]) {
				return i;
			}
		}
		return cloneArr.Length;
	}
	
	/// <summary>
	/// 水平方向へ360度のランダムなベクトル
	/// </summary>
	public static Vector3 Direction(){
		float yaw = UnityEngine.Random.Range(0f, 360f);
		return FB.VectorEx.FromYaw( yaw );
	}

	/// <summary>
	/// 渡したListからランダムで要素を選択する
	/// </summary>
	public static T Select<T>( List<T> list ){
		if( list.Count == 0 ){
			return default(T);
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// 渡した配列からランダムで要素を選択する
	/// </summary>
	public static T Select<T>( T[] array ){
		if( array.Length == 0 ){
			return default(T);
		}
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

	/// <summary>
	/// 渡した配列から、渡したインデックスと同じ添字を除いたランダムIndexを返す
	/// </summary>
	/// <param name="array">配列</param>
	/// <param name="currentIndex">選らばない要素のindex</param>
	public static int SelectNewIndex<T>( T[] array, int currentIndex ){
		int index = 0;
		// Draws again until the index differs, except with a single element, where index 0 comes
		// back even if it equals currentIndex.
		do{
			index = UnityEngine.Random.Range(0, array.Length);
		}while( currentIndex == index && array.Length > 1 );
		return index;
	}
}
