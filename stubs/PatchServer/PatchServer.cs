// Stand-in for the patch server, which is not here: serves the files of a folder (stubs/patch) over HTTP on 127.0.0.1.
// A channel's patchlist.json, when the folder has none, lists the files under <channel>/files/ (name, size, md5).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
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
			string files = Path.Combine(Path.GetDirectoryName(path), "files");
			if (path.StartsWith(m_Root) && (File.Exists(path) || (Path.GetFileName(path) == "patchlist.json" && Directory.Exists(files))))
			{
				byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : PatchList(files);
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

	static byte[] PatchList(string files)
	{
		return Encoding.UTF8.GetBytes("[" + string.Join(",", Directory.GetFiles(files, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(f =>
		{
			byte[] bytes = File.ReadAllBytes(f);
			return string.Format("{{\"filename\":\"{0}\",\"filesize\":{1},\"checksum1\":\"{2}\"}}", Path.GetRelativePath(files, f).Replace('\\', '/'), bytes.Length,
				Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant());
		})) + "]");
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}
