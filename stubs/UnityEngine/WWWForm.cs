// Stand-in for the Unity engine: WWWForm (url-encoded fields)
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine {
	public sealed class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public Dictionary<string, string> headers {
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data {
			get {
				StringBuilder b = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields) {
					if (b.Length > 0) b.Append('&');
					b.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
				}
				return Encoding.UTF8.GetBytes(b.ToString());
			}
		}
	}
}
