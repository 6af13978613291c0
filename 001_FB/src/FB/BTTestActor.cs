/*
 * A behaviac agent that, on Awake, points the shared Workspace at the exported XML tree folder and
 * loads the FB_BT_TestActor tree as its current tree, then ticks that tree once per Update.
 */
using UnityEngine;

namespace FB
{
    public class BTTestActor : behaviac.Agent
    {
		public int Value1;
		
		public void Print(string Message)
		{
		}

		#region BehavicManager
		private string treePath = "FB_BT_TestActor";

		// Use this for initialization
		void Awake () {		
			InitBehavic();
			InitPlayer();
		}

		// Update is called once per frame
		void Update () {
			btexec();
		}

		void InitBehavic()
		{
			behaviac.Workspace.Instance.FilePath = FilePath;
			behaviac.Workspace.Instance.FileFormat = behaviac.Workspace.EFileFormat.EFF_xml;
		}

		void InitPlayer()
		{
			// If the load fails, btsetcurrent is skipped and this agent gets no current tree, with
			// nothing reported.
			if(btload(treePath))
			{			
				btsetcurrent(treePath);		//行为树内角色加载对应的行为树
			}
		}

		static string FilePath
		{
			get
			{
				string path = "/FBShare/Res/behaviac/exported";

				// Both Windows targets build an absolute path under Application.dataPath, while
				// every other platform gets a path relative to "Assets".
				if (Application.platform == RuntimePlatform.WindowsPlayer)
				{
					return Application.dataPath + path;
				}
				else if (Application.platform == RuntimePlatform.WindowsEditor)
				{
					return Application.dataPath + path;
				}
				else
				{
					return "Assets" + path;
				}
			}
		}
		#endregion
	}
}
