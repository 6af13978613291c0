// Stand-in for the behaviac behaviour-tree runtime: Agent, Workspace and EBTStatus. Exported trees are not
// interpreted here: loading one is reported as failed (missing, or not runnable), never faked.
using System.IO;
using UnityEngine;

namespace behaviac
{
	public enum EBTStatus
	{
		BT_INVALID,
		BT_SUCCESS,
		BT_FAILURE,
		BT_RUNNING
	}

	public class Workspace
	{
		public enum EFileFormat
		{
			EFF_xml = 1
		}

		static Workspace s_Instance;

		public static Workspace Instance
		{
			get { return s_Instance ?? (s_Instance = new Workspace()); }
		}

		public string FilePath { get; set; }
		public EFileFormat FileFormat { get; set; }
	}

	public class Agent : MonoBehaviour
	{
		public bool btload(string relativePath)
		{
			string path = Path.Combine(Workspace.Instance.FilePath ?? "", relativePath + ".xml");
			if (!File.Exists(path))
				Debug.LogError("behaviac: behaviour tree not found: " + path);
			else
				Debug.LogError("behaviac: behaviour trees are not run by this stand-in: " + path);
			return false;
		}

		/// <summary>An inactive agent is not ticked.</summary>
		public void SetActive(bool value)
		{
			enabled = value;
		}

		public void btsetcurrent(string relativePath)
		{
		}

		/// <summary>Ticks the current tree; without a loaded tree the status is BT_INVALID.</summary>
		public EBTStatus btexec()
		{
			return EBTStatus.BT_INVALID;
		}
	}
}
