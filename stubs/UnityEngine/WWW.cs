// Stand-in for the Unity engine: WWW (real HTTP GET; a request is done at the start of the frame after it
// was made: the frame waits for the answer, up to 10 s, so runs are repeatable)
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public sealed class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();

		Task<HttpResponseMessage> request;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		bool m_Done;

		public WWW(string url) {
			try {
				request = client.GetAsync(url);
			} catch (Exception e) {
				m_Error = e.Message;
			}
			pending.Add(this);
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Error; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		void Finish() {
			if (m_Done) return;
			if (request != null) {
				try {
					if (!request.Wait(TimeSpan.FromSeconds(10))) m_Error = "Request timeout";
					else {
						HttpResponseMessage r = request.Result;
						m_Bytes = r.Content.ReadAsByteArrayAsync().Result;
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
