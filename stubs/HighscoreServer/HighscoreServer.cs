// Stand-in for the game's online highscore server: a small HTTP server on 127.0.0.1 keeping the scores in memory.
// GET /add?name=N&score=S&mode=M stores a score and answers "OK"; GET /list?mode=M answers "name~score~..." best first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class HighscoreServer
{
	readonly TcpListener m_Listener;
	readonly Dictionary<string, List<KeyValuePair<string, int>>> m_Scores = new Dictionary<string, List<KeyValuePair<string, int>>>();

	public int Port { get; }

	// port 0 takes any free port.
	public HighscoreServer(int port)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, port);
		m_Listener.Start();
		Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		m_Listener.Stop();
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = m_Listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}
		catch (SocketException)
		{
			// Stop() ends the wait.
		}
		catch (ObjectDisposedException)
		{
		}
	}

	void Serve(TcpClient client)
	{
		try
		{
			using (client)
				Reply(client.GetStream());
		}
		catch (IOException)
		{
			// The client went away before the answer.
		}
	}

	void Reply(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		string status = "200 OK";
		string body = Answer(request.Length > 1 ? request[1] : string.Empty, ref status);
		byte[] content = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
			+ content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(content, 0, content.Length);
	}

	string Answer(string target, ref string status)
	{
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		Dictionary<string, string> args = new Dictionary<string, string>();
		if (q >= 0)
			foreach (string pair in target.Substring(q + 1).Split('&'))
			{
				int e = pair.IndexOf('=');
				if (e > 0)
					args[Decode(pair.Substring(0, e))] = Decode(pair.Substring(e + 1));
			}
		string mode, name, score;
		args.TryGetValue("mode", out mode);
		lock (m_Scores)
		{
			List<KeyValuePair<string, int>> scores;
			if (!m_Scores.TryGetValue(mode ?? string.Empty, out scores))
				m_Scores[mode ?? string.Empty] = scores = new List<KeyValuePair<string, int>>();
			int value;
			if (path == "/add" && args.TryGetValue("name", out name) && args.TryGetValue("score", out score) && int.TryParse(score, out value))
			{
				// After the scores at least as good, so equal scores keep the order they came in.
				int at = scores.FindIndex(s => s.Value < value);
				scores.Insert(at < 0 ? scores.Count : at, new KeyValuePair<string, int>(name, value));
				return "OK";
			}
			if (path == "/list")
			{
				List<string> fields = new List<string>();
				foreach (KeyValuePair<string, int> s in scores)
				{
					fields.Add(s.Key);
					fields.Add(s.Value.ToString());
				}
				return string.Join("~", fields);
			}
		}
		status = path == "/add" ? "400 Bad Request" : "404 Not Found";
		return string.Empty;
	}

	static string Decode(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}
}
