// Stand-in for the online high-score server: an HTTP server on 127.0.0.1 that keeps in memory the scores
// and game stats sent to it and answers the top-score query with alternating name and score lines, best first.
//   GET scores?count=N&diff=D&ver=V&theme=T&type=K   K: 0 all time, 1 this week, 2 today
//   GET submit?name=..&score=..&diff=D&ver=V&theme=T
//   GET stats?row=..&column=..&diff=D&ver=V&theme=T
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class HighScoreServer {
	public string url;

	// Each request kept as its parameters, with "time" (UTC, ISO) added.
	public readonly List<Dictionary<string, string>> scores = new List<Dictionary<string, string>>();
	public readonly List<Dictionary<string, string>> stats = new List<Dictionary<string, string>>();

	HttpListener listener;
	Thread thread;

	public static HighScoreServer Start() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		HighScoreServer server = new HighScoreServer();
		server.url = string.Format("http://127.0.0.1:{0}/", port);
		server.listener = new HttpListener();
		server.listener.Prefixes.Add(server.url);
		server.listener.Start();
		server.thread = new Thread(server.Serve);
		server.thread.IsBackground = true;
		server.thread.Start();
		return server;
	}

	public void Stop() {
		listener.Close();
	}

	void Serve() {
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return; // closed
			}
			string answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(context.Request.Url.Query));
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static Dictionary<string, string> Record(NameValueCollection query) {
		Dictionary<string, string> entry = new Dictionary<string, string>();
		foreach (string key in query.AllKeys) {
			if (key != null) {
				entry[key] = query[key];
			}
		}
		entry["time"] = DateTime.UtcNow.ToString("o");
		return entry;
	}

	string Answer(string path, NameValueCollection query) {
		lock (this) {
			switch (path) {
			case "submit":
				scores.Add(Record(query));
				Console.WriteLine("[high-score server] score {0} for {1} ({2}, difficulty {3}, version {4})",
					query["score"], query["name"], query["theme"], query["diff"], query["ver"]);
				return "OK";
			case "stats":
				stats.Add(Record(query));
				Console.WriteLine("[high-score server] game stats: row {0}, column {1} ({2}, difficulty {3})",
					query["row"], query["column"], query["theme"], query["diff"]);
				return "OK";
			case "scores":
				return TopScores(query);
			}
			return null;
		}
	}

	string TopScores(NameValueCollection query) {
		DateTime today = DateTime.UtcNow.Date;
		DateTime from = DateTime.MinValue;
		if (query["type"] == "1") {
			from = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
		} else if (query["type"] == "2") {
			from = today;
		}
		int count;
		if (!int.TryParse(query["count"], out count)) {
			count = 10;
		}
		IEnumerable<Dictionary<string, string>> rows = scores
			.Where(s => s.GetValueOrDefault("theme") == query["theme"] && s.GetValueOrDefault("diff") == query["diff"]
				&& s.GetValueOrDefault("ver") == query["ver"] && DateTime.Parse(s["time"]).ToUniversalTime() >= from)
			.OrderByDescending(s => { int v; int.TryParse(s.GetValueOrDefault("score"), out v); return v; })
			.Take(count);
		return string.Join("\n", rows.Select(s => s.GetValueOrDefault("name") + "\n" + s.GetValueOrDefault("score")));
	}
}
