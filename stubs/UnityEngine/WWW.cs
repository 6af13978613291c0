// Stand-in for the Unity engine: WWW and WWWForm. file:// URLs and plain paths read real files; http(s) goes out for
// real, to the loopback host only (any other host is answered with the engine's "cannot resolve" error).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		/// <summary>
		/// In this stub requests give up after 30 seconds and report "Request timeout", while
		/// Unity's WWW sets no timeout of its own.
		/// </summary>
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		AssetBundle m_Bundle;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(url, postData, headers));
		}

		/// <summary>
		/// The version is ignored and nothing is cached here, so every call downloads again; Unity
		/// reuses a cached bundle whose version matches.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri;
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) m_Bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
				else if (Path.IsPathRooted(url) && !url.Contains("://")) m_Bytes = File.ReadAllBytes(url);
				else if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) m_Error = "<url> malformed";
				else if (!uri.IsLoopback) m_Error = "Cannot resolve destination host";
				else
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
					if (postData != null) req.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					if (postData != null && (headers == null || !headers.ContainsKey("Content-Type")))
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (HttpResponseMessage resp = await s_Http.SendAsync(req))
					{
						m_Bytes = await resp.Content.ReadAsByteArrayAsync();
						if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (FileNotFoundException) { m_Error = "Couldn't open file " + url; }
			catch (DirectoryNotFoundException) { m_Error = "Couldn't open file " + url; }
			catch (HttpRequestException e) { m_Error = e.Message; }
			catch (TaskCanceledException) { m_Error = "Request timeout"; }
			catch (Exception e) { m_Error = e.Message; }
			m_Done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Unity reports the fraction already downloaded; this stub jumps straight from 0 to 1 when
		/// the fetch ends.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Error == null) { m_Bundle = AssetBundle.LoadFromMemory(m_Bytes); m_Bundle.name = Path.GetFileNameWithoutExtension(url); }
				return m_Bundle;
			}
		}
		public Texture2D texture { get { Texture2D t = new Texture2D(); t.LoadImage(bytes); return t; } }
		public override bool keepWaiting { get { return !m_Done; } }
		/// <summary>
		/// Empty here, so a running fetch is not stopped; Unity's Dispose aborts the request and
		/// frees its data.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		/// <summary>
		/// The encoding argument is ignored and text is always escaped as UTF-8, whereas Unity
		/// escapes with the encoding it is given.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return s == null ? null : WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
		readonly List<string[]> m_Files = new List<string[]>();
		readonly string m_Boundary = "----UnityForm" + Guid.NewGuid().ToString("N");

		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
			m_Files.Add(new[] { fileName ?? "file.dat", mimeType ?? "application/octet-stream" });
		}
		bool Multipart { get { return m_Files.Exists(f => f != null); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				for (int i = 0; i < m_Fields.Count; i++)
				{
					KeyValuePair<string, byte[]> f = m_Fields[i];
					byte[] head;
					if (!Multipart)
						head = Encoding.UTF8.GetBytes((i > 0 ? "&" : "") + WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.Value)));
					else
					{
						string h = "--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"";
						if (m_Files[i] != null) h += "; filename=\"" + m_Files[i][0] + "\"\r\nContent-Type: " + m_Files[i][1];
						head = Encoding.UTF8.GetBytes(h + "\r\n\r\n");
					}
					ms.Write(head, 0, head.Length);
					if (Multipart) { ms.Write(f.Value, 0, f.Value.Length); ms.Write(Encoding.ASCII.GetBytes("\r\n"), 0, 2); }
				}
				if (Multipart) { byte[] end = Encoding.ASCII.GetBytes("--" + m_Boundary + "--\r\n"); ms.Write(end, 0, end.Length); }
				return ms.ToArray();
			}
		}
	}
}
