// Stand-in for the Unity engine: WWW (real HTTP GET/POST; a request is done at the start of the frame after it
// was made: the frame waits for the answer, up to 10 s, so runs are repeatable)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public sealed class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();

		readonly string m_Url;
		Task<HttpResponseMessage> request;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		bool m_Done;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			m_Url = url;
			try {
				HttpRequestMessage msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) {
					msg.Content = new ByteArrayContent(postData);
					msg.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null) {
					foreach (KeyValuePair<string, string> h in headers) {
						if (msg.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) {
							msg.Content.Headers.Remove("Content-Type");
							msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						} else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				request = client.SendAsync(msg);
			} catch (Exception e) {
				m_Error = e.Message;
			}
			pending.Add(this);
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text {
			get {
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}
		public void Dispose() { }

		void Finish() {
			if (m_Done) return;
			if (request != null) {
				try {
					if (!request.Wait(TimeSpan.FromSeconds(10))) m_Error = "Request timeout";
					else {
						HttpResponseMessage r = request.Result;
						m_Bytes = r.Content.ReadAsByteArrayAsync().Result;
						foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in r.Content.Headers) m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						m_Headers["STATUS"] = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) {
					Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
					m_Error = inner.Message;
				}
			}
			m_Done = true;
		}

		internal static void CompletePending() {
			if (pending.Count == 0) return;
			WWW[] all = pending.ToArray();
			pending.Clear();
			foreach (WWW w in all) w.Finish();
		}

		internal static void Reset() { pending.Clear(); }

	}
}
