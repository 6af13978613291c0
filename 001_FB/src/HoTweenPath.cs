using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;

public class HoTweenPath : MonoBehaviour
{
    public EaseType easeType;
    
    //The time to complete the animation, in seconds
    public float time = 2;
    //loop time, -1 for Infinity
    public int loopTime = -1;
    
    /// <summary>
    /// Needs an HOPath on the same object. Loops restart from the path start, and -1 repeats
    /// forever.
    /// </summary>
    private void Start () 
	{
        //Initialize HOTween (if you don't added the HOTween_Initializer prefab to the scene)
        HOTween.Init(true, true, true);
        HOTween.To(transform, 
            		time, 
            		new TweenParms().Prop("position", GetComponent<HOPath>().MakePlugVector3Path().OrientToPath(Axis.X | Axis.Y | Axis.Z | Axis.W)).Loops(loopTime, LoopType.Restart).Ease(easeType)
		);
	}
}
