// The stand-in for the game's scores and events server: users' best times and stars, and tracked events, over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScoresServer
{
	public class Server
	{
		readonly object dataLock = new object();
		// Per user, per level number: "time,stars", the time kept as the text sent so that the game reads back the float it wrote.
		readonly Dictionary<string, SortedDictionary<int, string>> users = new Dictionary<string, SortedDictionary<int, string>>();
		readonly List<string> events = new List<string>();
		// Where each request and its answer is written, one line each.
		public TextWriter Log = TextWriter.Null;

		// A snapshot of the tracked events, oldest first, each "eventId,levelNumber".
		public List<string> Events
		{
			get
			{
				lock (dataLock)
					return new List<string>(events);
			}
		}

		// Listens on 127.0.0.1 (port 0: a free one) until the process ends; returns the port.
		public int Start(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Handle(client)) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		// One GET per connection, its target in origin form (/path?query) or proxy form (http://host/path?query).
		void Handle(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string target = reader.ReadLine().Split(' ')[1];
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					int scheme = target.IndexOf("://");
					if (scheme >= 0)
						target = target.Substring(target.IndexOf('/', scheme + 3));
					string[] parts = target.Split('?');
					Dictionary<string, string> query = new Dictionary<string, string>();
					if (parts.Length > 1)
						foreach (string pair in parts[1].Split('&'))
						{
							string[] nv = pair.Split('=');
							query[WebUtility.UrlDecode(nv[0])] = nv.Length > 1 ? WebUtility.UrlDecode(nv[1]) : "";
						}
					string body = Answer(parts[0].Substring(parts[0].LastIndexOf('/') + 1), query);
					string status = body == null ? "404 Not Found" : "200 OK";
					lock (Log)
						Log.WriteLine("[scores server] GET " + target + " -> " + (body ?? status));
					byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not Found");
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (Exception)
			{
				// A request the game never sends: the connection closes unanswered.
			}
		}

		// The endpoint's answer, or null for an unknown one.
		string Answer(string fileName, Dictionary<string, string> query)
		{
			lock (dataLock)
			{
				switch (fileName)
				{
					case "create_user.php":
						if (users.ContainsKey(query["userId"]))
							return "Selected";
						users[query["userId"]] = new SortedDictionary<int, string>();
						return "Inserted";
					// The game has already merged its local data with the stored data: ";"-separated lists stored as sent.
					case "create_user_scores.php":
						return "Inserted " + Store(query);
					case "update_user_scores.php":
						return "Updated " + Store(query);
					case "update_current_level.php":
						Store(query);
						return "Updated level " + query["levelNumber"];
					case "get_user_scores.php":
						return Scores(query["userId"], "");
					case "get_friends_scores.php":
						return string.Concat(query["userIds"].Split(';').Select(id => Scores(id, id + ",")));
					case "track_event.php":
						events.Add(query["eventId"] + "," + query["levelNumber"]);
						return "Tracked";
					default:
						return null;
				}
			}
		}

		// Stores the levels of the query's user (created if new); says how many, "1 level" or "N levels".
		string Store(Dictionary<string, string> query)
		{
			string[] levels = query["levelNumber"].Split(';');
			string[] times = query["timeSpent"].Split(';');
			string[] stars = query["starsEarned"].Split(';');
			if (!users.ContainsKey(query["userId"]))
				users[query["userId"]] = new SortedDictionary<int, string>();
			for (int i = 0; i < levels.Length; i++)
				users[query["userId"]][int.Parse(levels[i])] = times[i] + "," + stars[i];
			return levels.Length + (levels.Length == 1 ? " level" : " levels");
		}

		// "level,time,stars;" for each stored level of the user, each after the prefix.
		string Scores(string userId, string prefix)
		{
			if (!users.TryGetValue(userId, out SortedDictionary<int, string> levels))
				return "";
			return string.Concat(levels.Select(l => prefix + l.Key + "," + l.Value + ";"));
		}
	}
}
