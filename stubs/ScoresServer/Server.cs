// The stand-in for the game's scores and events server: users' best times and stars, and tracked events, over HTTP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScoresServer
{
	public class Server
	{
		class LevelScore
		{
			public string time;
			public int stars;
		}

		class Response
		{
			public int status;
			public string body;

			public Response(int status, string body)
			{
				this.status = status;
				this.body = body;
			}
		}

		const int MaxHeaderBytes = 64 * 1024;
		const int MaxBodyBytes = 1024 * 1024;

		readonly object dataLock = new object();
		readonly Dictionary<string, SortedDictionary<int, LevelScore>> users = new Dictionary<string, SortedDictionary<int, LevelScore>>();
		readonly List<string> events = new List<string>();

		readonly object runLock = new object();
		TcpListener listener;
		Thread acceptThread;
		volatile bool running;

		// Called with one line per request handled (and nothing else); may be null.
		public Action<string> Log;

		public Server()
		{
		}

		public int Port { get; private set; }

		// A snapshot of the tracked events, oldest first, each "eventId,levelNumber".
		public List<string> Events
		{
			get
			{
				lock (dataLock)
					return new List<string>(events);
			}
		}

		public bool HasUser(string userId)
		{
			lock (dataLock)
				return userId != null && users.ContainsKey(userId);
		}

		// The stored levels of a user in the get_user_scores.php answer format ("" for none).
		public string UserScores(string userId)
		{
			lock (dataLock)
			{
				StringBuilder sb = new StringBuilder();
				SortedDictionary<int, LevelScore> levels;
				if (userId != null && users.TryGetValue(userId, out levels))
				{
					foreach (KeyValuePair<int, LevelScore> pair in levels)
						sb.Append(pair.Key.ToString(CultureInfo.InvariantCulture)).Append(',').Append(pair.Value.time).Append(',').Append(pair.Value.stars.ToString(CultureInfo.InvariantCulture)).Append(';');
				}
				return sb.ToString();
			}
		}

		// Stores one level of a user (creating the user), as update_current_level.php does.
		public void SetScore(string userId, int levelNumber, float bestTime, int stars)
		{
			if (userId == null)
				throw new ArgumentNullException("userId");
			lock (dataLock)
				Store(userId, levelNumber, bestTime.ToString(CultureInfo.InvariantCulture), stars);
		}

		public int Start(int port)
		{
			lock (runLock)
			{
				if (running)
					throw new InvalidOperationException("the server is already running");
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				l.Start();
				listener = l;
				Port = ((IPEndPoint)l.LocalEndpoint).Port;
				running = true;
				acceptThread = new Thread(AcceptLoop);
				acceptThread.IsBackground = true;
				acceptThread.Name = "scores server accept";
				acceptThread.Start();
				return Port;
			}
		}

		public void Stop()
		{
			Thread t;
			lock (runLock)
			{
				if (!running)
					return;
				running = false;
				try
				{
					listener.Stop();
				}
				catch (Exception)
				{
				}
				t = acceptThread;
				acceptThread = null;
				listener = null;
			}
			if (t != null && t != Thread.CurrentThread)
				t.Join(5000);
		}

		void AcceptLoop()
		{
			TcpListener l = listener;
			while (running)
			{
				TcpClient client;
				try
				{
					client = l.AcceptTcpClient();
				}
				catch (Exception)
				{
					if (!running)
						return;
					continue;
				}
				Thread worker = new Thread(() => HandleConnection(client));
				worker.IsBackground = true;
				worker.Name = "scores server request";
				worker.Start();
			}
		}

		void HandleConnection(TcpClient client)
		{
			try
			{
				using (client)
				{
					client.ReceiveTimeout = 10000;
					client.SendTimeout = 10000;
					NetworkStream stream = client.GetStream();
					string method = null;
					string target = null;
					Response response;
					string head = ReadHead(stream);
					if (head == null)
						response = new Response(400, "Bad Request");
					else
						response = HandleHead(head, stream, out method, out target);
					WriteResponse(stream, response, method == "HEAD");
					Action<string> log = Log;
					if (log != null)
						log((method ?? "?") + " " + (target ?? "?") + " -> " + response.status + " " + Shorten(response.body));
				}
			}
			catch (Exception)
			{
			}
		}

		static string Shorten(string body)
		{
			string s = body.Replace("\r", "\\r").Replace("\n", "\\n");
			return s.Length > 200 ? s.Substring(0, 200) + "..." : s;
		}

		// Reads up to the blank line after the headers; null when the connection ends first or the head is too long.
		static string ReadHead(Stream stream)
		{
			MemoryStream buffer = new MemoryStream();
			int matched = 0;
			while (buffer.Length < MaxHeaderBytes)
			{
				int b = stream.ReadByte();
				if (b < 0)
					return null;
				buffer.WriteByte((byte)b);
				// Accepts CRLF CRLF, and bare LF LF.
				if (b == '\n')
				{
					matched++;
					if (matched == 2)
						return Encoding.ASCII.GetString(buffer.ToArray());
				}
				else if (b != '\r')
					matched = 0;
			}
			return null;
		}

		Response HandleHead(string head, Stream stream, out string method, out string target)
		{
			method = null;
			target = null;
			string[] lines = head.Replace("\r\n", "\n").Split('\n');
			string[] requestLine = lines[0].Split(' ');
			if (requestLine.Length != 3 || !requestLine[2].StartsWith("HTTP/1.", StringComparison.Ordinal))
				return new Response(400, "Bad Request");
			method = requestLine[0];
			target = requestLine[1];

			long contentLength = 0;
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon <= 0)
					continue;
				string name = lines[i].Substring(0, colon).Trim();
				if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					if (!long.TryParse(lines[i].Substring(colon + 1).Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out contentLength))
						return new Response(400, "Bad Request");
				}
				else if (string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
					return new Response(411, "Length Required");
			}
			if (contentLength > MaxBodyBytes)
				return new Response(413, "Payload Too Large");
			// A body is read and ignored: every endpoint takes its values from the query.
			byte[] skip = new byte[4096];
			while (contentLength > 0)
			{
				int n = stream.Read(skip, 0, (int)Math.Min(skip.Length, contentLength));
				if (n <= 0)
					break;
				contentLength -= n;
			}

			if (method != "GET" && method != "HEAD" && method != "POST")
				return new Response(405, "Method Not Allowed");

			string pathAndQuery;
			if (target.StartsWith("/", StringComparison.Ordinal))
				pathAndQuery = target;
			else
			{
				// Proxy form: scheme://authority/path?query
				int schemeEnd = target.IndexOf("://", StringComparison.Ordinal);
				if (schemeEnd <= 0)
					return new Response(400, "Bad Request");
				int pathStart = target.IndexOfAny(new char[] { '/', '?' }, schemeEnd + 3);
				if (pathStart < 0)
					pathAndQuery = "/";
				else if (target[pathStart] == '?')
					pathAndQuery = "/" + target.Substring(pathStart);
				else
					pathAndQuery = target.Substring(pathStart);
			}
			int hash = pathAndQuery.IndexOf('#');
			if (hash >= 0)
				pathAndQuery = pathAndQuery.Substring(0, hash);
			string path = pathAndQuery;
			string query = string.Empty;
			int question = pathAndQuery.IndexOf('?');
			if (question >= 0)
			{
				path = pathAndQuery.Substring(0, question);
				query = pathAndQuery.Substring(question + 1);
			}
			string fileName = path.Substring(path.LastIndexOf('/') + 1);
			return Dispatch(fileName, ParseQuery(query));
		}

		static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string pair in query.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int eq = pair.IndexOf('=');
				string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
				// The first of repeated names wins.
				if (!values.ContainsKey(name))
					values[name] = value;
			}
			return values;
		}

		static void WriteResponse(Stream stream, Response response, bool headOnly)
		{
			byte[] body = Encoding.UTF8.GetBytes(response.body);
			StringBuilder sb = new StringBuilder();
			sb.Append("HTTP/1.1 ").Append(response.status).Append(' ').Append(ReasonPhrase(response.status)).Append("\r\n");
			sb.Append("Content-Type: text/plain; charset=utf-8\r\n");
			sb.Append("Content-Length: ").Append(body.Length).Append("\r\n");
			sb.Append("Connection: close\r\n");
			sb.Append("\r\n");
			byte[] headBytes = Encoding.ASCII.GetBytes(sb.ToString());
			stream.Write(headBytes, 0, headBytes.Length);
			if (!headOnly)
				stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		static string ReasonPhrase(int status)
		{
			switch (status)
			{
				case 200: return "OK";
				case 400: return "Bad Request";
				case 404: return "Not Found";
				case 405: return "Method Not Allowed";
				case 411: return "Length Required";
				case 413: return "Payload Too Large";
				default: return "Error";
			}
		}

		Response Dispatch(string fileName, Dictionary<string, string> query)
		{
			switch (fileName)
			{
				case "create_user.php":
					return CreateUser(query);
				case "create_user_scores.php":
					return StoreScores(query, "Inserted");
				case "update_user_scores.php":
					return StoreScores(query, "Updated");
				case "get_user_scores.php":
					return GetUserScores(query);
				case "get_friends_scores.php":
					return GetFriendsScores(query);
				case "update_current_level.php":
					return UpdateCurrentLevel(query);
				case "track_event.php":
					return TrackEvent(query);
				default:
					return new Response(404, "Not Found");
			}
		}

		static string Value(Dictionary<string, string> query, string name)
		{
			string value;
			return query.TryGetValue(name, out value) ? value : null;
		}

		static Response Missing(string name)
		{
			return new Response(400, "Missing " + name);
		}

		Response CreateUser(Dictionary<string, string> query)
		{
			string userId = Value(query, "userId");
			if (string.IsNullOrEmpty(userId))
				return Missing("userId");
			lock (dataLock)
			{
				if (users.ContainsKey(userId))
					return new Response(200, "Selected");
				users[userId] = new SortedDictionary<int, LevelScore>();
				return new Response(200, "Inserted");
			}
		}

		// create_user_scores.php and update_user_scores.php: ";"-separated lists of the same length.
		// The game has already merged its local data with the stored data, so the values are stored as sent.
		Response StoreScores(Dictionary<string, string> query, string verb)
		{
			string userId = Value(query, "userId");
			if (string.IsNullOrEmpty(userId))
				return Missing("userId");
			string levelText = Value(query, "levelNumber");
			string timeText = Value(query, "timeSpent");
			string starsText = Value(query, "starsEarned");
			if (levelText == null)
				return Missing("levelNumber");
			if (timeText == null)
				return Missing("timeSpent");
			if (starsText == null)
				return Missing("starsEarned");
			string[] levels = levelText.Split(';');
			string[] times = timeText.Split(';');
			string[] stars = starsText.Split(';');
			if (levels.Length != times.Length || levels.Length != stars.Length)
				return new Response(400, "Lists of different lengths");
			int[] levelNumbers = new int[levels.Length];
			int[] starCounts = new int[levels.Length];
			string[] timeValues = new string[levels.Length];
			for (int i = 0; i < levels.Length; i++)
			{
				string error = ParseScore(levels[i], times[i], stars[i], out levelNumbers[i], out timeValues[i], out starCounts[i]);
				if (error != null)
					return new Response(400, error);
			}
			lock (dataLock)
			{
				for (int i = 0; i < levels.Length; i++)
					Store(userId, levelNumbers[i], timeValues[i], starCounts[i]);
			}
			return new Response(200, verb + " " + levels.Length + (levels.Length == 1 ? " level" : " levels"));
		}

		Response UpdateCurrentLevel(Dictionary<string, string> query)
		{
			string userId = Value(query, "userId");
			if (string.IsNullOrEmpty(userId))
				return Missing("userId");
			string levelText = Value(query, "levelNumber");
			string timeText = Value(query, "timeSpent");
			string starsText = Value(query, "starsEarned");
			if (levelText == null)
				return Missing("levelNumber");
			if (timeText == null)
				return Missing("timeSpent");
			if (starsText == null)
				return Missing("starsEarned");
			int level;
			string time;
			int stars;
			string error = ParseScore(levelText, timeText, starsText, out level, out time, out stars);
			if (error != null)
				return new Response(400, error);
			lock (dataLock)
				Store(userId, level, time, stars);
			return new Response(200, "Updated level " + level.ToString(CultureInfo.InvariantCulture));
		}

		// The time is kept as the text sent, so that the game reads back exactly the float it wrote.
		static string ParseScore(string levelText, string timeText, string starsText, out int level, out string time, out int stars)
		{
			time = timeText.Trim();
			stars = 0;
			float parsedTime;
			if (!int.TryParse(levelText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out level) || level < 1)
				return "Bad levelNumber: " + levelText;
			if (!float.TryParse(time, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedTime) || time.IndexOf(',') >= 0 || time.IndexOf(';') >= 0)
				return "Bad timeSpent: " + timeText;
			if (!int.TryParse(starsText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out stars) || stars < 0)
				return "Bad starsEarned: " + starsText;
			return null;
		}

		// Callers hold dataLock.
		void Store(string userId, int level, string time, int stars)
		{
			SortedDictionary<int, LevelScore> levels;
			if (!users.TryGetValue(userId, out levels))
			{
				levels = new SortedDictionary<int, LevelScore>();
				users[userId] = levels;
			}
			LevelScore score = new LevelScore();
			score.time = time;
			score.stars = stars;
			levels[level] = score;
		}

		Response GetUserScores(Dictionary<string, string> query)
		{
			string userId = Value(query, "userId");
			if (string.IsNullOrEmpty(userId))
				return Missing("userId");
			return new Response(200, UserScores(userId));
		}

		Response GetFriendsScores(Dictionary<string, string> query)
		{
			string userIds = Value(query, "userIds");
			if (userIds == null)
				return Missing("userIds");
			StringBuilder sb = new StringBuilder();
			HashSet<string> seen = new HashSet<string>();
			lock (dataLock)
			{
				foreach (string id in userIds.Split(';'))
				{
					if (id.Length == 0 || !seen.Add(id))
						continue;
					SortedDictionary<int, LevelScore> levels;
					if (!users.TryGetValue(id, out levels))
						continue;
					foreach (KeyValuePair<int, LevelScore> pair in levels)
						sb.Append(id).Append(',').Append(pair.Key.ToString(CultureInfo.InvariantCulture)).Append(',').Append(pair.Value.time).Append(',').Append(pair.Value.stars.ToString(CultureInfo.InvariantCulture)).Append(';');
				}
			}
			return new Response(200, sb.ToString());
		}

		Response TrackEvent(Dictionary<string, string> query)
		{
			string eventId = Value(query, "eventId");
			if (string.IsNullOrEmpty(eventId))
				return Missing("eventId");
			string levelNumber = Value(query, "levelNumber") ?? string.Empty;
			lock (dataLock)
				events.Add(eventId + "," + levelNumber);
			return new Response(200, "Tracked");
		}
	}
}
