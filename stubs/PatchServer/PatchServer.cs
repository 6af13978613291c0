// Stand-in for the patch server, which is not here: serves the files of a folder (stubs/patch) over HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Threading;

public class PatchServer : IDisposable
{
	readonly HttpListener m_Listener = new HttpListener();
	readonly string m_Root;

	public PatchServer(string root, int port)
	{
		m_Root = Path.GetFullPath(root) + Path.DirectorySeparatorChar;
		m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = m_Listener.GetContext(); }
			catch (Exception) { return; }
			string path = Path.GetFullPath(m_Root + Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
			if (path.StartsWith(m_Root) && File.Exists(path))
			{
				byte[] bytes = File.ReadAllBytes(path);
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			else
			{
				context.Response.StatusCode = 404;
			}
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}
