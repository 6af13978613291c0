// Stand-in for the SDK maker's sign-in validation service (the client posts its SAUTH_JSON there): an HTTP endpoint
// on 127.0.0.1 that answers {"code":200,"aid","username":"<sdkuid>@…"} for a session the SDK stand-in issued to that
// sdkuid, and {"code":401} for any other.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public class SignIn : IDisposable
{
	public readonly int port;
	readonly HttpListener m_Listener = new HttpListener();

	public SignIn(int port)
	{
		this.port = port;
		m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public string Url
	{
		get { return "http://127.0.0.1:" + port + "/lh01/gb/sauth"; }
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = m_Listener.GetContext(); }
			catch (Exception) { return; }
			JObject reply;
			try
			{
				JObject body = JObject.Parse(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
				string sdkuid = (string)body["sdkuid"];
				int aid = ZenvalorSDK.Issued(sdkuid, (string)body["sessionid"]);
				reply = aid > 0 ? new JObject { ["code"] = 200, ["aid"] = aid, ["username"] = sdkuid + "@sdk" } : new JObject { ["code"] = 401 };
			}
			catch (Exception)
			{
				reply = new JObject { ["code"] = 400, ["subcode"] = 1 };
			}
			Console.WriteLine("sign-in: " + reply.ToString(Newtonsoft.Json.Formatting.None));
			byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None));
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}
