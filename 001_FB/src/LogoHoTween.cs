using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Moves this object along a path through the local positions of the position images and raises
/// complete when the tween ends. Start waits for the end of the first frame before it collects the
/// points, so Play must be called after that.
/// </summary>
public class LogoHoTween : MonoBehaviour
{
	[SerializeField]
	public UnityEvent complete;
	public Canvas canvas;

	public Image[] position;

	public EaseType easeType;

	public bool isRelative;

	public PathType pathType = PathType.Curved;

	public float time = 2f;

	public int loopTime = -1;

	private List<Vector3> Points = new List<Vector3>();

	private void Awake()
	{

	}

	private IEnumerator Start()
	{
		yield return Yielders.EndOfFrame;

		GetPoints();
	}

	private void GetPoints()
	{
		for (int i = 0; i < position.Length; i++)
		{
			Points.Add(new Vector3(position[i].transform.localPosition.x, position[i].transform.localPosition.y, 0f));
		}
	}

	public void Play()
	{
		PlugVector3Path plugVector3Path = new PlugVector3Path(Points.ToArray(), isRelative, pathType);
		// OrientToPath also turns the object to face along the path; with the default loopTime of
		// -1 the tween repeats forever.
		HOTween.To(base.transform, time, new TweenParms().Prop("localPosition", plugVector3Path.OrientToPath()).Loops(loopTime, LoopType.Restart).Ease(easeType).OnComplete(OnComplete));
	}

	private void OnComplete()
	{
		complete.Invoke();
		Debug.Log("结束了");
	}
}
