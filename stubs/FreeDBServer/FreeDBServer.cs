// STAND-IN: a small FreeDB (CDDB) server for this machine, replacing the public FreeDB service
// that no longer exists. It answers the commands the MP3 FreeDB / Audio CD plug-ins send
// (cddb hello, proto, sites, cddb lscat, cddb query, cddb read, quit) over CDDBP (TCP) and over
// HTTP (GET /~cddb/cddb.cgi?cmd=...&hello=...&proto=...) on 127.0.0.1, and looks the disc ids up
// in a folder of xmcd files: <root>/<category>/<discid>.
// Usage: mono FreeDBServer.exe <xmcd folder> [cddbp port, 8880] [http port, 8080]
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FreeDBServer
{
	public class Server
	{
		private const string CrLf = "\r\n";
		private string root;
		private TcpListener cddbp;
		private TcpListener http;

		public Server(string root)
		{
			this.root = Path.GetFullPath(root);
		}

		public int CddbpPort { get { return ((IPEndPoint)cddbp.LocalEndpoint).Port; } }
		public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }

		/// <summary>Listens on 127.0.0.1; port 0 picks a free port.</summary>
		public void Start(int cddbpPort, int httpPort)
		{
			cddbp = new TcpListener(IPAddress.Loopback, cddbpPort);
			http = new TcpListener(IPAddress.Loopback, httpPort);
			cddbp.Start();
			http.Start();
			StartThread(new ThreadStart(AcceptCddbp));
			StartThread(new ThreadStart(AcceptHttp));
		}

		public void Stop()
		{
			cddbp.Stop();
			http.Stop();
		}

		public static void Main(string[] args)
		{
			if (args.Length < 1 || !Directory.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: FreeDBServer.exe <xmcd folder> [cddbp port] [http port]");
				Environment.Exit(2);
			}
			Server s = new Server(args[0]);
			s.Start(args.Length > 1 ? int.Parse(args[1]) : 8880, args.Length > 2 ? int.Parse(args[2]) : 8080);
			Console.WriteLine("FreeDB stand-in on 127.0.0.1: cddbp {0}, http {1}, data {2}", s.CddbpPort, s.HttpPort, s.root);
			Thread.Sleep(Timeout.Infinite);
		}

		private static void StartThread(ThreadStart start)
		{
			Thread t = new Thread(start);
			t.IsBackground = true;
			t.Start();
		}

		private void AcceptCddbp()
		{
			try
			{
				while (true)
					new CddbpSession(this, cddbp.AcceptTcpClient()).Start();
			}
			catch (Exception) {}
		}

		private void AcceptHttp()
		{
			try
			{
				while (true)
				{
					TcpClient c = http.AcceptTcpClient();
					try { ServeHttp(c); } catch (Exception) {}
					c.Close();
				}
			}
			catch (Exception) {}
		}

		private class CddbpSession
		{
			private Server server;
			private TcpClient client;
			public CddbpSession(Server server, TcpClient client) { this.server = server; this.client = client; }
			public void Start() { StartThread(new ThreadStart(Run)); }
			private void Run()
			{
				try
				{
					NetworkStream ns = client.GetStream();
					StreamReader reader = new StreamReader(ns, Encoding.UTF8);
					int level = 1;
					bool hello = false;
					Write(ns, "201 127.0.0.1 CDDBP server stand-in ready at " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy") + CrLf);
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						string[] a = Split(line);
						if (a.Length == 0)
							continue;
						string cmd = a[0].ToLower();
						if (cmd == "quit")
						{
							Write(ns, "230 127.0.0.1 Closing connection.  Goodbye." + CrLf);
							break;
						}
						if (cmd == "proto")
						{
							if (a.Length == 1)
								Write(ns, "200 CDDB protocol level: current " + level + ", supported 6" + CrLf);
							else
							{
								// A level that is not a number makes int.Parse throw, and the
								// catch below closes the session; a real CDDB server answers with
								// an error code and keeps the connection.
								int n = int.Parse(a[1]);
								if (n < 1 || n > 6)
									Write(ns, "501 Illegal protocol level." + CrLf);
								else if (n == level)
									Write(ns, "502 Protocol level already " + n + "." + CrLf);
								else
								{
									level = n;
									Write(ns, "201 OK, CDDB protocol level now: " + n + CrLf);
								}
							}
							continue;
						}
						// A real CDDB server refuses a second hello with 402 Already shook hands.
						// This one accepts a hello at any time and just sets the handshake again.
						if (cmd == "cddb" && a.Length > 1 && a[1].ToLower() == "hello")
						{
							hello = a.Length >= 6;
							Write(ns, hello ? "200 Hello and welcome " + a[2] + "@" + a[3] + " running " + a[4] + " " + a[5] + "." + CrLf
								: "431 Handshake not successful, closing connection." + CrLf);
							if (!hello)
								break;
							continue;
						}
						if (cmd == "cddb" && !hello)
						{
							Write(ns, "409 No handshake." + CrLf);
							continue;
						}
						Write(ns, server.Answer(a, level));
					}
				}
				catch (Exception) {}
				client.Close();
			}
		}

		private static void Write(Stream s, string text)
		{
			byte[] b = Encoding.UTF8.GetBytes(text);
			s.Write(b, 0, b.Length);
			s.Flush();
		}

		/// <summary>Splits a command line on blanks; double quotes group words, backslash escapes.</summary>
		private static string[] Split(string line)
		{
			ArrayList res = new ArrayList();
			StringBuilder cur = null;
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '\\' && quoted && i + 1 < line.Length)
				{
					cur.Append(line[++i]);
					continue;
				}
				if (c == '"')
				{
					quoted = !quoted;
					if (cur == null) cur = new StringBuilder();
					continue;
				}
				if ((c == ' ' || c == '\t') && !quoted)
				{
					if (cur != null) res.Add(cur.ToString());
					cur = null;
					continue;
				}
				if (cur == null) cur = new StringBuilder();
				cur.Append(c);
			}
			if (cur != null) res.Add(cur.ToString());
			return (string[])res.ToArray(typeof(string));
		}

		/// <summary>Answer to sites, cddb lscat, cddb query and cddb read, for both transports.</summary>
		private string Answer(string[] a, int level)
		{
			string cmd = a[0].ToLower();
			string sub = a.Length > 1 ? a[1].ToLower() : "";
			if (cmd == "sites")
			{
				StringBuilder sb = new StringBuilder("210 OK, site information follows (until terminating `.')" + CrLf);
				if (level >= 3)
				{
					sb.Append("127.0.0.1 cddbp " + CddbpPort + " - N000.00 W000.00 Local FreeDB stand-in" + CrLf);
					sb.Append("127.0.0.1 http " + HttpPort + " /~cddb/cddb.cgi N000.00 W000.00 Local FreeDB stand-in" + CrLf);
				}
				else
					sb.Append("127.0.0.1 " + CddbpPort + " N000.00 W000.00 Local FreeDB stand-in" + CrLf);
				return sb.Append("." + CrLf).ToString();
			}
			if (cmd == "cddb" && sub == "lscat")
			{
				StringBuilder sb = new StringBuilder("210 OK, category list follows (until terminating `.')" + CrLf);
				foreach (string dir in Directory.GetDirectories(root))
					sb.Append(Path.GetFileName(dir) + CrLf);
				return sb.Append("." + CrLf).ToString();
			}
			// Only the disc id is used. The track offsets and length after it must be present but
			// are ignored, so this never gives the inexact (211) matches that a real CDDB server
			// finds from offsets. A file matches when its name or a DISCID line equals the id.
			if (cmd == "cddb" && sub == "query" && a.Length >= 5)
			{
				string id = a[2].ToLower();
				ArrayList matches = new ArrayList();
				foreach (string dir in Directory.GetDirectories(root))
				{
					foreach (string file in Directory.GetFiles(dir))
					{
						string text = ReadEntry(file);
						if (Path.GetFileName(file).ToLower() == id || ListsId(text, id))
							matches.Add(Path.GetFileName(dir) + " " + Path.GetFileName(file).ToLower() + " " + Keyword(text, "DTITLE"));
					}
				}
				if (matches.Count == 0)
					return "202 No match for disc ID " + id + "." + CrLf;
				if (matches.Count == 1)
					return "200 " + matches[0] + CrLf;
				StringBuilder sb = new StringBuilder("210 Found exact matches, list follows (until terminating `.')" + CrLf);
				foreach (string m in matches)
					sb.Append(m + CrLf);
				return sb.Append("." + CrLf).ToString();
			}
			if (cmd == "cddb" && sub == "read" && a.Length >= 4)
			{
				string file = Path.Combine(Path.Combine(root, a[2]), a[3].ToLower());
				if (a[2].IndexOfAny(new char[] { '/', '\\', '.' }) >= 0 || !File.Exists(file))
					return "401 " + a[2] + " " + a[3] + " No such CD entry in database." + CrLf;
				string body = ReadEntry(file).Replace(CrLf, "\n").TrimEnd('\n').Replace("\n", CrLf);
				return "210 " + a[2] + " " + a[3] + " CD database entry follows (until terminating `.')" + CrLf + body + CrLf + "." + CrLf;
			}
			return "500 Unrecognized command." + CrLf;
		}

		private static string ReadEntry(string file)
		{
			StreamReader r = new StreamReader(file, Encoding.UTF8);
			try { return r.ReadToEnd(); }
			finally { r.Close(); }
		}

		private static string Keyword(string text, string key)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string l in text.Split('\n'))
			{
				string line = l.TrimEnd('\r');
				if (line.StartsWith(key + "="))
					sb.Append(line.Substring(key.Length + 1));
			}
			return sb.ToString();
		}

		private static bool ListsId(string text, string id)
		{
			foreach (string d in Keyword(text, "DISCID").Split(','))
				if (d.Trim().ToLower() == id)
					return true;
			return false;
		}

		private void ServeHttp(TcpClient c)
		{
			NetworkStream ns = c.GetStream();
			StreamReader reader = new StreamReader(ns, Encoding.ASCII);
			string request = reader.ReadLine();
			string header;
			while ((header = reader.ReadLine()) != null && header.Length > 0) {}
			string[] parts = request == null ? new string[0] : request.Split(' ');
			string body;
			int q = parts.Length > 1 ? parts[1].IndexOf('?') : -1;
			if (parts.Length < 2 || parts[0] != "GET" || q < 0)
				body = "500 Command syntax error." + CrLf;
			else
			{
				string cmd = null, hello = null;
				int level = 1;
				foreach (string pair in parts[1].Substring(q + 1).Split('&'))
				{
					int eq = pair.IndexOf('=');
					if (eq < 0) continue;
					string name = pair.Substring(0, eq);
					string value = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
					if (name == "cmd") cmd = value;
					else if (name == "hello") hello = value;
					else if (name == "proto") level = int.Parse(value);
				}
				if (cmd == null)
					body = "500 Command syntax error." + CrLf;
				else if (hello == null || Split(hello).Length < 4)
					body = "409 No handshake." + CrLf;
				else
					body = Answer(Split(cmd), level);
			}
			byte[] b = Encoding.UTF8.GetBytes(body);
			Write(ns, "HTTP/1.0 200 OK" + CrLf + "Content-Type: text/plain; charset=utf-8" + CrLf +
				"Content-Length: " + b.Length + CrLf + "Connection: close" + CrLf + CrLf);
			ns.Write(b, 0, b.Length);
			ns.Flush();
		}
	}
}
