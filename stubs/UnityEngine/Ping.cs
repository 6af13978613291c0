// Stand-in for the Unity engine: Ping. Only the loopback host answers (no network leaves 127.0.0.1): its time is
// measured by a real echo; any other address never answers, so time stays -1 once done.
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Ping
	{
		volatile bool m_Done;
		int m_Time = -1;

		public Ping(string address)
		{
			ip = address;
			IPAddress a;
			if (address == "localhost" || IPAddress.TryParse(address, out a) && IPAddress.IsLoopback(a))
				Task.Run(() =>
				{
					try
					{
						using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
						{
							System.Net.NetworkInformation.PingReply r = p.Send(IPAddress.Loopback, 1000);
							if (r.Status == System.Net.NetworkInformation.IPStatus.Success) m_Time = (int)r.RoundtripTime;
						}
					}
					catch (System.Exception) { }
					m_Done = true;
				});
			else m_Done = true;
		}

		public string ip { get; private set; }
		public bool isDone { get { return m_Done; } }
		public int time { get { return m_Done ? m_Time : -1; } }
		public void DestroyPing() { }
	}
}
