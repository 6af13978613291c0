using UnityEngine;
using LuaFramework;

/// <summary>
/// UI关联类，每个UI需对应一个实例
/// </summary>
public class UIContext : Context
{
    /// <summary>
    /// 打开、关闭行为
    /// </summary>
    public FEWinBehaviour m_Behaviour;

    /// <summary>
    /// 加载UI的路径
    /// </summary>
    public string LoadPath;

    /// <summary>
    /// 右侧助手UIContext
    /// </summary>
    public UIContext[] contexts;

    /// <summary>
    /// 可能出现的位置
    /// </summary>
    private string[] paths;

    /// <summary>
    /// 可以出现的位置之一
    /// </summary>
    private string path;

    public float deadTime;
    private UIDateEvent deadevent;

    public int ID;

    /// <summary>
    /// UI管理实例
    /// </summary>
    /// <param name="_ID">UIContext 的 ID(UIContext对应一个实例)</param>
    /// <param name="_Loadpath">UI加载路径</param>
    /// <param name="_paths">UI挂载节点</param>
    /// <param name="minute"> deadTime 默认为0，</param> 
    /// <param name="_contexts">右侧助手UIContext</param>
    public UIContext(int _ID, string _Loadpath, string[] _paths, float minute = 0, UIContext[] _contexts = null)
	{
        this.ID = _ID;
		LoadPath = _Loadpath;
		paths = _paths;
		deadTime = minute;
		contexts = _contexts;
	}

	public bool OnPeek {
		get {
			// Logs both paths on every read; true when this LoadPath equals the current context's.
			Debug.Log (UIContextMgr.GetCurrentUIContext ().LoadPath + " --- " + LoadPath);
			return UIContextMgr.GetCurrentUIContext ().LoadPath.Equals (LoadPath);
		}
	}

	/// <summary>
	/// 获取UI名称
	/// </summary>
	public string name
	{
		get
		{
			// Example: "UI/Prefabs/Bag.prefab" gives "Bag". The file name must contain a '.', or
			// Substring throws.
			string name = LoadPath.Substring(LoadPath.LastIndexOf('/') + 1);
			return name.Substring(0, name.LastIndexOf('.'));
		}
	}

	/// <summary>
	/// 获取挂接点
	/// </summary>
	public Transform root{
		get{
			GameObject root = null;
			// The first path that GameObject.Find resolves wins and is remembered in path. Find
			// only sees active objects, and null is returned when none resolves.
			for(int i = 0; i < paths.Length; ++i){
				root = GameObject.Find(paths[i]);
				if(root != null){
					path = paths[i];
					return root.transform;
				}
			}
			return null;
		}
	}

	public override string ToString()
	{
		// Reads paths[0], so at least one path is required.
		return string.Format("Name:{0},LoadPath:{1},Path:{2},EndTiem:{3},WinBehaviour:{4},ID:{5}",
			name, LoadPath, paths[0],deadTime, m_Behaviour,ID);
	}
}
