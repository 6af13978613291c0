using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens this object's localPosition along a path through the position objects' local x and y,
/// with z set to 0.
/// </summary>
public class PathHoTween : MonoBehaviour
{
	public GameObject[] position;

	public EaseType easeType;

	public bool isRelative;

	public PathType pathType = PathType.Curved;

	public float time = 2f;

	public int loopTime = -1;

	private List<Vector3> Points = new List<Vector3>();

	IEnumerator Start()
	{
		yield return Yielders.EndOfFrame;
	}

	void GetPoints()
	{
		for (int i = 0; i < position.Length; i++)
		{
			Points.Add(new Vector3(position[i].transform.localPosition.x, position[i].transform.localPosition.y, 0f));
		}
	}

	public void Play()
	{
		// Points are collected on the first Play and then kept, so later moves of the marker
		// objects are not picked up.
		if (Points.Count == 0)
		{
			Points.Clear();
			GetPoints();
		}
		PlugVector3Path plugVector3Path = new PlugVector3Path(Points.ToArray(), isRelative, pathType);
		HOTween.To(base.transform, time, new TweenParms().Prop("localPosition", plugVector3Path.OrientToPath()).Loops(loopTime, LoopType.Restart).Ease(easeType));
	}
}
