// Stand-in for the game's ranking server (its PHP and text files): a small HTTP server on 127.0.0.1
// only, started in-process by the caller. It serves the current and the previous top score as text
// (the score, then "\r\n", as SNSRankng reads the first line), and takes the score posts
// (score, userID, platform): a posted score higher than the current top becomes the new top.
// Requests are handled one at a time on one thread, bodies are capped, and Dispose stops it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public sealed class RankingServer : IDisposable
	{
		const int MaxBody = 64 * 1024;
		const string PostPath = "/Tamarun/php/test2.php", NowTopPath = "/Tamarun/php/Ranking.txt", PrevTopPath = "/Tamarun/php/PrevTop.txt";

		public sealed class ScorePost
		{
			public string score, userID, platform;
		}

		readonly object gate = new object();
		readonly HttpListener listener = new HttpListener();
		readonly List<ScorePost> posts = new List<ScorePost>();
		Thread thread;
		bool disposed;
		long nowTop, prevTop;

		/// <summary>port 0: a free one. The tops start at the given scores.</summary>
		public RankingServer(int port = 0, long nowTop = 0, long prevTop = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			this.nowTop = nowTop;
			this.prevTop = prevTop;
			listener.Prefixes.Add(BaseUrl + "/");
		}

		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
		/// <summary>SNSRankng.url: where scores are posted.</summary>
		public string PostUrl { get { return BaseUrl + PostPath; } }
		/// <summary>SNSRankng.textNowTopUrl: the current top score.</summary>
		public string NowTopUrl { get { return BaseUrl + NowTopPath; } }
		/// <summary>SNSRankng.textPrevTopUrl: the previous period's top score.</summary>
		public string PrevTopUrl { get { return BaseUrl + PrevTopPath; } }

		public long NowTop { get { lock (gate) return nowTop; } set { lock (gate) nowTop = value; } }
		public long PrevTop { get { lock (gate) return prevTop; } set { lock (gate) prevTop = value; } }

		/// <summary>The score posts received, in order.</summary>
		public ScorePost[] Posts { get { lock (gate) return posts.ToArray(); } }

		public RankingServer Start()
		{
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "RankingServer" };
			thread.Start();
			return this;
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			if (listener.IsListening) listener.Stop();
			listener.Close();
			if (thread != null) thread.Join(5000);
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				try { Handle(context); }
				catch (Exception) { }
				finally { context.Response.Close(); }
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			int status = 200;
			string body;
			if (request.HttpMethod == "GET" && path == NowTopPath) body = NowTop + "\r\n";
			else if (request.HttpMethod == "GET" && path == PrevTopPath) body = PrevTop + "\r\n";
			else if (request.HttpMethod == "POST" && path == PostPath) body = TakePost(ReadForm(request), out status);
			else { status = 404; body = "Not Found"; }
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		string TakePost(Dictionary<string, string> form, out int status)
		{
			var post = new ScorePost();
			form.TryGetValue("score", out post.score);
			form.TryGetValue("userID", out post.userID);
			form.TryGetValue("platform", out post.platform);
			long score;
			if (!long.TryParse(post.score, out score)) { status = 400; return "bad score"; }
			status = 200;
			lock (gate)
			{
				posts.Add(post);
				if (score <= nowTop) return "kept " + nowTop;
				nowTop = score;
				return "updated " + nowTop;
			}
		}

		/// <summary>An application/x-www-form-urlencoded body, at most MaxBody bytes.</summary>
		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			var buffer = new MemoryStream();
			var chunk = new byte[4096];
			int n;
			while ((n = request.InputStream.Read(chunk, 0, chunk.Length)) > 0)
			{
				if (buffer.Length + n > MaxBody) throw new InvalidDataException("body too large");
				buffer.Write(chunk, 0, n);
			}
			var form = new Dictionary<string, string>();
			foreach (string pair in Encoding.UTF8.GetString(buffer.ToArray()).Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq <= 0) continue;
				form[Decode(pair.Substring(0, eq))] = Decode(pair.Substring(eq + 1));
			}
			return form;
		}

		static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}
}
