/*
 * Holds two inspector lists, target objects and tween parameters, and declares no methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Core = Holoville.HOTween.Core;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class HoTweenHelp : MonoBehaviour
{
	public List<GameObject> targets;

	public List<TweenParms> tween_params;

}
