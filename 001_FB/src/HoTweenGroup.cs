/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

using Core = Holoville.HOTween.Core;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;


public class HoTweenGroup : MonoBehaviour {

}
