// Stand-in for the Unity engine (UnityEngine.Rendering): the blend factors the game names.
namespace UnityEngine.Rendering
{
	public enum BlendMode { SrcAlpha, OneMinusSrcAlpha }
}
