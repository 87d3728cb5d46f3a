// Stand-in for UnityEngine.WWW: a real HTTP request (or file:// read) finished when the constructor returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public float uploadProgress { get { return 1f; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		AssetBundle m_Bundle;
		bool m_BundleRead;

		public WWW(string url) : this(url, (byte[])null, (Hashtable)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Hashtable)null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
			: this(url, postData, headers == null ? null : new Hashtable(headers)) { }

		/// <summary>
		/// The request finishes inside the constructor and blocks the caller, unlike Unity, where
		/// it runs in the background; for that reason isDone and progress are fixed at done.
		/// </summary>
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			if (url.StartsWith("file://")) { ReadFile(); return; }
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Method = postData == null ? "GET" : "POST";
				req.ServicePoint.Expect100Continue = false;
				if (postData != null) req.ContentType = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (DictionaryEntry h in headers)
					{
						string k = h.Key.ToString(), v = h.Value == null ? "" : h.Value.ToString();
						if (string.Equals(k, "Content-Type", StringComparison.OrdinalIgnoreCase)) req.ContentType = v;
						else if (string.Equals(k, "User-Agent", StringComparison.OrdinalIgnoreCase)) req.UserAgent = v;
						else if (string.Equals(k, "Accept", StringComparison.OrdinalIgnoreCase)) req.Accept = v;
						else req.Headers[k] = v;
					}
				if (postData != null)
					using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse()) Read(res);
			}
			catch (WebException e)
			{
				HttpWebResponse res = e.Response as HttpWebResponse;
				if (res == null) { error = e.Message; return; }
				error = (int)res.StatusCode + " " + res.StatusDescription;
				using (res) Read(res);
			}
			catch (Exception e) { error = e.Message; }
		}

		void Read(HttpWebResponse res)
		{
			responseHeaders["STATUS"] = "HTTP/" + res.ProtocolVersion + " " + (int)res.StatusCode + " " + res.StatusDescription;
			foreach (string k in res.Headers.AllKeys) responseHeaders[k.ToUpperInvariant()] = res.Headers[k];
			using (Stream s = res.GetResponseStream())
			using (MemoryStream m = new MemoryStream())
			{
				s.CopyTo(m);
				bytes = m.ToArray();
			}
		}

		void ReadFile()
		{
			try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
			catch (Exception e) { error = e.Message; }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_BundleRead && bytes != null) m_Bundle = AssetBundle.Parse(bytes);
				m_BundleRead = true;
				return m_Bundle;
			}
		}

		public Texture2D texture
		{
			get
			{
				// Only the image size is read and no pixels are decoded, unlike Unity.
				Texture2D t = new Texture2D(2, 2);
				if (bytes != null) t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '-' || c == '_' || c == '.') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}

	public class WWWForm
	{
		readonly List<string> m_Names = new List<string>(), m_Files = new List<string>(), m_Types = new List<string>();
		readonly List<byte[]> m_Values = new List<byte[]>();
		readonly string m_Boundary = "stand-in-boundary-" + Guid.NewGuid().ToString("N");
		bool m_Multipart;

		public void AddField(string fieldName, string value) { Add(fieldName, Encoding.UTF8.GetBytes(value), null, "text/plain; charset=\"utf-8\""); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			m_Multipart = true;
			Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}

		void Add(string name, byte[] value, string file, string type) { m_Names.Add(name); m_Values.Add(value); m_Files.Add(file); m_Types.Add(type); }

		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream m = new MemoryStream();
				for (int i = 0; i < m_Names.Count; i++)
				{
					if (!m_Multipart)
					{
						Write(m, (i > 0 ? "&" : "") + WWW.EscapeURL(m_Names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_Values[i])));
						continue;
					}
					Write(m, "--" + m_Boundary + "\r\nContent-Type: " + m_Types[i] + "\r\nContent-disposition: form-data; name=\"" + m_Names[i] + "\""
						+ (m_Files[i] != null ? "; filename=\"" + m_Files[i] + "\"" : "") + "\r\n\r\n");
					m.Write(m_Values[i], 0, m_Values[i].Length);
					Write(m, "\r\n");
				}
				if (m_Multipart) Write(m, "--" + m_Boundary + "--\r\n");
				return m.ToArray();
			}
		}

		static void Write(MemoryStream m, string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
