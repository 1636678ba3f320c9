// Stand-in for the Unity engine: WWW and WWWForm. Requests really go out over HTTP (GET, or POST
// with a body and headers) on a background thread, but only to this machine (localhost,
// 127.0.0.0/8, ::1) or to file:// URLs; any other host ends with an error, as it would on a
// machine without a network, and is never contacted.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's WWWForm, this stub has no AddField or data and only gives headers, whose
	/// content type is always form-urlencoded.
	/// </summary>
	public sealed class WWWForm
	{
		public Hashtable headers
		{
			get
			{
				var h = new Hashtable();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}
	}

	public sealed class WWW : YieldInstruction, IDisposable
	{
		const int MAX_REDIRECTS = 10;

		readonly string m_Url;
		readonly byte[] m_PostData;
		readonly Hashtable m_Headers;
		volatile bool m_Done;
		volatile bool m_Disposed;
		volatile float m_Progress;
		volatile HttpWebRequest m_Request;
		string m_Error;
		byte[] m_Bytes = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			m_Url = url;
			m_PostData = postData;
			m_Headers = headers;
			threadPriority = ThreadPriority.Normal;
			new Thread(_Run) { IsBackground = true, Name = "WWW" }.Start();
		}

		/// <summary>
		/// Unlike Unity, which keeps bundles cached by version, this stub ignores the version,
		/// caches nothing and starts a fresh download on each call.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		/// <summary>
		/// Unlike Unity, this value is only stored: the download thread runs at normal priority
		/// whatever is set.
		/// </summary>
		public ThreadPriority threadPriority { get; set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Progress; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// The downloaded image is not decoded: a blank texture.
		public Texture2D texture { get { return m_Done && m_Error == null ? new Texture2D() : null; } }

		// The download is not read as a bundle: a bundle that holds nothing.
		public AssetBundle assetBundle { get { return m_Done && m_Error == null ? new AssetBundle() : null; } }

		internal override bool keepWaiting { get { return !m_Done; } }

		public void Dispose()
		{
			m_Disposed = true;
			HttpWebRequest req = m_Request;
			if (req != null) req.Abort();
		}

		static bool _IsLocalHost(Uri uri)
		{
			IPAddress ip;
			string host = uri.Host.Trim('[', ']');
			return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) || (IPAddress.TryParse(host, out ip) && IPAddress.IsLoopback(ip));
		}

		void _Run()
		{
			try
			{
				Uri uri;
				if (!Uri.TryCreate(m_Url, UriKind.Absolute, out uri)) throw new IOException("Malformed URL: " + m_Url);
				if (uri.IsFile)
				{
					if (!File.Exists(uri.LocalPath)) throw new IOException("Couldn't open file " + uri.LocalPath);
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else
				{
					for (int redirect = 0; ; redirect++)
					{
						if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) throw new IOException("Unsupported protocol: " + uri.Scheme);
						if (!_IsLocalHost(uri)) throw new IOException("Could not resolve host: " + uri.Host);
						Uri next = _Request(uri);
						if (next == null) break;
						if (redirect >= MAX_REDIRECTS) throw new IOException("Too many redirects");
						uri = next;
					}
				}
			}
			catch (Exception e)
			{
				m_Error = m_Disposed ? "aborted" : e.Message;
			}
			finally
			{
				m_Request = null;
				m_Done = true;
			}
		}

		// Sends one request; hands back the address of a redirect, else null.
		Uri _Request(Uri uri)
		{
			var req = (HttpWebRequest)WebRequest.Create(uri);
			req.Proxy = null;
			req.AllowAutoRedirect = false;
			req.ServicePoint.Expect100Continue = false;
			m_Request = req;
			if (m_Disposed) throw new IOException("aborted");
			if (m_Headers != null)
			{
				foreach (DictionaryEntry h in m_Headers)
				{
					string name = h.Key.ToString(), value = h.Value == null ? "" : h.Value.ToString();
					switch (name.ToLowerInvariant())
					{
						case "content-type": req.ContentType = value; break;
						case "user-agent": req.UserAgent = value; break;
						case "accept": req.Accept = value; break;
						default: req.Headers[name] = value; break;
					}
				}
			}
			if (m_PostData != null)
			{
				req.Method = "POST";
				req.ContentLength = m_PostData.Length;
				using (Stream s = req.GetRequestStream()) s.Write(m_PostData, 0, m_PostData.Length);
			}
			HttpWebResponse res;
			try
			{
				res = (HttpWebResponse)req.GetResponse();
			}
			catch (WebException e)
			{
				res = e.Response as HttpWebResponse;
				if (res == null) throw;
			}
			using (res)
			{
				int code = (int)res.StatusCode;
				string location = res.Headers["Location"];
				if (code >= 300 && code < 400 && !string.IsNullOrEmpty(location)) return new Uri(uri, location);
				m_Bytes = _ReadAll(res);
				if (code >= 400) m_Error = code + " " + res.StatusDescription;
			}
			return null;
		}

		byte[] _ReadAll(HttpWebResponse res)
		{
			long length = res.ContentLength;
			var buffer = new byte[8192];
			var all = new MemoryStream();
			using (Stream s = res.GetResponseStream())
			{
				int n;
				while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
				{
					all.Write(buffer, 0, n);
					if (length > 0) m_Progress = Math.Min(0.99f, (float)all.Length / length);
				}
			}
			return all.ToArray();
		}
	}
}
